/*
 * Moves a 2D player sideways by translating its transform, jumps with a physics impulse, and plays
 * walk or jump clips through one AudioSource. Touching an object with one of six furniture tags
 * stops that object's Animator and sets a matching flag; baby clears the same flags and restarts
 * the Animator. Update loads m_MyScene as soon as any pair of flags is complete, and also handles
 * the quit and return-to-menu keys. Update stores the jump press in saltar and FixedUpdate acts on
 * it, so the two methods share that field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Player : MonoBehaviour
{
    [SerializeField] float speed_mov = 10f;
    Animator anim;
    Rigidbody2D rb2d;
    public float fuerzaSalto;
    private bool enPiso;
    public bool lamparita;
    public bool cunita;
    public bool lavamanitas;
    public bool wcito;
    public bool mesota;
    public bool florerito;
    bool flipX = false;
    public AudioClip jumping;
    public AudioClip walkAudio;
    private AudioSource audioS;
    public Transform refpie;
    public string m_MyScene;
    public bool grounded;
    bool saltar;
    void Start()
    {
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        audioS = GetComponent<AudioSource>();

    }
    void Update()
    {
        
        // && binds tighter than ||, so the scene loads when any one pair is all true: bed and
        // lamp, sink and toilet, or table and vase. For example, setting only cunita and wcito
        // does nothing.
        if(cunita== true && lamparita==true || ((lavamanitas == true && wcito==true) || (mesota==true && florerito==true)))
        {
            SceneManager.LoadScene(m_MyScene);
        }

        // GetButtonDown is true for a single frame, and several frames can pass between physics
        // steps, so the press is OR-ed into saltar and kept until FixedUpdate clears it.
        saltar |= Input.GetButtonDown("Jump");

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            SceneManager.LoadScene("MENU");
        }

        
    }

    /// <summary>
    /// Only collisions with objects tagged "Grounded" set grounded; nothing here clears it except a
    /// jump.
    /// </summary>
    void OnCollisionEnter2D (Collision2D other)
    {

        if (other.gameObject.tag == "Grounded")
        {
            grounded = true;
            Debug.Log("if is grounded condition");
        }

        if(other.gameObject.tag == "bed" || other.gameObject.tag == "lampara" || other.gameObject.tag == "wc" || other.gameObject.tag == "lavamanos" || other.gameObject.tag == "mesita" || other.gameObject.tag == "florero")
        {
            
            // Every object with one of these tags must have an Animator, or GetComponent returns
            // null and this line throws.
            other.gameObject.GetComponent<Animator>().enabled = false;
            if (other.gameObject.tag == "bed")
            {
                cunita = true;
            }
            if (other.gameObject.tag == "lampara")
            {
                lamparita = true;
            }
            if (other.gameObject.tag == "wc")
            {
                wcito = true;
            }
            if (other.gameObject.tag == "lavamanos")
            {
                lavamanitas = true;
            }
            if (other.gameObject.tag == "mesita")
            {
                mesota = true;
            }
            if (other.gameObject.tag == "florero")
            {
                florerito = true;
            }
        }

    }
    void FixedUpdate()
    {
        // GetAxisRaw gives -1, 0 or 1, so each step moves at most speed_mov times the step time;
        // with 10 and 0.02 s, that is 0.2 units.
        float hmove = Input.GetAxisRaw("Horizontal") * Time.deltaTime * speed_mov;

        this.transform.Translate(hmove, 0, 0);

        if (hmove < 0)
        {
            GetComponent<SpriteRenderer>().flipX = true;
            // The walk clip only starts when nothing is playing, so it never cuts off a jump sound
            // that is still playing.
            if (!audioS.isPlaying)
            {
                audioS.clip = walkAudio;
                audioS.Play();
            }

        }

        if (hmove > 0)
        {
            GetComponent<SpriteRenderer>().flipX = false;
            if (!audioS.isPlaying)
            {
                audioS.clip = walkAudio;
                audioS.Play();
            }

        }

        Debug.Log(hmove);

        if (saltar && grounded)
        {
            audioS.clip = jumping;
            audioS.Play();
            rb2d.AddForce(new Vector2(0, fuerzaSalto), ForceMode2D.Impulse);
            // grounded is cleared at once, so a held or repeated press cannot add a second impulse
            // before the next ground contact.
            grounded = false;
        }
        // The press is dropped here even if the jump did not happen, so a press made in mid-air is
        // not kept for the next landing.
        saltar = false;
    }
}

/*
 * Drives a patrolling object back and forth with forces between its starting x and UnitsToMove
 * units to the right, and flips its sprite to match the direction. Each time it touches furniture,
 * it undoes what Player's collision did, restarting that object's Animator and clearing the
 * matching flag on m_Player. m_Player must be assigned before Awake runs, because Awake reads its
 * name.
 */
using UnityEngine;

public class baby : MonoBehaviour
{
    public int UnitsToMove = 5;
    public float EnemySpeed = 500f;
    public bool _moveRight = true;
    private Rigidbody2D enemyRigidBody2D;
    public bool _isFacingRight;
    private float _startPos;
    private float _endPos;
    private Animation anim;
    public bool cunota;
    public bool lamparota;
    public Player m_Player;
    
    
    public void Awake()
    {
        
        enemyRigidBody2D = GetComponent<Rigidbody2D>();
        _startPos = transform.position.x;
        // The patrol range is fixed at wake-up; for example, starting at x = 2 with UnitsToMove =
        // 5 gives bounds 2 and 7.
        _endPos = _startPos + UnitsToMove;
        _isFacingRight = transform.localScale.x > 0;

        Debug.Log(m_Player.name);
    }

    public void Start()
    {

        Debug.Log(m_Player.cunita); 
    }
    
    public void Update()
    {
        if (_moveRight)
        {
            enemyRigidBody2D.AddForce(Vector2.right * EnemySpeed * Time.deltaTime);
            if (!_isFacingRight)
            {
                Flip();
            }
        }
        // This check runs after the rightward push, so the direction flips within the same frame
        // that x reaches _endPos, and the leftward block below then pushes at once.
        if (enemyRigidBody2D.position.x >= _endPos)
        {
            _moveRight = false;
        }

        if (!_moveRight)
        {
            enemyRigidBody2D.AddForce(-Vector2.right * EnemySpeed * Time.deltaTime);
            if (_isFacingRight)
            {
                Flip();
            }
        }
        // Force only changes speed, so momentum can carry the body past either bound before the
        // reversed push slows it down.
        if (enemyRigidBody2D.position.x <= _startPos)
        {
            _moveRight = true;
        }

    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "bed" || other.gameObject.tag == "lampara" || other.gameObject.tag == "lavamanos" || other.gameObject.tag == "wc" || other.gameObject.tag == "mesita" || other.gameObject.tag == "florero")
        {

            other.gameObject.GetComponent<Animator>().enabled = true;
            if (other.gameObject.tag == "bed")
            {
                m_Player.cunita = false;
            }
            if (other.gameObject.tag == "lampara")
            {
                m_Player.lamparita = false;
            }
            if (other.gameObject.tag == "lavamanos")
            {
                m_Player.lavamanitas = false;
            }
            if (other.gameObject.tag == "wc")
            {
                m_Player.wcito = false;
            }
            if (other.gameObject.tag == "florero")
            {
                m_Player.florerito = false;
            }
            if (other.gameObject.tag == "mesita")
            {
                m_Player.mesota = false;
            }
            
        }

    }

    public void Flip() 
    { 

        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        // This is read back from the new scale, so it stays correct even if the starting scale was
        // negative.
        _isFacingRight = transform.localScale.x > 0;
        
    }


}

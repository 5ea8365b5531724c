/*
 * Loads scenes from menu buttons: OnClick always opens "scene1", while TryAgain opens whichever
 * scene name is set in m_Scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public string m_Scene;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClick()
    {
        SceneManager.LoadScene("scene1");
    }

    public void TryAgain()
    {
        SceneManager.LoadScene(m_Scene);
    }

    
}

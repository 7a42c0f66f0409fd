/*
 * Waits three seconds after start, then loads the GamePlay scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashScene : MonoBehaviour
{
    void Start()
    {
        Invoke("Splash_Scene", 3.0f);
    }

    void Update()
    {

    }

    public void Splash_Scene()
    {
        Application.LoadLevel("GamePlay");
    }
}

/*
 * Menu button handlers; quitting logs a message and then closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenu : MonoBehaviour
{


    public void PlayGame()
    {
        
    }

    public void QuitGame()
    {

        Debug.Log("Exited");

        Application.Quit();

        //Quits the game

    }

}

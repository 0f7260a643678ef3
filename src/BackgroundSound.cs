/*
 * Plays the theme for the active scene's name when the object starts. Other code can switch themes
 * by name through Play, which sets the volume and clip on the attached AudioSource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackgroundSound : MonoBehaviour
{
    public AudioClip MenuTheme;
    public AudioClip ArenaTheme1;
    public AudioClip ArenaTheme2;
    public AudioClip ArenaTheme3;
    public AudioClip CreditsTheme;


    // Generic Audio things Start is called before the first frame update
    void Start()
    {
        Play(SceneManager.GetActiveScene().name);
    }

    // Update is called once per frame
    void Update()
    {      
    }

    public void Play(string ClipName)
    {
        AudioClip clipPlay;

        switch (ClipName)
        {
            case "Menu":
                clipPlay = MenuTheme;
                break;

            case "Arena1":
                clipPlay = ArenaTheme1;
                break;

            case "Arena2":
                clipPlay = ArenaTheme2;
                break;

            case "Arena3":
                clipPlay = ArenaTheme3;
                break;

            case "Credits":
                clipPlay = CreditsTheme;
                break;

            // Any scene name not listed here falls back to the second arena theme.
            default:
                clipPlay = ArenaTheme2;
                break;
        }   

        // Volume is reset to 0.75 on every call, undoing any volume change made elsewhere.
        GetComponent<AudioSource>().volume = 0.75f;
        GetComponent<AudioSource>().clip = clipPlay;
        GetComponent<AudioSource>().Play();
    }
}

using UnityEngine;

public class WeaponSound : MonoBehaviour
{

    public AudioClip ClipToPlay;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Replacing the clip and calling Play restarts the sound if it is already playing.
    /// </summary>
    public void Play()        
    {
        GetComponent<AudioSource>().clip = ClipToPlay;

        GetComponent<AudioSource>().Play();
    }


}

using System.Collections.Generic;
using UnityEngine;

public class AudienceSound : MonoBehaviour
{
    public List<AudioClip> AudienceSounds;

    public AudioClip Win;


    // Generic Audio things Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {        
    }


    public void Play()
    {



        // Integer Random.Range excludes the max, so any list index is possible; an empty list
        // throws here.
        var _index = Random.Range(0, AudienceSounds.Count);

        AudioClip audioClip = AudienceSounds[_index];

        GetComponent<AudioSource>().clip = audioClip;

        GetComponent<AudioSource>().Play();
    }


    /// <summary>
    /// Swaps the clip on the same source, cutting off any crowd sound already playing.
    /// </summary>
    public void PlayWin() {

        GetComponent<AudioSource>().clip = Win;

        GetComponent<AudioSource>().Play();


    } 



}

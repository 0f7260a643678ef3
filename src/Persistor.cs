using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// Ensure that the game manager object persists through scene loads.
/// </summary>
public class Persistor : MonoBehaviour
{


    /// <summary>
    /// Lookup is by the exact name GameManager; if it is missing, Find returns null.
    /// </summary>
    protected GameObject Persister;

    void Persist()
    {
        //first, find the game manager object, the one that persists around
        Persister = GameObject.Find("GameManager");

        //then, keep that game manager alive through the next scene load
        DontDestroyOnLoad(Persister);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Runs in Start, so the object is marked only after the first frame begins, not during
        // Awake.
        Persist();
    }

    
}

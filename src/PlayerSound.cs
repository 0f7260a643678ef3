using UnityEngine;

/// <summary>
/// Holds no behaviour yet; kept as a component on the player.
/// </summary>
public class PlayerSound : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

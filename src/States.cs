using UnityEngine;

/// <summary>
/// Lifecycle hooks only; neither GameStart nor GameEnd does anything yet.
/// </summary>
public class States : MonoBehaviour
{
    protected GameObject gameObjectText;
    protected GameObject buttonStartGame;

    protected void GameStart()
    {
    }

    protected void GameEnd()
    {
    }




    // Start is called before the first frame update
    void Start()
    {
        GameStart();
    }

    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Once given a winning player, turns this object toward that player each frame and glides it to a
 * point 10 up and 10 back on Z, with the arena camera's follow script switched off.
 */
using UnityEngine;

public class ActionShot : MonoBehaviour
{
    private bool isAction;
    private GameObject winningPlayer;
    public float speed;


    // Start is called before the first frame update
    void Start()
    {
        isAction = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isAction==true)
        {
            GameObject.Find("Camera Container").GetComponent<CameraController>().enabled = false;
            Vector3 pos = winningPlayer.transform.position - transform.position;
            // speed is the Slerp fraction per frame, so 0.1 covers a tenth of the remaining turn
            // and distance.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(pos), speed);

            transform.position = Vector3.Slerp(transform.position, new Vector3(winningPlayer.transform.position.x, winningPlayer.transform.position.y + 10, winningPlayer.transform.position.z - 10), speed);
        }
    }

    public void StartActionShot(GameObject Player)
    {
        if (isAction==false)
        {
            winningPlayer = Player;
            isAction = true;
        }
    }
}

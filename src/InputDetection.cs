using UnityEngine;

/// <summary>
/// Lets each player claim a device by pressing F on keyboard or joystick button 5, showing the
/// matching icon.
/// </summary>
public class InputDetection : MonoBehaviour
{

    public bool P1inputAssigned = false;
    public bool P2inputAssigned = false;

    public string P1InputDevice;
    public string P2InputDevice;

    GameObject p1KeyboardIcon;
    GameObject p1ControllerIcon;
    GameObject p2KeyboardIcon;
    GameObject p2ControllerIcon;


    // Start is called before the first frame update
    void Start()
    {
        // Icon objects must be direct children with these exact names, or Find returns null and
        // .gameObject throws.
        p1KeyboardIcon = this.transform.Find("P1KeyboardIcon").gameObject;
        p1ControllerIcon = this.transform.Find("P1ControllerIcon").gameObject;

        p2KeyboardIcon = this.transform.Find("P2KeyboardIcon").gameObject;
        p2ControllerIcon = this.transform.Find("P2ControllerIcon").gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        // Player two listens only once player one has a device, so one press claims one player.
        if (!P1inputAssigned)
        {
            AssignPlayerOne();
        }
        else
        {
            AssignPlayerTwo();
        }
    }


    /// <summary>
    /// Only acts before P1 is assigned; the early return stops one press from also claiming the
    /// controller.
    /// </summary>
    void AssignPlayerOne()
    {
        if (!P1inputAssigned)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                P1InputDevice = "keyboard";
                p1KeyboardIcon.SetActive(true);
                P1inputAssigned = true;
                Debug.Log("Keyboard P1");
                return;
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton5))
            {
                P1InputDevice = "controller";
                p1ControllerIcon.SetActive(true);
                P1inputAssigned = true;
                Debug.Log("Controller P1");
            }
        }
    }

    /// <summary>
    /// Listens to the same keys as player one, so if both run in one frame a single press assigns
    /// both players.
    /// </summary>
    void AssignPlayerTwo()
    {
        if (!P2inputAssigned)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                P2InputDevice = "keyboard";
                p2KeyboardIcon.SetActive(true);
                P2inputAssigned = true;
                Debug.Log("Keyboard P2");
                return;
            }

            if (Input.GetKeyDown(KeyCode.JoystickButton5))
            {
                P2InputDevice = "controller";
                p2ControllerIcon.SetActive(true);
                P2inputAssigned = true;
                Debug.Log("Controller P2");
            }
        }
    }

    /// <summary>
    /// Clears the flags and devices but leaves any icons already activated.
    /// </summary>
    void ResetPlayers()
    {
        P1inputAssigned = false;
        P2inputAssigned = false;

        P1InputDevice = "";
        P2InputDevice = "";
    }

}

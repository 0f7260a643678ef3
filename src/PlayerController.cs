/*
 * Drives one fighter. Input messages store the move and aim sticks. Each frame it counts down the
 * hit, dodge and cooldown timers, moves the CharacterController, faces the aim stick unless
 * attacking, applies falling, and sends run speed to the animator. HitCharacter applies damage and
 * handles death through the round screen.
 */
using UnityEngine.InputSystem;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    //Timers
    private float SafeTime = 1;
    /// <summary>
    /// Values are in seconds: a roll gives 0.5 s of immunity, then 2 s must pass before another
    /// roll.
    /// </summary>
    private float DodgeTime = 0.5f;
    private float CooldownTime = 2;

    //Modifiers
    public float speed = 10.0f;
    public float turnSpeed = 50.0f;

    //General Variables
    public int Health;
    private bool isHit;
    public bool isAttacking;
    private float SafeTimer;

    //Player Controls
    private int PlayerNumber;
    private bool isDodge;
    private float DodgeTimer;
    private bool isCooldown;
    private float CooldownTimer;
    private Vector2 i_movement;
    private Vector2 i_rotation;

    //Freefall
    public float gravity = 40f;
    public float fallSpeed;


    //Animation
    private Vector3 moveDirection = Vector3.zero;
    public Vector3 rotationMove = Vector3.zero;

    void Awake()
    {
        // If Player1 already exists this object becomes Player2, otherwise Player1;
        // CameraController finds fighters by these names.
        if (GameObject.Find("Player1"))
        {
            this.gameObject.name = "Player2";
            PlayerNumber = 2;
        }
        else if (GameObject.Find("Player2"))
        {
            this.gameObject.name = "Player1";
            PlayerNumber = 1;
        }
        else
        {
            this.gameObject.name = "Player1";
            PlayerNumber = 1;
        }
        ShowHealth();
    }

    // Hands the health on to the arena's health bars.
    void ShowHealth()
    {
        GameObject.Find("Health Bars").GetComponent<PlayerHealthBars>().setPlayerHealth(PlayerNumber, Health);
    }

    // Update is called once per frame
    void Update()
    {
        if (isHit)
        {
            SafeTimer -= Time.deltaTime;
            if (SafeTimer <= 0)
            {
                isHit = false;
            }
        }
        if (isDodge)
        {
            DodgeTimer -= Time.deltaTime;
            if (DodgeTimer <= 0)
            {
                isDodge = false;
                // The cooldown starts when the dodge ends, so the earliest next roll comes 2.5 s
                // after the last one.
                isCooldown = true;
                CooldownTimer = CooldownTime;

            }
        }
        if (isCooldown)
        {
            CooldownTimer -= Time.deltaTime;
            if (CooldownTimer <= 0)
            {
                isCooldown = false;
            }
        }


        Move();
        if (!isAttacking)
        {
            RotateMove();
        }

        // Fall speed builds each frame in the air and starts again from rest on the ground.
        fallSpeed += gravity * Time.deltaTime;
        moveDirection = new Vector3(0, -fallSpeed, 0);

        GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
        if (GetComponent<CharacterController>().isGrounded)
        {
            // fallSpeed is cleared only after the Move that found ground, so grounded frames still
            // push down by gravity * deltaTime.
            fallSpeed = 0;
        }
        transform.Find("Rigify_craftshooter").GetComponent<Animator>().SetFloat("Speed", Mathf.Max(Mathf.Abs(i_movement.x), Mathf.Abs(i_movement.y)));
    }


    void Move()
    {
        moveDirection = new Vector3(i_movement.x, 0, i_movement.y);

        moveDirection = moveDirection * speed;

        GetComponent<CharacterController>().Move(moveDirection * Time.deltaTime);
    }


    void RotateMove()
    {
        // Atan2 gives radians, which are turned into the Euler degrees that face the stick.
        float angle = Mathf.Atan2(i_rotation.y, i_rotation.x);
        // Negating converts Atan2's counter-clockwise angle into Unity's clockwise Y rotation; a
        // stick at (0, 1) gives -90 degrees.
        rotationMove = new Vector3(0, -angle, 0);
        rotationMove = rotationMove * Mathf.Rad2Deg;

        transform.rotation = Quaternion.Euler(rotationMove);
    }

    void OnMove(InputValue Value)
    {
        i_movement = Value.Get<Vector2>();
    }

    void OnSwingWeapon()
    {
        isAttacking = true;

        // A new swing only starts from notSwinging, which hands the phase to WeaponManager as
        // PreSwing.
        if (GetComponent<WeaponManager>().swingState == Enums.SwingState.notSwinging)
        {
            transform.Find("Rigify_craftshooter").GetComponent<Animator>().SetBool("Attacking", true);
            GetComponent<WeaponManager>().swingState = Enums.SwingState.PreSwing;
        }
    }

    void OnRotatePlayer(InputValue Value)
    {
        i_rotation = Value.Get<Vector2>();
    }

    public void HitCharacter(int damage)
    {
        // Hits during the safe window or a roll are ignored, and each landed hit starts a 1 s safe
        // window.
        if (!isHit && !isDodge)
        {
            Health -= damage;
            ShowHealth();
            if (Health <= 0)
            {
                //HANDLE DEATH
                if (GameObject.Find("RoundScreen") != null)
                {
                    // The round screen receives the dying fighter's object name before it is
                    // destroyed; without a round screen, the fighter is simply destroyed.
                    GameObject.Find("RoundScreen").GetComponent<Rounds>().declareRoundWinner(this.gameObject.name);
                }
                Destroy(this.gameObject);
            }

            isHit = true;
            SafeTimer = SafeTime;
        }
    }

    public void OnRoll()
    {
        if (!isDodge && !isCooldown)
        {
            isDodge = true;
            DodgeTimer = DodgeTime;
        }
    }
}

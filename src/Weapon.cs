/*
 * Holds one weapon's stats, its owner and up to three weapons mounted on it. A loose weapon sinks
 * to the floor while isFalling is set. Once owned, WeaponHit reports touches to ApplyDamage,
 * WeaponManager's swing broadcasts Shoot, and automatic ranged weapons fire from FixedUpdate
 * during the Swinging phase. DestroyWeapon removes a weapon together with everything mounted on
 * it.
 */
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    /// <summary>
    /// Owning player. It is null while the weapon lies loose in the arena, which is how WeaponHit
    /// tells a pickup from a hit.
    /// </summary>
    public GameObject Player;
    /// <summary>
    /// Count of still empty mount locations. WeaponManager sums these to pick a slot and lowers
    /// this count by one for each weapon it mounts.
    /// </summary>
    public int FreeSlots = 3;

    public GameObject WepLocation1;
    public Vector3 RigPoint1;

    public GameObject WepLocation2;
    public Vector3 RigPoint2;
    /// <summary>
    /// Of each min and max rotation only the y component is read, as the yaw range for a weapon
    /// mounted in that slot.
    /// </summary>
    public Vector3 minRigRotation2;
    public Vector3 maxRigRotation2;

    public GameObject WepLocation3;
    public Vector3 RigPoint3;
    public Vector3 minRigRotation3;
    public Vector3 maxRigRotation3;

    // World ATTRIBUTES
    public bool isFalling;


    //      STATISTICS
    public int Damage;
    public int Agility;
    public int SwingSpeed;

    //      DURABILITY ATTRIBUTES
    public int Durability;
    public int DurabilityDecrease;


    //      RANGE ATTRIBUTES
    public bool isBaseWeapon;

    public bool isRanged;
    public float RangedSpeed;
    public GameObject Projectile;

    public bool isAutomatic;
    public float fireSpeed;
    private float fireTimer;

    public bool isShotgun;
    public int BulletCount;
    public GameObject shotgunPellet;
    
    
    // Start is called before the first frame update
    void Start()
    {
        fireTimer = fireSpeed;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        if (Player != null && Player.GetComponent<WeaponManager>().swingState == Enums.SwingState.Swinging
            && isRanged && isAutomatic)
        {
            // Counts down by the step time, and only while the swing stays in Swinging. With
            // fireSpeed 0.2 and 0.02-second fixed steps, the weapon shoots every tenth step.
            fireTimer -= Time.deltaTime;
            if (fireTimer <= 0)
            {
                AutoShoot();
                fireTimer = fireSpeed;
            }
        }
        if (isFalling)
        {
            // Falls at 20 units per second until it is at or below a height of 0.5, then stays
            // where that last step left it.
            if (transform.position.y > 0.5)
            {
                transform.position += new Vector3(0, -20f * Time.deltaTime, 0);
            }
            else
            {
                isFalling = false;
            }

            
        }

    }

    public void ApplyDamage(GameObject target)
    {
        // Damage lands only during the Swinging phase, so contact before or after the sweep does
        // nothing. Melee weapons also play their own sound and the crowd's.
        if (Player.GetComponent<WeaponManager>().swingState == Enums.SwingState.Swinging)
        {
            target.GetComponent<PlayerController>().HitCharacter(Damage);
            if (!isRanged)
            {
                gameObject.GetComponent<WeaponSound>().Play();
                GameObject.FindGameObjectWithTag("Arena").GetComponent<AudienceSound>().Play();
            }
                
        }
        
        
    }
     
    public void DecreaseDurability()
    {
        Durability -= DurabilityDecrease;
    }

    /// <summary>
    /// Destroys mounted weapons first, depth first through their own DestroyWeapon calls. It then
    /// takes this weapon out of the owner's list, so getFreeSlots no longer counts it.
    /// </summary>
    public void DestroyWeapon()
    {
        if (WepLocation1 != null)
        {
            WepLocation1.GetComponent<Weapon>().DestroyWeapon();
        }

        if (WepLocation2 != null)
        {
            WepLocation2.GetComponent<Weapon>().DestroyWeapon();
        }

        if (WepLocation3 != null)
        {
            WepLocation3.GetComponent<Weapon>().DestroyWeapon();
        }

        if (Player != null)
        {
            Player.GetComponent<WeaponManager>().WeaponList.Remove(gameObject);
        }

        Destroy(gameObject);
    }

    void Shoot()
    {
        if (isRanged)
        {
            if (!isShotgun)
            {
                GameObject projectile = Instantiate(Projectile, transform.position, transform.rotation);
                projectile.GetComponent<Bullet>().Damage = Damage;
                projectile.GetComponent<Rigidbody>().AddForce(projectile.transform.right * RangedSpeed); 
            }
            else
            {
                // Each pellet takes the weapon's yaw and roll plus or minus up to 5 degrees, with
                // pitch zero. A weapon at yaw 90 sends pellets between 85 and 95.
                for (int i = 0; i < BulletCount; i++)
                {
                    Vector3 pelletRot = new Vector3(0, Random.Range(transform.rotation.eulerAngles.y-5, transform.rotation.eulerAngles.y+5),
                        Random.Range(transform.rotation.eulerAngles.z-5, transform.rotation.eulerAngles.z+5));
          
                    GameObject pellet = Instantiate(shotgunPellet, transform.position, Quaternion.Euler(pelletRot)); 
                    pellet.transform.parent = null;     
                    pellet.transform.rotation = Quaternion.Euler(pelletRot);
                    pellet.GetComponent<Bullet>().Damage = Damage;
                    pellet.GetComponent<Rigidbody>().AddForce(pellet.transform.right * RangedSpeed);    
                }
            }
            gameObject.GetComponent<WeaponSound>().Play(); //sound for both shotgun and regular projectiles
        }
    }
    
    void AutoShoot()
    {
        GameObject projectile = Instantiate(Projectile, transform.position, transform.rotation);
                projectile.GetComponent<Bullet>().Damage = Damage;
                projectile.GetComponent<Rigidbody>().AddForce(projectile.transform.right * RangedSpeed);
                gameObject.GetComponent<WeaponSound>().Play();
    }
    
}

/*
 * Turns a trigger touch on a weapon's child collider into either a hit or a pickup. An owned
 * weapon damages any player other than its owner through the parent Weapon, and an unowned one is
 * handed to the touching player's WeaponManager.
 */
using UnityEngine;

public class WeaponHit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (transform.parent.GetComponent<Weapon>().Player != null)
            {
                if (transform.parent.GetComponent<Weapon>().Player != collision.gameObject)
                {
                    transform.parent.GetComponent<Weapon>().ApplyDamage(collision.gameObject);
                }
            }
            else
            {
                collision.gameObject.GetComponent<WeaponManager>().AddWeapon(transform.parent.gameObject);
            }

        }
    }
}

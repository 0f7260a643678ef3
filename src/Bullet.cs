using UnityEngine;

/**
 * projectile is self destructed after 1.5 seconds
 */ 
public class Bullet : MonoBehaviour
{
    public int Damage;
    // Start is called before the first frame update
    void Start()
    {
        
        // Unhit projectiles live 1.5 seconds at most, so stray shots don't pile up.
        Destroy(gameObject, 1.5f);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void OnTriggerEnter(Collider collision)
    {
        // Player hits don't destroy the bullet, so it can pass through and hit again until it
        // meets a wall or times out.
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerController>().HitCharacter(Damage);
            // Needs an object tagged Arena with an AudienceSound in every level.
            GameObject.FindGameObjectWithTag("Arena").GetComponent<AudienceSound>().Play();
        }
        if (collision.gameObject.tag == "Wall")
        {
            Destroy(gameObject, 0);
        }
        
    }



}

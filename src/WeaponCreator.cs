/*
 * Drops a random weapon prefab into the arena every DropFrequency seconds, at a random x and z and
 * a height of 30, and Weapon's isFalling step lowers it from there. The same random pick also
 * supplies each player's starting weapon.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponCreator : MonoBehaviour
{
    public List<GameObject> Weapons;

    public float DropFrequency;
    private float DropTimer;
    public float minX;
    public float maxX = 30;
    public float minY = 30;
    public float minZ;
    public float maxY;
    public float maxZ;
    public float fallSpeed = 40;
    
    
    // Start is called before the first frame update
    void Start()
    {
        DropTimer = DropFrequency;
    }

    // Update is called once per frame
    void Update()
    {
        DropTimer -= Time.deltaTime;
        // DropTimer is reset inside DropWeapon, so a call to it from elsewhere also restarts the
        // countdown.
        if (DropTimer <= 0)
        {
            DropWeapon();
        }
    }

    public void DropWeapon()
    {
        GameObject wep = GenerateRandomWeapon(false);
        wep.transform.position = GetRandomPosition();
        wep.GetComponent<Weapon>().isFalling = true;
        DropTimer = DropFrequency;
    }

    public Vector3 GetRandomPosition()
    {
        float z = Random.Range(minZ, maxZ);
        float x = Random.Range(minX, maxX);
        float y = 30;
        return new Vector3(x, y, z);
    }

    public GameObject GenerateRandomWeapon(bool isBaseWeapon)
    {
        GameObject weapon = null;
        while (weapon == null)
        {
            // The int upper bound is excluded, so with 4 prefabs val runs from 1 to 4 and indexes
            // 0 to 3. For a base weapon the draw repeats until a non-ranged prefab comes up.
            int val = Random.Range(1, Weapons.Count + 1);
            if (isBaseWeapon)
            {
                if (!Weapons[val - 1].GetComponent<Weapon>().isRanged)
                {
                    weapon = Instantiate(Weapons[val - 1]);
                }
            }
            else
            {
                weapon = Instantiate(Weapons[val - 1]);
            }
            
       
        }

        return weapon;
    }
}

/*
 * Gives each player a random melee starting weapon, grows it into a tree of weapons mounted on one
 * another, and drives the swing. A pickup mounts a copy of the touched weapon at a random free
 * location anywhere in the tree and lists it in WeaponList, so its own slots count toward later
 * picks. Update steps Swing every frame while swingState is not notSwinging.
 */
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;

public static class Enums
{
    public enum SwingState {notSwinging, PreSwing, Swinging, PostSwing};
}

public class WeaponManager : MonoBehaviour
{
    public GameObject BaseWeapon;
    public Enums.SwingState swingState;
    public float swingAngle;
    public float swingSpeed;

    public List<GameObject> WeaponList;

    private bool hasFired;
    // Start is called before the first frame update
    void Start()
    {
        // The starting weapon comes from the WeaponCreator on the Main Camera object and is drawn
        // only from non-ranged prefabs. It becomes the root of the tree that later weapons are
        // mounted on.
        BaseWeapon = GameObject.Find("Main Camera").GetComponent<WeaponCreator>().GenerateRandomWeapon(true);
        WeaponList.Add(BaseWeapon);
        BaseWeapon.GetComponent<Weapon>().Player = gameObject;
        BaseWeapon.transform.parent = transform;
        BaseWeapon.transform.position = transform.position;
        BaseWeapon.transform.localPosition = new Vector3(0.5f, 0.618f, 0);
        swingState = Enums.SwingState.notSwinging;
    }

    // Update is called once per frame
    void Update()
    {
        if (swingState != Enums.SwingState.notSwinging)
        {
            Swing();
        }
    }

    /// <summary>
    /// Total empty mounts across every listed weapon. AddWeapon draws a slot number against this
    /// sum.
    /// </summary>
    public int getFreeSlots()
    {
        int sum = 0;
        foreach (GameObject weapon in WeaponList)
        {
            sum += weapon.GetComponent<Weapon>().FreeSlots;
        }

        return sum;
    }

    public void AddWeapon(GameObject weapon)
    {
        // The int upper bound is excluded, so total + 1 lets slot run from 1 to total.
        int slot = Random.Range(1, getFreeSlots() + 1);
        
        // Walks a copy of the list, since the list grows inside the loop. The drawn slot becomes a
        // position within one weapon by subtracting each weapon's free count until one weapon has
        // enough. With free counts 3 and 2 and slot 4, the first weapon lowers it to 1 and the
        // second takes it as its first choice.
        foreach(GameObject wep in WeaponList.ToArray())
        {
            int freeSlots = wep.GetComponent<Weapon>().FreeSlots;
            if (freeSlots >= slot)
            {
                int whichSlot;
                if (slot == 1)
                {
                    if (wep.GetComponent<Weapon>().WepLocation1 == null)
                    {
                        whichSlot = 1;
                        GameObject NewWeapon = CreateWeapon(weapon, wep, whichSlot);
                        wep.GetComponent<Weapon>().WepLocation1 = NewWeapon;
                        wep.GetComponent<Weapon>().FreeSlots--;
                        WeaponList.Add(NewWeapon);
                        return;
                    }
                    if (wep.GetComponent<Weapon>().WepLocation2 == null)
                    {
                        whichSlot = 2;
                        GameObject NewWeapon = CreateWeapon(weapon, wep, whichSlot);
                        wep.GetComponent<Weapon>().WepLocation2 = NewWeapon;
                        wep.GetComponent<Weapon>().FreeSlots--;
                        WeaponList.Add(NewWeapon);
                        return;
                    }
                    if (wep.GetComponent<Weapon>().WepLocation3 == null)
                    {
                        whichSlot = 3;
                        GameObject NewWeapon = CreateWeapon(weapon, wep, whichSlot);
                        wep.GetComponent<Weapon>().WepLocation3 = NewWeapon;
                        wep.GetComponent<Weapon>().FreeSlots--;
                        WeaponList.Add(NewWeapon);
                        return;
                    }
                }
                else if (slot == 2)
                {
                    // Slot 2 goes to location 3 when location 1 or 2 is taken, and to location 2
                    // only when both are empty.
                    if (wep.GetComponent<Weapon>().WepLocation1 != null)
                    {
                        whichSlot = 3;
                        GameObject NewWeapon = CreateWeapon(weapon, wep, whichSlot);
                        wep.GetComponent<Weapon>().WepLocation3 = NewWeapon;
                        wep.GetComponent<Weapon>().FreeSlots--;
                        WeaponList.Add(NewWeapon);
                        return;
                    }

                    if (wep.GetComponent<Weapon>().WepLocation2 != null)
                    {
                        whichSlot = 3;
                        GameObject NewWeapon = CreateWeapon(weapon, wep, whichSlot);
                        wep.GetComponent<Weapon>().WepLocation3 = NewWeapon;
                        wep.GetComponent<Weapon>().FreeSlots--;
                        WeaponList.Add(NewWeapon);
                        return;
                    }

                    whichSlot = 2;
                    GameObject NewWeapon2 = CreateWeapon(weapon, wep, whichSlot);
                    wep.GetComponent<Weapon>().WepLocation2 = NewWeapon2;
                    wep.GetComponent<Weapon>().FreeSlots--;
                    WeaponList.Add(NewWeapon2);
                    return;
                }
                else if (slot == 3)
                {
                    whichSlot = 3;
                    GameObject NewWeapon = CreateWeapon(weapon, wep, whichSlot);
                    wep.GetComponent<Weapon>().WepLocation3 = NewWeapon;
                    wep.GetComponent<Weapon>().FreeSlots--;
                    WeaponList.Add(NewWeapon);
                    return;
                }
            }
            else
            {
                slot = slot - freeSlots;
            }
        }

        // With zero free slots the draw is Random.Range(1, 1), which returns 1. No weapon then has
        // a free count of at least 1, so nothing is mounted.
        return;
    }

    public GameObject CreateWeapon(GameObject weapon, GameObject parent, int slot)
    {
        // The touched weapon is cloned as a child of the host, so the copy carries that weapon's
        // stats. The loose original is destroyed at the end, along with anything mounted on it.
        GameObject NewWeapon = Instantiate(weapon, parent.transform);
        NewWeapon.GetComponent<Weapon>().Player = gameObject;
        // A weapon caught while still dropping stops falling once it is mounted.
        NewWeapon.GetComponent<Weapon>().isFalling = false;
        NewWeapon.transform.position = parent.transform.position;
        if (slot == 1)
        {
            NewWeapon.transform.localPosition = parent.GetComponent<Weapon>().RigPoint1;
        }
        else if (slot == 2)
        {
            NewWeapon.transform.localPosition = parent.GetComponent<Weapon>().RigPoint2;
            // Slots 2 and 3 set a world yaw equal to the host's yaw plus a random angle between
            // the min and max y. With a host yaw of 90 and a range of -30 to 30, the mount points
            // between 60 and 120 degrees.
            NewWeapon.transform.rotation = Quaternion.Euler(0, 
                parent.transform.rotation.eulerAngles.y + Random.Range(parent.GetComponent<Weapon>().minRigRotation2.y, parent.GetComponent<Weapon>().maxRigRotation2.y), 0);
        }
        else if (slot == 3)
        {
            NewWeapon.transform.localPosition = parent.GetComponent<Weapon>().RigPoint3;
            NewWeapon.transform.rotation = Quaternion.Euler(0, 
                parent.transform.rotation.eulerAngles.y + Random.Range(parent.GetComponent<Weapon>().minRigRotation3.y, parent.GetComponent<Weapon>().maxRigRotation3.y), 0);
        }
        weapon.GetComponent<Weapon>().DestroyWeapon();
        return NewWeapon;
    }

    void OnCollisionEnter(Collision collision)
    {
        
    }

    public void Swing()
    {
        if (swingState == Enums.SwingState.PreSwing)
        {
            // Slerp with swingSpeed as the fraction closes that share of the remaining angle each
            // frame, so 0.2 leaves 80% of the gap each time. Unity's quaternion == treats
            // near-equal rotations as equal, which lets the approach end and the phase advance.
            BaseWeapon.transform.localRotation = Quaternion.Slerp(BaseWeapon.transform.localRotation, 
                Quaternion.Euler(0,-swingAngle,0), swingSpeed);
            if (BaseWeapon.transform.localRotation == Quaternion.Euler(0,-swingAngle,0))
            {
                swingState = Enums.SwingState.Swinging;
            }
            hasFired = false;
        }
        
        if (swingState == Enums.SwingState.Swinging)
        {
            BaseWeapon.transform.localRotation = Quaternion.Slerp(BaseWeapon.transform.localRotation, 
                Quaternion.Euler(0,swingAngle,0), swingSpeed);
            if (BaseWeapon.transform.localRotation == Quaternion.Euler(0,swingAngle,0))
            {
                swingState = Enums.SwingState.PostSwing;
            }
            // eulerAngles.y reads from 0 to 360, so the start at -swingAngle shows as 360 minus
            // the angle. The shot therefore fires once the sweep enters the 0 to 10 degree band,
            // and hasFired, cleared in PreSwing, keeps it to one broadcast per swing.
            if (BaseWeapon.transform.localRotation.eulerAngles.y < 10f)
            {
                if (BaseWeapon.transform.localRotation.eulerAngles.y > -10f)
                {
                    if (!hasFired)
                    {
                        // Shoot runs on every component that has the method, on the player and all
                        // its child objects, so every mounted ranged weapon fires together. Melee
                        // weapons do nothing in Shoot.
                        BroadcastMessage("Shoot");
                        hasFired = true;
                    }
                }

            }
        }
        
        
        if (swingState == Enums.SwingState.PostSwing)
        {
            BaseWeapon.transform.localRotation = Quaternion.Slerp(BaseWeapon.transform.localRotation, 
                Quaternion.Euler(0,0,0), swingSpeed);
            // Returning to zero yaw ends the swing and clears the Attacking flag on the Animator
            // of the rig, which is found by its child name. isAttacking is cleared on every frame
            // of this phase.
            if (BaseWeapon.transform.localRotation == Quaternion.Euler(0,0,0))
            {
                swingState = Enums.SwingState.notSwinging;
                transform.Find("Rigify_craftshooter").GetComponent<Animator>().SetBool("Attacking", false);
            }
            
            GetComponent<PlayerController>().isAttacking = false;
        }
        
    }
}

/*
 * Checks weapon drops and the slot rig: a weapon falls from a random point high over the arena,
 * walking into a loose one mounts a copy on the fighter's rig, AddWeapon puts each weapon in a
 * drawn free slot, and destroying a weapon also removes those mounted on it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class WeaponTests
{
    /// <summary>
    /// A weapon with no Player lies loose in the arena rather than on a rig.
    /// </summary>
    static Weapon[] OnTheFloor() => Object.FindObjectsOfType<Weapon>().Where(w => w.Player == null).ToArray();

    /// <summary>Seeds the generator so that its next Random.Range(1, max) gives value.</summary>
    static void NextDraw(int value, int max)
    {
        int seed = 0;
        // Tries seeds 1, 2 and so on until one draws the wanted value, then sets that seed again
        // so the caller's next draw repeats it; it never stops if value cannot be drawn.
        do Random.InitState(++seed); while (Random.Range(1, max) != value);
        Random.InitState(seed);
    }

    [Fact]
    public void AWeaponDropsEveryFewSecondsFromHighUpAndFallsToTheFloor()
    {
        Round();
        // With Round's 3.5 s, the first drop comes between 7.9 and 8.1 s after Play is clicked.
        Game.Wait(4.4f);
        Assert.Empty(OnTheFloor());
        Game.Wait(0.2f);
        var dropped = Assert.Single(OnTheFloor()).transform.position;
        Assert.InRange(dropped.y, 25, 30);
        Assert.InRange(dropped.x, -12, 12);
        Assert.InRange(dropped.z, -8, 8);
        Game.Wait(2);
        Assert.InRange(OnTheFloor()[0].transform.position.y, 0, 0.5f);
    }

    [Fact]
    public void WalkingIntoAWeaponMountsACopyOnTheRigEvenWhileItFallsButAnOwnedOneStaysWithItsOwner()
    {
        Round();
        var weapon = Object.Instantiate(Prefab(0));
        weapon.transform.position = new Vector3(-7, 0.5f, 3);
        Game.Do("move Player1 0 1");
        Game.Wait(0.3f);
        var rig = Of<WeaponManager>(1);
        // Touching the loose weapon destroys it and adds a copy to the rig after the base weapon.
        Assert.False(weapon);
        Assert.Equal(2, rig.WeaponList.Count);
        var mounted = rig.WeaponList[1].GetComponent<Weapon>();
        var host = rig.BaseWeapon.GetComponent<Weapon>();
        Assert.Same(Fighter(1), mounted.Player);
        Assert.Same(rig.BaseWeapon.transform, mounted.transform.parent);
        Assert.Equal(2, host.FreeSlots);
        Assert.Contains(mounted.gameObject, new[] { host.WepLocation1, host.WepLocation2, host.WepLocation3 });
        Game.Do("move Player1 0 -1");
        Game.Wait(0.3f);
        // Player 1 walks right to about x 7; neither rig changes, so owned weapons are not picked
        // up.
        Game.Do("move Player1 1 0");
        Game.Wait(1.3f);
        Assert.Equal(7, Fighter(1).transform.position.x, 1);
        Assert.Equal(2, rig.WeaponList.Count);
        Assert.Single(Of<WeaponManager>(2).WeaponList);
        var falling = Object.Instantiate(Prefab(0));
        // A weapon marked falling is still caught, and 0.2 s later it rests at local height 0 on
        // the rig instead of falling on.
        falling.GetComponent<Weapon>().isFalling = true;
        falling.transform.position = new Vector3(5, 3, 0);
        Game.Wait(0.1f);
        var caught = Of<WeaponManager>(2).WeaponList[1].transform;
        Game.Wait(0.2f);
        Assert.Equal(0, caught.localPosition.y, 3);
    }

    [Fact]
    public void AddWeaponFillsTheDrawnSlotAcrossTheRigAndDestroyingAWeaponTakesWhatIsOnIt()
    {
        Round();
        var rig = Of<WeaponManager>(1);
        var host = rig.BaseWeapon.GetComponent<Weapon>();
        Weapon Add(int slot, int max)
        {
            // The expected slots match counting free slots over the rig in WeaponList order, with
            // max one above the free total: for the third add the free slots are base 3, second 1
            // to 3 and first 1 to 3, seven in all, so max is 8 and draw 2 lands on second's slot
            // 1.
            NextDraw(slot, max);
            rig.AddWeapon(Object.Instantiate(Prefab(0)));
            return rig.WeaponList.Last().GetComponent<Weapon>();
        }
        var second = Add(2, 4);
        Assert.Same(second.gameObject, host.WepLocation2);
        Assert.Equal(host.RigPoint2.x, second.transform.localPosition.x, 3);
        var first = Add(1, 6);
        Assert.Same(first.gameObject, host.WepLocation1);
        Assert.Equal(host.RigPoint1.x, first.transform.localPosition.x, 3);
        var onSecond = Add(2, 8);
        Assert.Same(onSecond.gameObject, second.WepLocation1);
        var third = Add(3, 10);
        Assert.Same(third.gameObject, second.WepLocation3);
        Assert.Equal(new[] { 1, 1, 3, 3, 3 }, rig.WeaponList.Select(w => w.GetComponent<Weapon>().FreeSlots));
        // Destroying second removes it from the list along with onSecond and third, which were
        // mounted on it.
        second.DestroyWeapon();
        Game.Wait(0);
        Assert.Equal(new[] { rig.BaseWeapon, first.gameObject }, rig.WeaponList);
        Assert.False(onSecond);
    }
}

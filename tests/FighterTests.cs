/*
 * Drives rounds with text commands and timed waits, then reads fighter transforms, animator
 * parameters, health and weapon state to check movement, turning, rolling, swing phases, ranged
 * fire and blade and bullet damage. Each test starts from Round, so both fighters begin at full
 * health with a bare weapon rig.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class FighterTests
{
    [Fact]
    public void MovesWithTheStickAndTurnsWithTheAimButNotMidSwing()
    {
        // Player 1 starts at x -6, as the countdown test shows, so reaching about 4 after one
        // second at full stick means roughly 10 units per second.
        Round();
        Game.Do("move Player1 1 0");
        Game.Wait(1);
        Assert.Equal(4, Fighter(1).transform.position.x, 1);
        Assert.Equal(0, Fighter(1).transform.position.y);
        Assert.Equal(1, Animator(1).GetFloat("Speed"));
        Game.Do("move Player1 0 0");
        Game.Do("aim Player1 0 1");
        Game.Wait(0.5f);
        Assert.Equal(4, Fighter(1).transform.position.x, 1);
        Assert.Equal(270, Fighter(1).transform.rotation.eulerAngles.y, 1);
        // Aim given during a swing must not turn the fighter, so the yaw stays at 270.
        Game.Do("swing Player1");
        Game.Do("aim Player1 1 0");
        Game.Wait(0.1f);
        Assert.Equal(270, Fighter(1).transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void RollIgnoresHitsThenCoolsDownAndAHitGivesSafeTime()
    {
        Round();
        var fighter = Of<PlayerController>(2);
        Game.Do("roll Player2");
        Game.Wait(0.1f);
        fighter.HitCharacter(10);
        Assert.Equal(100, fighter.Health);
        Game.Wait(0.5f);
        // Only 0.6 s after the first roll this one is still cooling down, so the first hit below
        // lands and the second falls inside the safe time that hit grants.
        Game.Do("roll Player2");
        fighter.HitCharacter(10);
        fighter.HitCharacter(10);
        Assert.Equal(90, fighter.Health);
        // After 1.1 s the safe time is over and a hit lands again.
        Game.Wait(1.1f);
        fighter.HitCharacter(10);
        Assert.Equal(80, fighter.Health);
    }

    [Fact]
    public void ASwingWindsUpSwingsAndComesBackOnceEvenWhenPressedAgain()
    {
        Round();
        var weapons = Of<WeaponManager>(1);
        Game.Do("swing Player1");
        Assert.True(Animator(1).GetBool("Attacking"));
        var phases = new List<Enums.SwingState> { weapons.swingState };
        // Frames are stepped one at a time, capped at 200 so a swing that never ends fails the
        // phase check instead of hanging; each change of state is recorded once.
        for (int i = 0; i < 200 && weapons.swingState != Enums.SwingState.notSwinging; i++)
        {
            Engine.Frame();
            if (phases.Last() != weapons.swingState) phases.Add(weapons.swingState);
            // A repeated press while Swinging must not restart the cycle, so each phase still
            // appears once.
            if (weapons.swingState == Enums.SwingState.Swinging) Game.Do("swing Player1");
        }
        Assert.Equal(new[] { Enums.SwingState.PreSwing, Enums.SwingState.Swinging, Enums.SwingState.PostSwing, Enums.SwingState.notSwinging }, phases);
        Assert.False(Animator(1).GetBool("Attacking"));
        Assert.False(Of<PlayerController>(1).isAttacking);
        Assert.True(weapons.BaseWeapon.transform.localRotation == Quaternion.identity);
    }

    [Fact]
    public void EveryRangedWeaponOnTheRigFiresAsTheSwingPassesTheFront()
    {
        Round();
        var output = Output();
        var weapons = Of<WeaponManager>(1);
        for (int slot = 1; slot <= 3; slot++) weapons.CreateWeapon(Object.Instantiate(Prefab(slot)), weapons.BaseWeapon, slot);
        Game.Do("swing Player1");
        var shots = new HashSet<Bullet>();
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame();
            // Bullets are gathered every frame into a set because they can be destroyed before the
            // loop ends.
            shots.UnionWith(Object.FindObjectsOfType<Bullet>());
        }
        // One pass yields exactly five pellets, while the bullet count is only bounded below.
        Assert.Equal(5, shots.Count(s => s.gameObject.name == "Pellet(Clone)"));
        Assert.True(shots.Count(s => s.gameObject.name == "Bullet(Clone)") >= 4);
        Assert.Contains("Pistol(Clone) plays Pistol Sound", output.ToString());
        Assert.Contains("Shotgun(Clone) plays Shotgun Sound", output.ToString());
    }

    [Fact]
    public void ASwingingBladeHurtsTheOpponentButNeverItsOwner()
    {
        Round();
        var output = Output();
        // Player 2 stands two units from player 1; the short wait shows that nearness without a
        // swing does no harm.
        Fighter(2).transform.position = new Vector3(-4, 0, 0);
        Game.Wait(0.1f);
        Assert.Equal(100, Of<PlayerController>(2).Health);
        Game.Do("swing Player1");
        Game.Wait(1.5f);
        Assert.Equal(75, Of<PlayerController>(2).Health);
        Assert.Contains("Sword(Clone) plays Sword Sound", output.ToString());
        Assert.Contains("Arena plays Crowd", output.ToString());
        var weapons = Of<WeaponManager>(1);
        Game.Do("swing Player1");
        while (weapons.swingState != Enums.SwingState.Swinging) Engine.Frame();
        // The blade is put onto its own fighter while Swinging, and the owner's health must stay
        // full.
        weapons.BaseWeapon.transform.Find("Blade").position = Fighter(1).transform.position;
        Game.Wait(0.1f);
        Assert.Equal(100, Of<PlayerController>(1).Health);
    }

    [Fact]
    public void ABulletHurtsAFighterAndEndsOnAWallOrAfterItsTime()
    {
        Round();
        var output = Output();
        Fighter(2).transform.position = new Vector3(0, 0, 0);
        var weapons = Of<WeaponManager>(1);
        weapons.CreateWeapon(Object.Instantiate(Prefab(1)), weapons.BaseWeapon, 1);
        Game.Do("swing Player1");
        Game.Wait(1.5f);
        // One bullet takes 10 health, and no bullet is left after 1.5 s.
        Assert.Equal(90, Of<PlayerController>(2).Health);
        Assert.Contains("Arena plays Crowd", output.ToString());
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
        // A projectile spawned above the floor must still exist after 1.4 s and be gone by 1.6 s,
        // which brackets its lifetime; the Unity object reads false once destroyed.
        var still = Object.Instantiate(Prefab(1).GetComponent<Weapon>().Projectile, new Vector3(0, 5, 0), Quaternion.identity);
        Game.Wait(1.4f);
        Assert.True(still);
        Game.Wait(0.2f);
        Assert.False(still);
    }
}

/*
 * Checks round flow through the shared GameManager: a death gives the round to the other fighter
 * and loads an arena with a new countdown, three wins end the game and return to the menu, and
 * fighters stay put until the countdown ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class RoundTests
{
    [Fact]
    public void ADeathGivesTheOtherFighterTheRoundAndLoadsTheNextArena()
    {
        Round();
        var manager = GameObject.Find("GameManager");
        // 100 damage kills player 2 from full health.
        Of<PlayerController>(2).HitCharacter(100);
        Game.Wait(0.1f);
        Assert.StartsWith("Arena", SceneManager.GetActiveScene().name);
        Assert.Equal("Round 2", Text("RoundText"));
        Assert.Equal("3", Text("CountDownTimer"));
        Assert.Same(manager, GameObject.Find("GameManager"));
        Assert.Equal(100, Of<PlayerController>(2).Health);
    }

    [Fact]
    public void ThreeRoundWinsEndTheGameWithACloseUpAndGoBackToTheMenu()
    {
        Round();
        var output = Output();
        var manager = GameObject.Find("GameManager");
        for (int round = 1; round <= 3; round++)
        {
            // Each later kill waits out the next round's 3.5 s start first.
            if (round > 1) Game.Wait(3.5f);
            Of<PlayerController>(2).HitCharacter(100);
        }
        Game.Wait(0.1f);
        Assert.Equal("Game Over", Text("RoundText"));
        Assert.Equal(3, GUI.boxes.Count);
        Assert.Contains("Arena plays Crowd Win", output.ToString());
        // The game end shows three GUI boxes, plays the win crowd sound and disables the camera
        // controller.
        Assert.False(GameObject.Find("Camera Container").GetComponent<CameraController>().enabled);
        Game.Wait(3.5f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Back at the menu the manager is gone, so Play starts over from round 1.
        Assert.False(manager);
        Game.Do("click Play Button");
        Game.Wait(0.1f);
        Assert.Equal("Arena1", SceneManager.GetActiveScene().name);
        Assert.Equal("Round 1", Text("RoundText"));
    }

    [Fact]
    public void FightersStandStillDuringTheCountdownAndMoveAfterIt()
    {
        Game.Start();
        Game.Do("click Play Button");
        Game.Wait(0.5f);
        // Moving at 0.5 s, inside the countdown, leaves player 1 at its -6 start; by 4 s the
        // countdown is over and it moves.
        Game.Do("move Player1 1 0");
        Game.Wait(1);
        Assert.Equal(-6, Fighter(1).transform.position.x);
        Game.Wait(2.5f);
        Assert.True(Fighter(1).transform.position.x > -5);
    }
}

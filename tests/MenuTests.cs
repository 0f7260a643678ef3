/*
 * Checks the menu: Play loads Arena1 at round 1 with the countdown at 3 and keeps the same
 * GameManager, and Quit logs a message and ends the command loop. Parallel runs are off because
 * tests replace the console streams and share scene state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void PlayStartsRoundOneInArenaOneAndKeepsTheGameManager()
    {
        Game.Start();
        var manager = GameObject.Find("GameManager");
        Game.Do("click Play Button");
        Game.Wait(0.1f);
        Assert.Equal("Arena1", SceneManager.GetActiveScene().name);
        Assert.Equal("Round 1", Text("RoundText"));
        Assert.Equal("3", Text("CountDownTimer"));
        Assert.Same(manager, GameObject.Find("GameManager"));
    }

    [Fact]
    public void QuitLogsExitedAndEndsTheLoop()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // Main reads these lines as commands; the Play click after Quit must do nothing, so the
        // scene is still Menu.
        Console.SetIn(new StringReader("wait 0.5\nclick Quit Button\nclick Play Button\nwait 1\n"));
        Game.Main();
        Assert.Contains("Exited", output.ToString());
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}

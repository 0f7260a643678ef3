/*
 * Checks that the first device pressed claims player one and another device player two, shown by
 * icons and log lines, and which theme each scene starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MusicAndDeviceTests
{
    [Fact]
    public void TheFirstPressClaimsPlayerOneAndALaterOnePlayerTwo()
    {
        var output = Output();
        Game.Start();
        Game.Do("key F");
        Assert.True(GameObject.Find("P1KeyboardIcon"));
        Assert.False(GameObject.Find("P2KeyboardIcon"));
        // The controller press claims P2, and the later keyboard press must not take P2 back.
        Game.Do("key JoystickButton5");
        Game.Do("key F");
        Assert.True(GameObject.Find("P2ControllerIcon"));
        Assert.False(GameObject.Find("P2KeyboardIcon"));
        Assert.Contains("Keyboard P1", output.ToString());
        Assert.Contains("Controller P2", output.ToString());
    }

    [Fact]
    public void EachScenePlaysItsTheme()
    {
        var output = Output();
        Game.Start();
        for (int arena = 1; arena <= 5; arena++)
        {
            SceneManager.LoadScene(arena);
            // A zero wait runs one frame so the loaded scene can start its music.
            Game.Wait(0);
        }
        // Substring(12) drops the "Music plays " prefix, and Trim removes any carriage return left
        // by the split.
        var themes = output.ToString().Split('\n').Where(line => line.StartsWith("Music plays ")).Select(line => line.Trim().Substring(12));
        // Scenes 4 and 5 both play Arena Theme 2.
        Assert.Equal(new[] { "Menu Theme", "Arena Theme 1", "Arena Theme 2", "Arena Theme 3", "Arena Theme 2", "Arena Theme 2" }, themes);
    }
}

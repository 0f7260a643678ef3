/*
 * Checks the camera, which draws back as the fighters part and moves in as they close, and the
 * health bars drawn as GUI boxes.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ViewTests
{
    [Fact]
    public void TheCameraDrawsBackUntilBothFightersAreInViewAndInAgainWhenTheyClose()
    {
        Round();
        var camera = GameObject.Find("Main Camera").transform;
        var container = GameObject.Find("Camera Movement Container").transform;
        float near = camera.localPosition.y;
        Game.Do("move Player1 -1 0");
        Game.Do("move Player2 1 0");
        Game.Wait(0.8f);
        Game.Do("move Player1 0 0");
        Game.Do("move Player2 0 0");
        // After 0.8 s apart and 4 s to settle, the camera must sit more than 2 units higher.
        Game.Wait(4);
        float far = camera.localPosition.y;
        Assert.True(far > near + 2);
        foreach (int number in new[] { 1, 2 })
            Assert.InRange(Camera.main.WorldToScreenPoint(Fighter(number).transform.position + new Vector3(0, 0, 1)).x / Screen.width, 0.2f, 0.8f);
        Game.Do("move Player2 -1 0");
        Game.Wait(2.6f);
        Game.Do("move Player2 0 0");
        Game.Wait(4);
        Assert.True(camera.localPosition.y < far - 2);
        // Precision 0 compares whole numbers, so the container settles near x -13.
        Assert.Equal(-13, container.position.x, 0);
        Assert.Equal(0, container.position.y);
    }

    [Fact]
    public void EachFighterHandsItsHealthToItsOwnBarWhichFillsByWhatIsLeft()
    {
        Round();
        // Two boxes per fighter, each 60 wide: player 1's at x 10 and player 2's at x 1850.
        Assert.Equal(new[] { new Rect(10, 10, 60, 20), new Rect(10, 10, 60, 20), new Rect(1850, 10, 60, 20), new Rect(1850, 10, 60, 20) }, GUI.boxes);
        Of<PlayerController>(2).HitCharacter(25);
        Game.Wait(0);
        // 25 damage leaves 75 of 100, so after a frame player 2's fill box shrinks to 60 × 0.75 =
        // 45.
        Assert.Equal(new Rect(1850, 10, 45, 20), GUI.boxes[3]);
    }
}

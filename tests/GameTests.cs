/*
 * Rebuilds the scene with Program.Scene at the start of each test, then feeds Program.Play the
 * lines a user would type and checks the status line or fields of the wired scripts. A frame lasts
 * 0.02 s, and the expected positions give 0.16 units a frame on each held axis. The scene and
 * scripts sit in static fields, so the tests rely on xUnit running one class's tests one after
 * another.
 */
using UnityEngine;
using Xunit;

// Plays the scene that example/ lays out, from typed lines, as a user does.
public class GameTests
{
    /// <summary>
    /// Copies a template that is kept out of the scene and adds the copy, whose scripts first run
    /// on the next frame.
    /// </summary>
    static GameObject Spawn(GameObject template, float x, float y) => MonoBehaviour.Instantiate(template, new Vector2(x, y), Quaternion.identity);

    [Fact]
    public void PlayHidesTheMenuStartsTheMusicAndSendsOneEnemy()
    {
        Program.Scene();
        Assert.EndsWith("menu:hidden music:on pitch:1 icon:soundOn enemies:1 kits:0", Program.Play("play"));
        Assert.Equal(new Vector2(20, 3), GameObject.FindGameObjectWithTag("enemy").transform.position);
    }

    [Fact]
    public void MusicSwapsTheIconAndWhetherPlayStartsTheMusic()
    {
        Program.Scene();
        Assert.Contains("icon:soundOff", Program.Play("music"));
        Assert.Contains("music:off", Program.Play("play"));
        Assert.Contains("icon:soundOn", Program.Play("music"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Program.Scene();
        Program.Play("quit");
        Assert.True(Application.quitRequested);
        // The flag is static and Scene leaves it alone, so it is put back for the tests that
        // follow.
        Application.quitRequested = false;
    }

    [Fact]
    public void KeysMoveThePlayerOnlyWhileTheMenuIsHidden()
    {
        Program.Scene();
        Assert.Contains("at (0, 0)", Program.Play("d 10"));
        Program.Play("play");
        // Ten frames of W and D give 1.6 on each axis, 8 units a second, with no slowdown on the
        // diagonal.
        Assert.Contains("at (1.6, 1.6)", Program.Play("wd 10"));
        Assert.True(Program.player.anim.values["walk"]);
        Program.Play("- 1");
        Assert.False(Program.player.anim.values["walk"]);
    }

    [Fact]
    public void ASquareScoresAPoint()
    {
        Program.Scene();
        Program.Play("play");
        // At 0.16 a frame the player overlaps the square at x 2 once x passes 1, which happens at
        // frame 7 (1.12).
        Assert.StartsWith("points:1 ♡♡♡", Program.Play("d 10"));
        Assert.True(Program.player.pointSound.isPlaying);
        Assert.Equal(24, Program.controller.scoreUntilNewEnemy);
    }

    [Fact]
    public void AWallSendsThePlayerToTheCentreAndCostsALife()
    {
        Program.Scene();
        Program.Play("play");
        // 132 frames put the player at y 21.12, past 21, where it overlaps the wall at y 22; 131
        // frames would stop at 20.96.
        Assert.StartsWith("points:0 ♡♡ at (0, 0)", Program.Play("w 132"));
    }

    [Fact]
    public void AKitGivesALifeBackButNeverAboveThree()
    {
        Program.Scene();
        Program.Play("play");
        Program.Play("w 132");
        Spawn(Program.controller.aptechka, 0, 2);
        Assert.Matches("♡♡♡ at \\(0, 1.6\\) .* kits:0", Program.Play("w 10"));
        Assert.True(Program.player.Apteka.isPlaying);
        Spawn(Program.controller.aptechka, 0, 3);
        Program.Play("w 10");
        Assert.Equal(3, Program.player.lives);
    }

    [Fact]
    public void AnEnemyTakesALifeEvery0point6sUntilTheGameIsOver()
    {
        Program.Scene();
        Program.Play("play");
        Program.Play("d 10");
        // "d 10" takes the first square's point and "a 5" walks back 0.8, leaving the player at x
        // 0.8 while the enemy sent by play closes in.
        Assert.StartsWith("points:1 ♡♡♡ at (0.8, 0)", Program.Play("a 5"));
        Assert.StartsWith("points:1 ♡♡♡", Program.Play("- 220"));
        Assert.True(Program.player.hitHurtSn.isPlaying);
        Assert.StartsWith("points:1 ♡♡ at (0.8, 0) menu:hidden music:on pitch:1 ", Program.Play("- 50"));
        Assert.StartsWith("points:1 ♡ at (0.8, 0) menu:hidden music:on pitch:1.25 ", Program.Play("- 10"));
        Assert.Equal("points:0 ♡♡♡ at (0, 0) menu:shown music:off pitch:1 icon:soundOn enemies:0 kits:0", Program.Play("- 30"));
        Assert.Contains("music:on pitch:1 ", Program.Play("play"));
    }

    [Fact]
    public void EnemiesChaseThePlayerOnlyWhileTheMenuIsHidden()
    {
        Program.Scene();
        Transform chaser = Spawn(Program.controller.enemy, 20, 3).transform;
        Program.Play("- 10");
        Assert.Equal(new Vector2(20, 3), chaser.position);
        Program.Play("play");
        Program.Play("- 10");
        // Speed 4 over 0.2 s is 0.8 along the line from (20, 3) to the player at the origin, whose
        // length is √409, since 20² + 3² = 409.
        Vector2 step = new Vector2(20, 3) * (0.8f / System.MathF.Sqrt(409));
        Assert.Equal(20 - step.x, chaser.position.x, 3);
        Assert.Equal(3 - step.y, chaser.position.y, 3);
    }

    [Fact]
    public void EveryTwentyFivePointsBringAnEnemyAtTheCentreAndAKit()
    {
        Program.Scene();
        Program.Play("play");
        // 157 frames end at x 25.12, just past 25, where the last square at x 26 first overlaps;
        // 156 frames would stop at 24.96.
        Assert.Contains("points:25", Program.Play("d 157"));
        Assert.EndsWith("enemies:2 kits:1", Program.Play("d 1"));
        Assert.Equal(new Vector2(0, 0), GameObject.FindGameObjectsWithTag("enemy")[1].transform.position);
        Vector2 kit = GameObject.FindGameObjectWithTag("aptechka").transform.position;
        Assert.InRange(kit.x, -100, 99);
        Assert.InRange(kit.y, -20, 19);
        Assert.Equal(25, Program.controller.scoreUntilNewEnemy);
    }

    [Fact]
    public void AKitAddsALifeToItsOwnCountWhenItTouchesAnother()
    {
        Program.Scene();
        // Both copies sit on one spot, so the single frame sends each of them the enter message
        // with the other as its collision.
        GameObject first = Spawn(Program.controller.aptechka, 5, 10), second = Spawn(Program.controller.aptechka, 5, 10);
        Program.Play("- 1");
        Assert.Equal(4, first.GetComponent<aptechka>().lives);
        Assert.Equal(4, second.GetComponent<aptechka>().lives);
    }
}

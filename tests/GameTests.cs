/*
 * Plays the game through Program.Feed, using the same line-by-line input as the console host, and
 * checks the printed lines and the objects left in the scene. Feed captures the console output of
 * its steps, Play starts a fresh menu and enters the level, and RunToFinish adds a run from the
 * start button to the finish. The scene, Input, Time and PlayerPrefs are static, so each test sets
 * what it relies on.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static string Feed(params string[] lines)
    {
        var output = new StringWriter();
        // A fresh writer for each call keeps the text of earlier steps out of the result.
        Console.SetOut(output);
        foreach (var line in lines)
            Program.Feed(line);
        return output.ToString();
    }

    // From the menu into the level, with one step for the player to stand on the ground.
    static string Play(params string[] lines)
    {
        Program.Start();
        // The click step only queues the level, which is built at the end of that step, so the
        // level's scripts first update in the empty step.
        Feed("click Play", "");
        return Feed(lines);
    }

    static string RunToFinish(params string[] waits)
    {
        // Each extra wait adds one 0.02 s fixed step to the run, which is why one wait turns a
        // 0.04 result into 0.06.
        var output = Play("E") + Feed(waits);
        // Setting the transform directly skips CharacterController.Move, so no collider gets
        // OnCollisionEnter on the way.
        Player.position = new Vector3(2, 0, 0);
        // The pointer at x 615 turns the view toward +x, facing Finish at (5, 0, 0).
        return output + Feed("mouse=615,255", "E");
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Transform Player => GameObject.Find("Player").transform;
    static string Prompt => Get<Text>("Prompt").text;

    [Fact]
    public void PlayLoadsTheLevelAndAZeroHighscoreBecomes999()
    {
        PlayerPrefs.SetFloat("highscore", 0);
        Play();
        Assert.Equal(999, PlayerPrefs.GetFloat("highscore"));
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void ExitEndsTheGame()
    {
        Program.Start();
        Feed("click Exit");
        Assert.True(Program.quit);
    }

    [Fact]
    public void PromptsForTheButtonInView()
    {
        Play();
        Assert.Equal("Press E to start timer", Prompt);
        Feed("mouse=975,255");
        Assert.Equal("", Prompt);
        // No E has been pressed, so facing Finish before the timer runs shows no prompt.
        Player.position = new Vector3(2, 0, 0);
        Feed("mouse=615,255");
        Assert.Equal("", Prompt);
    }

    [Fact]
    public void EAtTheStartStartsTheTimerOver()
    {
        Play("E", "", "E");
        // The second E starts the count over, leaving a single 0.02 s step.
        Assert.Equal(0.02f, Get<PlayerControler>("Player").timer, 4);
        // A frame with no fixed step.
        Play();
        Time.deltaTime = 0.01f;
        Feed("E");
        // Restored because deltaTime is static, and every later step and test uses it.
        Time.deltaTime = 0.02f;
        Assert.True(Get<PlayerControler>("Player").timerStart);
    }

    [Fact]
    public void FinishHoldsTheTimeAgainstTheHighscore()
    {
        PlayerPrefs.SetFloat("highscore", 999);
        var output = RunToFinish();
        Assert.Contains("arrow at (636, 236,", output);
        Assert.Contains("Press E to Finish\nYou have beat the highscore!!\nNew Highscore is: 0.04", output);
        Assert.Equal(0.04f, PlayerPrefs.GetFloat("highscore"), 4);
        Assert.DoesNotContain("arrow", Feed(""));
        // The second run, one wait longer, takes 0.06 and so leaves the 0.04 highscore in place.
        Assert.Contains("Highscore: 0.04\nYou managed: 0.06", RunToFinish(""));
    }

    [Fact]
    public void WalkingFollowsTheViewAndEscapeGoesToTheMenu()
    {
        Play("mouse=615,255 Vertical=1");
        Assert.Equal(0.12f, Player.position.x, 4);
        Assert.Equal(0, Player.position.z, 4);
        Feed("Escape");
        Assert.NotNull(GameObject.Find("Play"));
    }

    [Theory]
    [InlineData("mouse=255,255", ArrowPointer.AlignmentScreenpoint.TopMiddle)]
    [InlineData("mouse=615,255", ArrowPointer.AlignmentScreenpoint.LeftMiddle)]
    [InlineData("mouse=-105,255", ArrowPointer.AlignmentScreenpoint.RightMiddle)]
    [InlineData("mouse=975,255", ArrowPointer.AlignmentScreenpoint.BottomMiddle)]
    [InlineData("mouse=15,255", ArrowPointer.AlignmentScreenpoint.TopRight)]
    public void ArrowStandsOnTheSideOfItsTarget(string look, ArrowPointer.AlignmentScreenpoint side)
    {
        Play(look, "");
        Assert.Equal(side, Get<ArrowPointer>("Player").ScreenpointToAlign);
    }

    [Fact]
    public void PortalsSetThePlayerDownAtTheOther()
    {
        Play();
        Player.position = new Vector3(-1.45f, 0, 0);
        // From x -1.45, stepping left enters Portal A's 0.5 sphere around x -2. The player lands
        // at Portal B's x -2 plus the offset -1.5, which is -3.5, at z 10.
        Feed("Horizontal=-1");
        Assert.Equal((-3.5f, 10f, 0f), (Player.position.x, Player.position.z, Player.eulerAngles.y));
        Get<PlayerTP>("Portal B").negative = true;
        Player.position = new Vector3(-2.6f, 0, 10);
        // Going right from -2.6 enters Portal B, and Portal A's x -2 plus 1.5 gives -0.5; with
        // negative set, the player also comes out turned to 180.
        Feed("Horizontal=1");
        Assert.Equal((-0.5f, 0f, 180f), (Player.position.x, Player.position.z, Player.eulerAngles.y));
    }

    [Fact]
    public void PortalCamerasLookThroughTheirPortal()
    {
        Play();
        GameObject.Find("Portal B").transform.position = new Vector3(-2, 1, 10);
        Get<PortalCamera>("Portal A camera").neg = true;
        // Jump lifts the player off the ground, so a camera height that ignored the player's y
        // would fail both checks.
        Feed("Jump");
        var y = Player.position.y;
        var a = GameObject.Find("Portal A camera").transform;
        Assert.Equal((-4f, y - 1, 10f, 90f), (a.position.x, a.position.y, a.position.z, a.eulerAngles.y));
        Assert.Equal(1 - y, GameObject.Find("Portal B camera").transform.position.y);
    }

    [Fact]
    public void EachPortalMaterialShowsItsCamerasTexture()
    {
        Play();
        var setup = Get<PortalTextureSetpup>("Portal textures");
        for (int i = 0; i < 2; i++)
        {
            Assert.Same(setup.cams[i].targetTexture, setup.mats[i].mainTexture);
            Assert.Equal((Screen.width, Screen.height), (setup.mats[i].mainTexture.width, setup.mats[i].mainTexture.height));
        }
    }
}

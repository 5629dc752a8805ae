/*
 * Plays the game through xUnit facts: each loads a scene, feeds the host's typed commands or
 * single frames, and asserts on label texts, transforms, the live object list and console lines.
 * xUnit builds a new instance for each fact, so every fact begins in a freshly loaded scene 1 with
 * its own output writer. The helpers cover the repeated steps. Many facts set the static coin,
 * goal and level fields directly to reach a chosen state; being static, such values, and
 * PlayerLoop.quit, outlive the instance unless something resets them.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of the game, played through the example host's scenes, frames and input.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Receives console output once the constructor redirects it, so facts can search for "sound:
    /// …" and "scene N" lines that their own commands printed.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Loads the game scene and records what is printed.
    /// </summary>
    public GameTests()
    {
        // Loading comes before the redirect, so anything printed while scene 1 loads is not in
        // output.
        Program.Load(1);
        System.Console.SetOut(output);
    }

    /// <summary>
    /// Looked up on every access, so after a scene load it finds the new scene's manager rather
    /// than the old one.
    /// </summary>
    private static PanelManager Panels
    {
        get { return Program.Find<PanelManager>(); }
    }

    /// <summary>
    /// Runs the host's typed commands.
    /// </summary>
    private static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            // Passing the command as the message makes a failure name the command the host
            // rejected.
            Assert.True(Program.Command(command), command);
        }
    }

    /// <summary>
    /// The text of the shown label of that name.
    /// </summary>
    private static string Label(string name)
    {
        return Program.Find<Text>(name).text;
    }

    /// <summary>
    /// Whether the two points or angles are within the tolerance.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        // Compares by the length of the difference, so for Euler angles 359.99 and 0 count as far
        // apart; expected angles are written in the 0 to 360 form, such as 350 rather than -10.
        Assert.True((expected - actual).magnitude < tolerance, expected + " expected, " + actual + " found");
    }

    [Fact]
    public void NewGameLoadsTheGameScene()
    {
        Program.Load(0);
        Do("click newgame");
        // Trimmed, so the last printed line must be the scene 1 load that "click newgame" caused.
        Assert.EndsWith("scene 1", output.ToString().Trim());
        Assert.NotNull(Panels);
    }

    [Fact]
    public void StartingAGameBeginsLevelOneWithAFreshField()
    {
        // A leftover item and inflated money, goal and level are set first, so the asserts after
        // "click start" prove that starting clears them.
        GameObject leftover = Object.Instantiate(Panels.golds[0], Vector3.zero, Quaternion.identity);
        leftover.transform.SetParent(Panels.itemParent);
        CurrentCoinNumber.currentCoin = 999;
        TargetCoinNumber.targetCoin = 5000;
        LevelNumber.currentLevel = 4;
        Do("drag 5 5", "slider 30", "click start");
        Assert.Equal(("$0", "$650", "1", "60", "0"), (Label("Money"), Label("Goal"), Label("Level"), Label("Time"), Label("Degree")));
        // The pitch is back to 86 even though "drag 5 5" turned the camera before the start.
        Near(new Vector3(86, 0, 0), Program.Find<CameraCtrl>().transform.eulerAngles);
        Assert.Contains("sound: StartGame", output.ToString());
        Assert.DoesNotContain(leftover, PlayerLoop.objects);
        // Counts only children that are still live objects, so a destroyed child that is still
        // attached is not counted.
        Assert.InRange(Panels.itemParent.Cast<Transform>().Count(t => PlayerLoop.objects.Contains(t.gameObject)), 5, 7);
        Assert.True(Panels.goNextLevelPanel.activeInHierarchy);
        Do("wait 2");
        Assert.False(Panels.goNextLevelPanel.activeInHierarchy);
    }

    [Fact]
    public void TheHintChoiceSetsTheStartingMoney()
    {
        Do("click help", "click sanlian", "click start");
        Assert.Equal("$100", Label("Money"));
        Do("click back", "click help", "click xiaci", "click start");
        Assert.Equal("$-100", Label("Money"));
    }

    [Fact]
    public void TheHookPointSwingsBetweenItsLimitsAndHoldsWhileTheHookTravels()
    {
        HookPoint point = Program.Find<HookPoint>();
        // Runs 300 frames one at a time; eulerAngles gives 0 to 360, so values above 180 are
        // shifted down (350 becomes -10) to compare with a negative minRotationAngleZ.
        float[] angles = Enumerable.Range(0, 300).Select(i =>
        {
            PlayerLoop.RunFrame();
            float z = point.transform.eulerAngles.z;
            return z > 180 ? z - 360 : z;
        }).ToArray();
        // Allows the swing to pass a limit by at most one frame's rotateSpeedZ, plus 0.01 for
        // float error.
        Assert.InRange(angles.Max(), point.maxRotationAngleZ, point.maxRotationAngleZ + point.rotateSpeedZ + 0.01f);
        Assert.InRange(angles.Min(), point.minRotationAngleZ - point.rotateSpeedZ - 0.01f, point.minRotationAngleZ);
        // Once the hook is launched, half a second of frames must leave the angle unchanged.
        Do("key space");
        Vector3 held = point.transform.eulerAngles;
        Do("wait 0.5");
        Near(held, point.transform.eulerAngles);
    }

    [Fact]
    public void TheSliderAndTheWheelTurnTheHookPoint()
    {
        Transform point = Program.Find<HookPoint>().transform;
        Do("slider 12.6");
        Assert.Equal("13", Label("Degree"));
        // The Y angle follows the rounded degree: slider 12.6 shows "13" and turns the point to
        // 13, checked to two decimals.
        Assert.Equal(13, point.eulerAngles.y, 2);
        Do("scroll 0.5");
        // Scrolling 0.5 adds 0.5 times mouseWheelStep to the slider's 12.6, checked to three
        // decimals.
        Assert.Equal(12.6f + 0.5f * Program.Find<DegreeSlider>().mouseWheelStep, Program.Find<Slider>().value, 3);
        Do("scroll 100");
        // A scroll of 100 is held at the top of the range, 90.
        Assert.Equal("90", Label("Degree"));
        // While the hook travels, neither the wheel nor the slider changes the degree.
        Do("key space", "scroll -1", "slider 0");
        Assert.Equal("90", Label("Degree"));
    }

    [Fact]
    public void TheHookGoesOutAlongTheRopeAndComesBack()
    {
        CurrentCoinNumber.currentCoin = 0;
        Hook hook = Program.Find<Hook>();
        Do("slider 30", "wait 0.3");
        Vector3 start = hook.transform.position;
        Do("key space");
        Assert.Contains("sound: HookGo", output.ToString());
        Assert.True(hook.minerImageAnim.bools["HookGo"]);
        Assert.False(Program.Find<Slider>().interactable);
        Vector3 connect = hook.ropeConnectPoint.position;
        // The rope's direction is taken before the first frame, from the connect point toward the
        // rope check point.
        Vector3 line = (hook.ropeCheckPoint.position - connect).normalized;
        float farthest = 0;
        // Runs frames while Hook.hookCanGo stays true, capped at 500 so a hook that never returns
        // fails instead of hanging.
        for (int i = 0; i < 500 && Hook.hookCanGo; i++)
        {
            PlayerLoop.RunFrame();
            Vector3 fromConnect = hook.hookCheck.transform.position - connect;
            // The hook check stays on the rope line: its offset from the connect point equals the
            // direction scaled to that offset's length.
            Near(line * fromConnect.magnitude, fromConnect);
            farthest = System.Math.Max(farthest, (hook.ropeCheckPoint.position - connect).magnitude);
        }
        // The farthest reach lies between detectionRange and one more frame's hookFallSpeed step,
        // since the last step can pass the range.
        Assert.InRange(farthest, hook.detectionRange, hook.detectionRange + hook.hookFallSpeed * Time.deltaTime);
        // The hook must be home within one frame's hookFallBackSpeed step.
        Near(start, hook.transform.position, hook.hookFallBackSpeed * Time.deltaTime);
        Assert.False(hook.minerImageAnim.bools["HookGo"]);
        Assert.True(Program.Find<Slider>().interactable);
        Assert.Equal("$0", Label("Money"));
    }

    [Fact]
    public void ACaughtItemRidesBackAndIsPaidOnReturn()
    {
        CurrentCoinNumber.currentCoin = 0;
        Program.Find<HookPoint>().enabled = false;
        Hook hook = Program.Find<Hook>();
        Vector3 connect = hook.ropeConnectPoint.position;
        // The item is placed 8 units out along the rope line, where the launched hook reaches it.
        GameObject gold = Object.Instantiate(Panels.golds[1], connect + (hook.ropeCheckPoint.position - connect).normalized * 8, Quaternion.identity);
        Do("key space", "wait 0.7");
        Assert.Same(hook.hookCheck.transform, gold.transform.parent);
        Assert.False(Hook.isFalling);
        // Carrying golds[1] slows the return to 8.
        Assert.Equal(8, hook.hookFallBackSpeed);
        Vector3 spot = hook.hookCheck.transform.position;
        // A stone and a pig are placed on the returning hook, so the pays show which kinds are
        // caught on the way home.
        GameObject stone = Object.Instantiate(Panels.stones[0], spot, Quaternion.identity);
        Pig pig = Object.Instantiate(Panels.pigPrefabs[0], spot, Quaternion.identity).GetComponent<Pig>();
        Do("wait 3");
        Assert.Equal("$500", Label("Money"));
        Assert.DoesNotContain(gold, PlayerLoop.objects);
        Assert.Contains(stone, PlayerLoop.objects);
        // The pig was not caught; it walked right for 3 seconds at its speed.
        Near(spot + Vector3.right * pig.speed * 3, pig.transform.position);
        // After the pay, the return speed is back to 15.
        Assert.Equal(15, hook.hookFallBackSpeed);
    }

    [Fact]
    public void HeavyCatchesReelBackSlower()
    {
        PanelManager panels = Panels;
        (GameObject, float)[] catches =
        {
            (panels.golds[0], 15), (panels.golds[1], 8), (panels.diamonds[0], 15),
            (panels.diamonds[1], 8), (panels.stones[0], 8), (panels.pigPrefabs[0], 15)
        };
        foreach ((GameObject prefab, float speed) in catches)
        {
            // Each case reloads scene 1 so a fresh hook starts at 15; one frame with the item on
            // the hook check is enough.
            Program.Load(1);
            Hook hook = Program.Find<Hook>();
            Object.Instantiate(prefab, hook.hookCheck.transform.position, Quaternion.identity);
            PlayerLoop.RunFrame();
            Assert.Equal(speed, hook.hookFallBackSpeed);
        }
    }

    [Fact]
    public void APigWalksAlongItsRightUntilTheHookCatchesIt()
    {
        // Turned 90 degrees about Y, the pig's right axis (1, 0, 0) points along (0, 0, -1), so
        // one second moves it speed units toward -z.
        Pig pig = Object.Instantiate(Panels.pigPrefabs[0], new Vector3(-4, 0, 0), Quaternion.Euler(0, 90, 0)).GetComponent<Pig>();
        Do("wait 1");
        Near(new Vector3(-4, 0, -pig.speed), pig.transform.position);
        pig.transform.position = Program.Find<HookCheck>().transform.position;
        Do("wait 1");
        // Once placed on the hook check, the pig is attached to it and walks no further: its local
        // position stays zero.
        Near(Vector3.zero, pig.transform.localPosition);
    }

    [Fact]
    public void TheCountdownShowsWholeSecondsAndEndsTheLevelOnce()
    {
        Program.Find<TimeNumber>().allTime = 3;
        Do("click start");
        Assert.Equal("3", Label("Time"));
        // Money equal to the 650 goal counts as reaching it.
        CurrentCoinNumber.currentCoin = 650;
        Do("wait 3");
        // Three seconds later level 2 has begun and the timer shows 3 again.
        Assert.Equal(("2", "3"), (Label("Level"), Label("Time")));
        Do("wait 1");
        Assert.Equal("2", Label("Time"));
        Do("wait 2");
        // The miss sound is printed exactly once although frames keep running after the timer
        // ends.
        Assert.Single(Regex.Matches(output.ToString(), "sound: NotReachGoal"));
    }

    [Fact]
    public void MeetingTheGoalStartsTheNextLevel()
    {
        Do("click start", "click help", "click sanlian", "click closehelp", "wait 2");
        Transform[] firstItems = Panels.itemParent.Cast<Transform>().ToArray();
        CurrentCoinNumber.currentCoin = 650;
        Do("wait 5", "click quitlevel");
        // Level 2's goal is $1195, and NextGoal shows the same amount.
        Assert.Equal(("$650", "$1195", "2", "$1195", "60"), (Label("Money"), Label("Goal"), Label("Level"), Label("NextGoal"), Label("Time")));
        Assert.DoesNotContain(firstItems[0].gameObject, PlayerLoop.objects);
        Assert.InRange(Panels.itemParent.Cast<Transform>().Count(t => PlayerLoop.objects.Contains(t.gameObject)), 5, 7);
        Panels.controlInfoPanel.SetActive(true);
        // Reaching a new level brings the sanlian choice back.
        Assert.NotNull(Program.Find<Button>("sanlian"));
        LevelNumber.currentLevel = 9;
        TargetCoinNumber.targetCoin = CurrentCoinNumber.currentCoin = 5000;
        Do("click quitlevel");
        // From level 9 with a goal of 5000 met, level 10 asks $7705.
        Assert.Equal(("10", "$7705"), (Label("Level"), Label("Goal")));
    }

    [Fact]
    public void MissingTheGoalStartsOver()
    {
        Do("click start", "click help", "click xiaci", "click closehelp");
        LevelNumber.currentLevel = 3;
        TargetCoinNumber.targetCoin = 2000;
        CurrentCoinNumber.currentCoin = 1999;
        // 1999 falls one short of the 2000 goal, so the game goes back to $0, $650 and level 1.
        Do("click quitlevel");
        Assert.Equal(("$0", "$650", "1"), (Label("Money"), Label("Goal"), Label("Level")));
        Assert.True(Panels.notReachGoalPanel.activeInHierarchy);
        Do("wait 2");
        Assert.True(Panels.startGamePanel.activeInHierarchy);
        Assert.False(Panels.notReachGoalPanel.activeInHierarchy);
        Do("click help");
        Assert.NotNull(Program.Find<Button>("xiaci"));
        Do("click sanlian", "wait 60");
        Assert.True(CurrentCoinNumber.isGetSanlian);
        Assert.False(Panels.notReachGoalPanel.activeInHierarchy);
    }

    [Fact]
    public void TheLabelsShowTheMoneyGoalLevelAndNextGoal()
    {
        CurrentCoinNumber.currentCoin = 123;
        TargetCoinNumber.targetCoin = 456;
        LevelNumber.currentLevel = 7;
        NextLevelGoalText.nextLevelGoal = 789;
        // The next level panel is shown so its NextGoal label can be found.
        Panels.goNextLevelPanel.SetActive(true);
        Do("wait 0");
        Assert.Equal(("$123", "$456", "7", "$789"), (Label("Money"), Label("Goal"), Label("Level"), Label("NextGoal")));
    }

    [Fact]
    public void TheHintPanelChoiceIsMadeOnceUntilRestored()
    {
        Do("click help", "click sanlian");
        Assert.True(CurrentCoinNumber.isGetSanlian);
        Assert.Equal("恭喜恭喜！", Label("Result"));
        Assert.Same(Panels.sanlian2, Program.Find<Image>().sprite);
        // Once one choice is made, the other button is gone.
        Assert.Null(Program.Find<Button>("xiaci"));
        // Back clears both flags, the result text and the sprite, so a choice can be made again.
        Do("click back");
        Assert.False(CurrentCoinNumber.isGetSanlian);
        Assert.Equal("", Label("Result"));
        Assert.Same(Panels.sanlian1, Program.Find<Image>().sprite);
        Do("click xiaci");
        Assert.True(CurrentCoinNumber.isGetXiaci);
        Assert.Equal("嘿嘿……！", Label("Result"));
        Assert.Null(Program.Find<Button>("sanlian"));
        Assert.Contains("sound: SanlianTouBi", output.ToString());
        Assert.Contains("sound: WrongTips", output.ToString());
        Do("click closehelp");
        // Closing removes the help panel from the scene, not only hides it.
        Assert.Null(Program.Find<ControlInfoPanel>());
    }

    [Fact]
    public void BackShowsTheStartPanelAndQuitEndsTheRun()
    {
        Do("click start", "click back");
        Assert.True(Panels.startGamePanel.activeInHierarchy);
        Do("click quit");
        Assert.True(PlayerLoop.quit);
        // Reset so later facts in the same run do not begin with quit already set.
        PlayerLoop.quit = false;
    }

    [Fact]
    public void ARightDragTurnsTheCameraAndResetRestoresIt()
    {
        Transform camera = Program.Find<CameraCtrl>().transform;
        Do("drag 0 -6");
        // Dragging down by 6 lowers the pitch by 6 times speedV.
        Near(new Vector3(86 - 6 * Program.Find<CameraCtrl>().speedV, 0, 0), camera.eulerAngles);
        Do("drag 5 0");
        // Dragging right lowers the yaw below zero, so it shows as 360 minus 5 times speedH.
        Near(new Vector3(80, 360 - 5 * Program.Find<CameraCtrl>().speedH, 0), camera.eulerAngles);
        Input.axes["Mouse X"] = 5;
        PlayerLoop.RunFrame();
        // Setting the axis alone for one frame turns the yaw another 5, from 355 to 350 at the
        // speeds these values expect.
        Near(new Vector3(80, 350, 0), camera.eulerAngles);
        Do("click resetcam");
        Near(new Vector3(86, 0, 0), camera.eulerAngles);
        // With a vertical speed of 1, 86 plus 10 would be 96 but is held at 90, and the -1 drag
        // gives 89.
        Do("drag 0 10", "drag 0 -1");
        Near(new Vector3(89, 0, 0), camera.eulerAngles);
    }

    [Fact]
    public void ANamedSoundPlaysItsClipAndAnUnknownOneNothing()
    {
        SoundManager.PlaySound("GetStone");
        SoundManager.PlaySound("NoSuchSound");
        // Trimmed, the whole output is the one line, so the unknown name printed nothing.
        Assert.Equal("sound: GetStone", output.ToString().Trim());
    }

    [Fact]
    public void TheNextLevelScreenLoadsSceneThreeAfterItsTime()
    {
        Program.Load(2);
        // The panel is still shown at 1.9 seconds, and scene 3 is loaded by 2.1.
        Do("wait 1.9");
        Assert.NotNull(Program.Find<NextLevelPanel>());
        Do("wait 0.2");
        Assert.Contains("scene 3", output.ToString());
        Assert.NotNull(Panels);
    }

    [Fact]
    public void ResetPutsTheHookBackAtItsStart()
    {
        Hook hook = Program.Find<Hook>();
        Vector3 start = hook.transform.position;
        hook.transform.position = start + new Vector3(3, -3, 0);
        Do("click resethook");
        // A looser 0.05 tolerance than Near's default is allowed for the hook's return.
        Near(start, hook.transform.position, 0.05f);
    }
}

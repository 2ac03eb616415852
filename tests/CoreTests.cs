using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CoreTests
{
    [Fact]
    public void TimerCountsDownAndTimerEventsFireOnceEachWayAcrossTheirThreshold()
    {
        Play.Game();
        Assert.Equal("1:00.000", GameScene.TimerText.text);
        Play.For(1.5f);
        Assert.Equal("0:58.500", GameScene.TimerText.text);

        // Traced: the timer starts at 60 and reads 58.5 after 1.5 s; taking 50 leaves 8.5, half a
        // second leaves 8, adding 5 gives 13 and another half second 12.5, so the remainder
        // crosses 10 downward once and upward once.
        Timer.SubtractTime(50);
        Play.For(.5f);
        Timer.AddTime(5);
        Play.For(.5f);
        Assert.Equal(1, Play.Count("10 seconds left!"));
        Assert.Equal(2, Play.Count("More than 10 seconds left."));
        Assert.Equal(12.5f, Timer.SecondsRemaining, 1);
    }

    [Fact]
    public void TimeRunningOutEndsChangesAndReloadsTheScene()
    {
        Play.Game();
        TMP_Text oldTimer = GameScene.TimerText;
        Timer.SubtractTime(70);
        Timer.AddTime(30);
        Timer.Pause();
        // Taking 70 from 60 and then adding 30 must still leave 0, so an ended timer does not
        // revive, and pausing it then logs nothing.
        Assert.Equal(0, Timer.SecondsRemaining);
        Assert.DoesNotContain("Paused.", Play.Log);

        Timer.Resume();
        // Two frames of 1/60 s are needed because the SceneManager stub runs a requested load only
        // at the start of the next frame; after that the old timer text compares equal to null.
        Play.For(2 / 60f);
        Assert.True(oldTimer == null);
        Assert.Equal("1:00.000", GameScene.TimerText.text);
        Assert.EndsWith("Detected scene change.", Play.Log.Split('\n')[^2]);
    }

    [Fact]
    public void PauseButtonPlaysItsSoundsAndTogglesPause()
    {
        Play.Game();
        EventSystem.Click(GameScene.PauseButton);
        Assert.Equal(new[] { "ButtonHover", "ButtonDown", "ButtonUp" }, Play.Sounds);
        Assert.Contains("Paused.", Play.Log);
        Play.For(1 / 60f);
        string shown = GameScene.TimerText.text;
        Play.For(1);
        Assert.Equal(shown, GameScene.TimerText.text);

        // With ButtonsSounds switched off, the second click adds no sound, so the count stays at
        // 3, yet it still resumes the timer.
        GameScene.PauseButton.GetComponent<ButtonsSounds>().active = false;
        EventSystem.Click(GameScene.PauseButton);
        Assert.Equal(3, Play.Sounds.Length);
        Assert.Contains("Resumed.", Play.Log);
        Play.For(1);
        Assert.NotEqual(shown, GameScene.TimerText.text);
    }

    [Fact]
    public void MusicStartsAFrameInAtTheTimersPlaceAndFollowsTimeChanges()
    {
        Play.Game();
        Assert.False(GameScene.Music.isPlaying);
        Play.For(1 / 60f);
        Assert.Equal(new[] { "Music" }, GameScene.Music.played.Select(c => c.name));
        // Music time is 96 plus the seconds the timer has used: one frame in, that is about 96 +
        // 0.017, and taking 20 s off the timer at once moves it to about 116.017.
        Assert.Equal(96 + 60 - Timer.SecondsRemaining, GameScene.Music.time, 1);

        Timer.SubtractTime(20);
        Assert.Equal(96 + 60 - Timer.SecondsRemaining, GameScene.Music.time, 2);
    }

    [Fact]
    public void SoundManagerStaysAcrossLoadsAndCapsNormalSoundsAtTwentyFiveAFrame()
    {
        Play.Game();
        SFXManager manager = SFXManager.Instance;
        new SceneUtility().LoadScene(0);
        Play.For(.1f);
        Assert.Same(manager, SFXManager.Instance);

        // Thirty normal plays in one frame hit the cap of 25, so CanPlay turns false; the
        // important sound goes past the cap, making 25 + 1 = 26, and the next frame lifts the cap.
        for (int i = 0; i < 30; i++) manager.ButtonUp.PlaySFX();
        Assert.False(manager.CanPlay());
        manager.PlayImportant(manager.ButtonDown);
        Assert.Equal(26, Play.Sounds.Length);
        Play.For(1 / 60f);
        Assert.True(manager.CanPlay());
    }

    [Fact]
    public void HumanRandomNeverRepeatsUnlessAllowed()
    {
        HumanRandom<int> random = new HumanRandom<int>().Set("items", new[] { 1, 2, 3 });
        int[] draws = Enumerable.Range(0, 200).Select(_ => random.GetRandomItem()).ToArray();
        Assert.Equal(new[] { 1, 2, 3 }, draws.Distinct().OrderBy(d => d));
        Assert.DoesNotContain(draws.Zip(draws.Skip(1)), pair => pair.First == pair.Second);

        random.Set("allowRepeats", true);
        draws = Enumerable.Range(0, 200).Select(_ => random.GetRandomItem()).ToArray();
        Assert.Contains(draws.Zip(draws.Skip(1)), pair => pair.First == pair.Second);
    }

    [Fact]
    public void ConsoleMarksTypesCollapsesSyncMessagesAndKeepsTheLast5000Characters()
    {
        Play.Game();
        ConsoleOutput console = GameScene.ConsoleText.GetComponent<ConsoleOutput>();
        console.LogWarning("careful");
        console.LogError("broken");
        Assert.Matches(@"<color=""yellow"">W</color> \[\d\d:\d\d:\d\d\] careful\n<color=""red"">E</color> \[\d\d:\d\d:\d\d\] broken$", Play.Log);

        for (int i = 0; i < 3; i++) console.Log("[Netcode] Syncing Time To Clients");
        console.Log("after");
        Assert.Matches(@"Syncing Time To Clients\.\.\n.*after$", Play.Log);

        for (int i = 0; i < 100; i++) console.Log(new string('x', 90));
        Assert.StartsWith("--Truncated--\n", Play.Log);
        // 100 lines of 90 characters pass 5000, so only the last 5000 characters stay, behind the
        // 14-character --Truncated-- line: 14 + 5000 = 5014.
        Assert.Equal(5014, Play.Log.Length);
    }

    [Fact]
    public void UtilityAssetsLogDestroyAndLoadScenes()
    {
        Play.Game();
        new DebugUtility().Log(GameScene.Duck);
        Assert.EndsWith("Duck", Play.Log);

        DestructionUtility destruction = new();
        destruction.Destroy(GameScene.PauseButton.GetComponent<ButtonsSounds>());
        destruction.Destroy(GameScene.Music.gameObject);
        Play.For(1 / 60f);
        Assert.True(GameScene.Music == null);
        Assert.True(GameScene.PauseButton.GetComponent<ButtonsSounds>() == null);

        Transform firstDuck = GameScene.Duck;
        new SceneUtility().LoadSceneAdditive("Game");
        Play.For(1 / 60f);
        Assert.False(firstDuck == null);
        Assert.NotSame(firstDuck, GameScene.Duck);
    }

    [Fact]
    public void HelpersRouteEventsAndComputeAsDocumented()
    {
        Play.Game();
        TMP_Text sink = GameScene.TimerText;
        GameObject helpers = new();
        // Listeners are found by method name, so set_text is the setter of the text property;
        // Trigger(false) must reach only onFalse, and a chance of 0 must take the fail branch.
        helpers.AddComponent<BooleanEvents>().On("onTrue", sink, "set_text", "yes").On("onFalse", sink, "set_text", "no").Trigger(false);
        Assert.Equal("no", sink.text);
        helpers.AddComponent<ChanceEvent>().Set("chanceOfSuccess", 0f).On("onFail", sink, "set_text", "failed").TemptChance();
        Assert.Equal("failed", sink.text);

        RectTransform rect = helpers.AddComponent<RectTransform>();
        rect.sizeDelta = new(4, 1);
        RectTransformSetter setter = helpers.AddComponent<RectTransformSetter>().Set("target", rect);
        setter.AddYPos(2);
        setter.AddYPos(3);
        setter.SetHeight(7);
        // The AddYPos calls add up, 2 + 3 = 5, and SetHeight changes only the y of sizeDelta, so
        // the width stays 4.
        Assert.Equal(5, rect.localPosition.y);
        Assert.Equal(new Vector2(4, 7), rect.sizeDelta);

        // Both results are non-negative, where C#'s % would give -1 in each case.
        Assert.Equal(4, (-1).Mod(5));
        Assert.Equal(4f, (-6f).Mod(5));
        Assert.Equal(6.32f, FramerateIndependantExponentialInterpolation.CalculateLambda(.9f), 2);
        float half = FramerateIndependantExponentialInterpolation.Lerp(0, 1, 12, 1 / 120f);
        // Two steps of 1/120 s must land where one step of 1/60 s lands.
        Assert.Equal(FramerateIndependantExponentialInterpolation.Lerp(half, 1, 12, 1 / 120f), FramerateIndependantExponentialInterpolation.Lerp(0, 1, 12, 1 / 60f), 5);
        Vector3 arc = FramerateIndependantExponentialInterpolation.Slerp(new Vector3(1, 0, 0), new Vector3(0, 1, 0), 12, 1 / 60f);
        // A vector slerp between unit vectors keeps length 1.
        Assert.Equal(1, arc.magnitude, 4);
        Quaternion turned = FramerateIndependantExponentialInterpolation.Slerp(Quaternion.identity, Quaternion.AngleAxis(90, Vector3.forward), 1000, 1);
        Assert.True(turned * new Vector3(1, 0, 0) == new Vector3(0, 1, 0));
    }
}

/*
 * Drives the game scripts through the scenes that Scenes.Build makes, by setting Input and calling
 * Engine.Frame directly, then checks positions, visibility and AppController's counters. The
 * constructor clears the engine and the statics first, because every test shares them. Touch
 * converts world points to screen pixels so that they come back unchanged through the stub camera
 * at the origin. Each Touch and each counted frame lasts 0.1 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state and AppController's statics are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job through the scenes that the start builds, with touches, keys and frames.</summary>
public class JobTests
{
    public JobTests()
    {
        // Without this, objects, routines and a pending or quit state from an earlier test would
        // still run or be hit in this one.
        Engine.Reset();
        AppController.isMusic = true;
        AppController.ItemsDone = AppController.Score = AppController.mins = 0;
    }

    /// <summary>
    /// First throws when no live object has the name, so a Find on an object dropped by a load
    /// fails the test.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            // Frame empties keysDown at its end, so the keys are set again before every frame.
            Input.keysDown = keys;
            Engine.Frame(0.1f);
        }
    }

    /// <summary>One frame with one touch at world point (x, y).</summary>
    static void Touch(TouchPhase phase, float x, float y)
    {
        // Inverse of the stub camera's mapping, e.g. x = -7.5 gives pixel 25, which
        // ScreenToWorldPoint turns back into -7.5.
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x * 50 + 400, y * 50 + 240) } };
        Engine.Frame(0.1f);
    }

    static void Drag(float fromX, float fromY, float toX, float toY)
    {
        Touch(TouchPhase.Began, fromX, fromY);
        Touch(TouchPhase.Moved, toX, toY);
        Touch(TouchPhase.Ended, toX, toY);
    }

    [Fact]
    public void Splash_LoadsLevel1After7Seconds()
    {
        Scenes.Build(0);
        // Seventy frames are 7 s; the level is still 0 after them and 1 after one frame more,
        // since a LoadLevel takes effect at the end of its frame.
        Frames(70);
        Assert.Equal(0, Application.loadedLevel);
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Theory]
    [InlineData(8, true)]
    [InlineData(10, false)]
    public void Exit_KeptAcrossLoads_QuitsOnTwoEscapesWithinOneSecond(int framesBetween, bool quits)
    {
        Scenes.Build(0);
        // After the load only ExitButton survives, as the only kept object, and no level-1 scene
        // is built here.
        Frames(71);
        Assert.Equal(new[] { "ExitButton" }, Engine.objects.Select(o => o.name));
        Frames(1, KeyCode.Escape);
        // The escapes are framesBetween + 1 frames apart: 0.9 s for 8, which must quit, and 1.1 s
        // for 10, which must not.
        Frames(framesBetween);
        Frames(1, KeyCode.Escape);
        Assert.Equal(quits, Application.hasQuit);
    }

    [Fact]
    public void ScrollerDrag_MovesOnlyTheGrabbedItemWithItsOffsetUntilRelease()
    {
        Scenes.Build(1);
        // Grabs Scroller0 at 0.2, 0.1 from its centre (-1.1, -4) and releases at (3, 2); a later
        // touch at (6, -1) hits no live collider.
        Drag(-1.1f + 0.2f, -4 + 0.1f, 3, 2);
        Touch(TouchPhase.Began, 6, -1);
        Touch(TouchPhase.Moved, 6, 0);
        var held = Find("Scroller0").transform.position;
        // 2.8 and 1.9 are the release point less the grab offset, so the touch on empty space must
        // not have moved it.
        Assert.Equal(2.8f, held.x, 3);
        Assert.Equal(1.9f, held.y, 3);
        Assert.Equal(0, Find("Scroller1").transform.position.x);
        Assert.Equal(1.1f, Find("Scroller2").transform.position.x);
    }

    [Fact]
    public void DragToPlace_ShowsOutline_ScoresOnMatch_AndKeepsOutlineShown()
    {
        Scenes.Build(1);
        var outline = Find("Outline0");
        Touch(TouchPhase.Began, -7.5f, 4);
        Assert.True(outline.activeSelf);
        // Outline0 sits at (0.9, 4), so this release is over the item's own outline.
        Touch(TouchPhase.Moved, 0.9f, 4);
        Touch(TouchPhase.Ended, 0.9f, 4);
        Assert.Equal(1, AppController.ItemsDone);
        Assert.Equal(10, AppController.Score);
        Assert.False(Find("Item0").activeSelf);
        Assert.True(outline.activeSelf);
        Assert.Equal(255, outline.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void DragToPlace_IsHeldAtYMinus2_AndReleaseWithoutMatchHidesOutline()
    {
        Scenes.Build(1);
        Drag(-7.5f, 4, -5, -3);
        // Dragged to y = -3, the item is expected to stop at y = -2.
        Assert.Equal(-2, Find("Item0").transform.position.y);
        Assert.False(Find("Outline0").activeSelf);
        Assert.Equal(0, AppController.ItemsDone);
    }

    [Fact]
    public void LevelEnd_WhenTheLastItemIsPlaced()
    {
        Scenes.Build(1);
        AppController.ItemsDone = 27;
        AppController.mins = 1;
        Drag(-7.5f, 4, 0.9f, 4);
        Assert.True(Find("Congrates").activeSelf);
        Assert.False(Find("Timer").activeSelf);
        // 510 is 10 for the placed item plus the 500 bonus that the theory below gives for 1
        // minute.
        Assert.Equal(510, AppController.Score);
    }

    [Theory]
    [InlineData(1, 28, 1, 500)]
    [InlineData(2, 23, 2, 300)]
    [InlineData(3, 27, 0, 0)]
    [InlineData(4, 29, 1, 500)]
    [InlineData(5, 26, 2, 300)]
    public void LevelEnd_AtEachLevelsTotal_AddsTheBonusOnce(int level, int total, int mins, int bonus)
    {
        Scenes.Build(level);
        AppController.mins = mins;
        AppController.ItemsDone = total - 1;
        Frames(1);
        Assert.False(Find("Congrates").activeSelf);
        Assert.True(Find("Timer").activeSelf);
        AppController.ItemsDone = total;
        // Two frames are allowed for the game to react to the count reaching the total.
        Frames(2);
        Assert.True(Find("Congrates").activeSelf);
        Assert.False(Find("Timer").activeSelf);
        Assert.All(new[] { 0, 1, 2 }, i => Assert.False(Find("Scroller" + i).activeSelf));
        Assert.Equal(bonus, AppController.Score);
        var score = Find("Score");
        Assert.Equal(level != 5, score.activeSelf);
        if (level == 5)
            return;
        Assert.Equal(50, score.GetComponent<GUIText>().fontSize);
        // The Score is expected at (0.45, 0.23), where Scenes.Build puts the Timer.
        Assert.Equal(0.45f, score.transform.position.x);
        Assert.Equal(0.23f, score.transform.position.y);
    }

    [Fact]
    public void Congratulations_TouchZeroesCountersAndLoadsNextLevel()
    {
        Scenes.Build(1);
        AppController.ItemsDone = 28;
        Frames(1);
        AppController.mins = 3;
        // The Congrates object is centred at (0, -2.3); its button has lvlNumber 1 % 5 + 1 = 2.
        Touch(TouchPhase.Began, 0, -2.3f);
        Assert.Equal(0, AppController.ItemsDone);
        Assert.Equal(0, AppController.mins);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ClickSound_OnEachGrabAndButtonTouch_OnlyWithMusicOn(bool music)
    {
        AppController.isMusic = music;
        Scenes.Build(1);
        Touch(TouchPhase.Began, -7.5f, 4);
        // Released where it was grabbed, away from its outline, so only the grab makes a click.
        Touch(TouchPhase.Ended, -7.5f, 4);
        Assert.Equal(music ? 1 : 0, Scenes.audio.playCount);
        Touch(TouchPhase.Began, -1.1f, -4);
        Touch(TouchPhase.Ended, -1.1f, -4);
        Assert.Equal(music ? 2 : 0, Scenes.audio.playCount);
        AppController.ItemsDone = 28;
        Frames(1);
        Touch(TouchPhase.Began, 0, -2.3f);
        Assert.Equal(music, Scenes.audio.playCount > 2);
    }
}

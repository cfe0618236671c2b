/*
 * Drives the game scene by scene through scripted input, then checks scene names, object counts,
 * saved preferences and on-screen text after each step. Each test starts from Play.Start or a Play
 * helper, with preferences seeded by the saved callback. It then feeds Play.Run command strings
 * such as tap, wait, drag, stick and key, and reads the results through Play.Get, Play.Text,
 * Play.output and Host. Count and NewGame are shared helpers. NewGame expects the menu scene to be
 * loaded already, since it begins by tapping btnStart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each part of the game, through the example's scenes as a player would reach it.
public class PlayTests
{
    /// <summary>
    /// Counts active objects with exactly this name (FindObjectsOfType skips inactive ones), so the
    /// counts below rely on every spawned wall, zombie, coin and kome carrying that plain name.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    /// <summary>
    /// Starts a game at the given difficulty button and waits one second for the loading scene to
    /// hand over to the game. Zombies are then disabled so they stay put while a test walks around
    /// the maze.
    /// </summary>
    static void NewGame(string level)
    {
        Play.Run("tap btnStart", "tap " + level, "wait 1");
        foreach (ZombieController zombie in Object.FindObjectsOfType<ZombieController>()) zombie.enabled = false;
    }

    [Fact]
    public void MenuShowsTheTotalKeepsTheSpeakerAndOpensPanelsAndScreens()
    {
        // The saved callback seeds 1200 points, which the menu must show with a thousands
        // separator as "1,200".
        Play.Start("menu", saved: () => PlayerPrefs.SetInt("playerpoint", 1200));
        Assert.Equal("1,200", Play.Text("score"));
        Assert.Equal("speakerOn", Play.Get<OTSprite>("btnSpeaker").image.name);
        Play.Run("tap btnSpeaker");
        // Reloading the menu checks that the speaker choice outlives a scene load rather than only
        // swapping the sprite.
        Host.Load("menu");
        Host.Frame();
        Assert.Equal("speakerOff", Play.Get<OTSprite>("btnSpeaker").image.name);

        // Opening the difficulty panel takes btnStart off the screen, and back closes the panel
        // again, removing btnEasy with it.
        Play.Run("tap btnStart");
        Assert.Null(GameObject.Find("btnStart"));
        Play.Run("tap back");
        Assert.Null(GameObject.Find("btnEasy"));

        // Each pair is a menu button and the scene it must open after one second; the menu is
        // restarted on every pass so each tap begins from a fresh menu.
        foreach (string[] screen in new[] { new[] { "btnHowToPlay", "howtoplay" }, new[] { "complete", "complete" }, new[] { "btnOption", "option" } })
        {
            Play.Start("menu");
            Play.Run("tap " + screen[0]);
            Play.Run("wait 1");
            Assert.Equal(screen[1], Host.sceneName);
        }
    }

    [Fact]
    public void ADifficultySetsTheLevelAndLoadingBuildsTheMaze()
    {
        Play.Start("menu");
        Play.Run("tap btnStart", "tap btnHard");
        // The tap alone does not change the scene; only after the wait does the log show the
        // loading scene followed by the game scene.
        Assert.Equal("menu", Host.sceneName);
        Play.Run("wait 1");
        Assert.Contains("scene: loading\nscene: game", Play.output.ToString());
        Maze maze = Play.Get<Maze>("mazeKeeper");
        // The maze keeper carries the chosen level into the game scene, with one zombie point for
        // each hard-level zombie.
        Assert.Equal(Maze.LEVEL_HARD, maze.level);
        Assert.Equal(Maze.ZOMBIECOUNT_HARD, maze.zombiePointAry.Count);
    }

    [Fact]
    public void TheGamePlacesTheMazeTheJoystickKomeAndHud()
    {
        // A saved joystick position of (200, 300) must put the touch zone's corner 50 lower on
        // each axis, at (150, 250).
        Play.Start("menu", saved: () => PlayerPrefsX.SetVector2("JoystickPosition", new Vector2(200, 300)));
        NewGame("btnNormal");
        Maze maze = Play.Get<Maze>("mazeKeeper");
        // Every maze cell holding 1 becomes exactly one wall, so the wall count equals the number
        // of 1 cells.
        Assert.Equal(maze.mazeData.Cast<int>().Count(cell => cell == 1), Count("wall"));
        // Cells are 5 units apart starting from -100, so goal cell (x, y) sits at (-100 + 5x, 4.8,
        // -100 + 5y); for example, cell (1, 2) gives (-95, 4.8, -90).
        Assert.Equal(new Vector3(-100 + 5 * maze.goalPoint.x, 4.8f, -100 + 5 * maze.goalPoint.y), GameObject.Find("goal").transform.position);
        Assert.Equal(maze.zombiePointAry.Count, Count("zombie"));
        // Small, big and rare points all spawn objects named coin.
        Assert.Equal(maze.smallCoinPointAry.Count + maze.bigCoinPointAry.Count + maze.rarePointAry.Count, Count("coin"));
        Assert.Equal(new Vector2(150, 250), Play.Get<Joystick>("Single Joystick").touchZone.min);
        // There is no kome at the start; exactly one must appear by 2.1 seconds.
        Assert.Equal(0, Count("kome"));
        Play.Run("wait 2.1");
        Assert.Equal(1, Count("kome"));
        Assert.Equal("0", Play.Text("score"));
        Assert.Equal("0", Play.Text("rareScore"));
    }

    [Fact]
    public void ThePlayerPicksCoinsAndRareItemsAndReachesTheGoal()
    {
        // The positions walked to below assume the layout that Play.StubGame sets up.
        Play.StubGame();
        Play.WalkTo(-85, -85);
        // After walking to (-85, -85), the score must equal SCORE_BIGCOIN plus SCORE_SMALLCOIN.
        Assert.Equal(World.SCORE_BIGCOIN + World.SCORE_SMALLCOIN, Play.World.score);
        // The pickup shows a "+10" popup that must rise during the next 0.1 seconds.
        Transform popup = GameObject.Find("plusCoinPointText").transform;
        Assert.Equal("+10", popup.GetComponent<TextMesh>().text);
        float y = popup.position.y;
        Play.Run("wait 0.1");
        Assert.True(popup.position.y > y);
        Play.WalkTo(-85, -80);
        // The coin at (-85, -80) brings the total to 210.
        Assert.Equal(210, Play.World.score);
        Play.WalkTo(-75, -75);
        // The rare item at (-75, -75) raises rareNum but leaves the score unchanged.
        Assert.Equal(1, Play.World.rareNum);
        Assert.Equal(210, Play.World.score);
        Play.WalkTo(-95, -90);
        // Reaching (-95, -90) clears the stage, shows ClearLayout and removes the player.
        Assert.Equal(World.STATE_CLEAR, Play.World.state);
        Assert.NotNull(GameObject.Find("ClearLayout"));
        Assert.Null(GameObject.Find("player"));
    }

    [Fact]
    public void ZombiesWanderAndTurnOnAHit()
    {
        // The true flag loads the game scene with a single zombie, which must have left its start
        // point after a second.
        Play.Start("game", true);
        Play.Run("wait 0.1");
        ZombieController zombie = Play.Get<ZombieController>("zombie");
        Vector3 start = zombie.transform.position;
        Play.Run("wait 1");
        Assert.NotEqual(start, zombie.transform.position);

        // Facing the big coin at (-85, -80), just short of it.
        zombie.transform.position = new Vector3(-85, 0, -82.05f);
        // Facing +z with speed v = 1 and its timer at zero, the zombie must turn within 0.02
        // seconds. A forward vector whose x is ±1 to three places means it now faces along the x
        // axis, a quarter turn.
        zombie.transform.localRotation = Quaternion.identity;
        zombie.v = 1;
        zombie.time = 0;
        Play.Run("wait 0.02");
        Assert.Equal(1, Mathf.Abs(zombie.transform.TransformDirection(Vector3.forward).x), 3);
    }

    [Fact]
    public void PauseCancelRestartAndTitle()
    {
        Play.Start("menu");
        NewGame("btnEasy");
        // Pausing sets timeScale to 0; cancel sets it back to 1 and removes the pause panel.
        Play.Run("tap btnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(World.STATE_PAUSE, Play.World.state);
        Play.Run("tap btnCancel");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("btnCancel"));

        // Restart must reuse the very same maze array, which Assert.Same checks by reference.
        int[,] maze = Play.Get<Maze>("mazeKeeper").mazeData;
        Play.Run("tap btnPause", "tap btnRestart", "wait 0.1");
        Assert.Equal(World.STATE_GAME, Play.World.state);
        Assert.Same(maze, Play.World.maze.mazeData);

        // Title on the pause panel returns to the menu scene after a second.
        Play.Run("tap btnPause", "tap btnTitle", "wait 1");
        Assert.Equal("menu", Host.sceneName);
    }

    [Fact]
    public void GameOverRetriesTheSameMazeOrGoesToTheTitle()
    {
        Play.Start("menu");
        NewGame("btnEasy");
        int[,] maze = Play.World.maze.mazeData;
        // Walking onto a zombie's position ends the game even though NewGame disabled the zombies,
        // freezing time and removing the GUI object.
        Vector3 zombie = GameObject.Find("zombie").transform.position;
        Play.WalkTo(zombie.x, zombie.z);
        Assert.Equal(World.STATE_GAMEOVER, Play.World.state);
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("GUI"));
        // Retry unfreezes time and keeps the same maze array by reference.
        Play.Run("tap btnRetry", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Same(maze, Play.World.maze.mazeData);

        // A fresh game in which the walk to (-80, -80) must leave btnToTitle on screen for the
        // final tap.
        Play.StubGame();
        Play.WalkTo(-80, -80);
        Play.Run("tap btnToTitle");
        Assert.Equal("menu", Host.sceneName);
    }

    [Fact]
    public void ClearCountsCoinsRevealsTheRareItemAndSavesTheTotal()
    {
        // Starts with 50 saved points and a clear screen holding one rare item. The coin count
        // climbs, so after half a second it lies strictly between 0 and 100.
        Play.ClearWithRare(() => PlayerPrefs.SetInt("playerpoint", 50));
        Play.Run("wait 0.5");
        Assert.InRange(int.Parse(Play.Text("coinScore")), 1, 99);
        // Each tap on coinScore advances the clear sequence one stage: first the coins reach 100
        // and the rare detail shows, then the rare value, then the total.
        Play.Run("tap coinScore", "wait 4");
        Assert.Equal("100", Play.Text("coinScore"));
        RareItemController rare = Play.Get<RareItemController>("rareIcon1");
        Assert.Equal(ItemDetailController.itemName[rare.rareNo], Play.Text("rareDetailName"));
        Play.Run("tap coinScore");
        Assert.Equal(rare.rareValue.ToString(), Play.Text("rareScore"));
        Play.Run("tap coinScore");
        Assert.Equal((100 + rare.rareValue).ToString(), Play.Text("clearTextScore"));
        // The saved total is the old 50 plus 100 coins plus the rare value, and the item is stored
        // as found and new.
        Assert.Equal(150 + rare.rareValue, PlayerPrefs.GetInt("playerpoint"));
        Assert.True(PlayerPrefsX.GetBoolArray("completeFlg")[rare.rareNo]);
        Assert.Equal(ItemDetailController.NEWFLAG_NEW, PlayerPrefsX.GetIntArray("completeNewFlg")[rare.rareNo]);
        Play.Run("tap btnToTitle");
        Assert.Equal("menu", Host.sceneName);
    }

    [Fact]
    public void CollectionShowsFoundItemsOpensDetailsTurnsPagesAndGoesBack()
    {
        // Items 0 and 20 are found and only item 20 is new. Sprites are numbered from 1, so item1
        // has art, item2 has none, and the new marker sits at item21 shifted by (-24, +22).
        bool[] found = new bool[50];
        found[0] = found[20] = true;
        int[] fresh = new int[50];
        fresh[20] = ItemDetailController.NEWFLAG_NEW;
        Play.Start("complete", saved: () =>
        {
            PlayerPrefsX.SetBoolArray("completeFlg", found);
            PlayerPrefsX.SetIntArray("completeNewFlg", fresh);
        });
        Assert.NotNull(Play.Get<OTSprite>("item1").spriteContainer);
        Assert.Null(Play.Get<OTSprite>("item2").spriteContainer);
        Vector3 item21 = GameObject.Find("item21").transform.position;
        Assert.Equal(new Vector3(item21.x - 24, item21.y + 22, 0), GameObject.Find("new").transform.position);

        // Opening item21 shows index 20's name and value, and saves that item as already seen.
        Play.Run("tap item21");
        Assert.Equal(ItemDetailController.itemName[20], Play.Text("detailNameText"));
        Assert.Equal(ItemDetailController.itemValue[20] + " point", Play.Text("value"));
        Assert.Equal(ItemDetailController.NEWFLAG_ALREADY, PlayerPrefsX.GetIntArray("completeNewFlg")[20]);
        Play.Run("tap itemDetailbk");
        Assert.Null(GameObject.Find("itemDetail"));

        // A 400 drag to the left moves one page, and the window settles at x = -900.
        Play.Run("drag item1 -400", "wait 1");
        Assert.Equal(-900, GameObject.Find("completeWindow").transform.position.x);
        Play.Run("tap back", "wait 1");
        // After the reload no item is new, so no new marker is created.
        Host.Load("complete");
        Host.Frame();
        Assert.Null(GameObject.Find("new"));
    }

    [Fact]
    public void HowToPlayGoesBack()
    {
        Play.Start("howtoplay");
        Play.Run("tap back", "wait 1");
        Assert.Equal("menu", Host.sceneName);
    }

    [Fact]
    public void OptionPlacesTheJoystickRunsAndSavesOnBack()
    {
        Play.Start("option");
        // Placing mode hides btnBack; the stick command then moves the zone, whose corner ends at
        // (150, 100).
        Play.Run("tap btnJoy");
        Assert.Null(GameObject.Find("btnBack"));
        Play.Run("stick 3 2 0.1");
        Joystick joystick = Play.Get<Joystick>("Single Joystick");
        Assert.Equal(new Vector2(150, 100), joystick.touchZone.min);
        // A second tap leaves placing mode. A second of pushing up must carry optionPlayer to
        // about z = 18 (compared to zero places), while nothing has been saved yet.
        Play.Run("tap btnJoy");
        Transform runner = GameObject.Find("optionPlayer").transform;
        Play.Run("stick 0 1 1");
        Assert.Equal(18, runner.position.z, 0);
        Assert.Equal("", PlayerPrefs.GetString("JoystickPosition"));
        Play.Run("tap btnBack");
        // Back saves (200, 150), which is 50 more than the corner on each axis, the same offset
        // the game scene applies in reverse.
        Assert.Equal(new Vector2(200, 150), PlayerPrefsX.GetVector2("JoystickPosition", Vector2.zero));
        Assert.Equal("menu", Host.sceneName);
    }

    [Fact]
    public void RankingSendsTheTotalToLeaderboard27()
    {
        Play.Start("menu", saved: () => PlayerPrefs.SetInt("playerpoint", 1200));
        // The output log must show 1200 sent to leaderboard 27, followed by the gamers view.
        Play.Run("tap btnRanking");
        Assert.Contains("appC: leaderboard 27 score 1200\n1200\nappC: gamers view", Play.output.ToString());
    }

    [Fact]
    public void TheAdWallCallsTheAndroidBridge()
    {
        Play.Start("menu");
        // Only the recorded Android bridge call is checked.
        Play.Run("tap osusume");
        Assert.Contains("android: jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show", Play.output.ToString());
    }

    [Fact]
    public void EscapeShowsTheClosingCutIn()
    {
        Play.Start("menu");
        // Holding Escape for 0.1 seconds must show the closing cut-in and set Host.quit.
        Play.Run("key Escape 0.1");
        Assert.Contains("appC: cut-in Default", Play.output.ToString());
        Assert.True(Host.quit);
    }

    [Fact]
    public void TheStubMazeHasNoWallsAndOneOfEach()
    {
        // With the true flag the maze has no walls, the goal at (-95, -90), one zombie and three
        // coins, and the score already holds SCORE_BIGCOIN.
        Play.Start("game", true);
        Assert.Equal(0, Count("wall"));
        Assert.Equal(new Vector3(-95, 4.8f, -90), GameObject.Find("goal").transform.position);
        Assert.Equal(1, Count("zombie"));
        Assert.Equal(3, Count("coin"));
        Assert.Equal(World.SCORE_BIGCOIN, Play.World.score);
    }
}

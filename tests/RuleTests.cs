/*
 * Checks the game's rules directly: MazeCreator output, Maze.setLevel, saved new-item flags,
 * collection page swipes and joystick input. Steps builds a breadth-first distance map from the
 * start cell (2, 2). The maze test uses that map both to find the farthest cell and to prove that
 * every placed point is reachable. The remaining tests drive scenes through Play and Host, as the
 * play tests do.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the game rests on.
public class RuleTests
{
    // Steps from the start cell (2, 2) over open cells; -1 where it can't be reached.
    static int[,] Steps(int[,] maze)
    {
        // Neighbours are indexed without range checks, so the maze must be square and walled on
        // its outer ring, which the maze test asserts before calling this.
        int n = maze.GetLength(0);
        var steps = new int[n, n];
        for (int x = 0; x < n; x++)
            for (int y = 0; y < n; y++) steps[x, y] = -1;
        steps[2, 2] = 0;
        var queue = new Queue<Point>(new[] { new Point(2, 2) });
        // Breadth-first order gives each open cell its shortest step count; for example, an open
        // cell beside (2, 2) gets 1, and its open neighbours get 2.
        while (queue.Count > 0)
        {
            Point p = queue.Dequeue();
            foreach (Point q in new[] { new Point(p.x + 1, p.y), new Point(p.x - 1, p.y), new Point(p.x, p.y + 1), new Point(p.x, p.y - 1) })
                if (maze[q.x, q.y] == 0 && steps[q.x, q.y] < 0)
                {
                    steps[q.x, q.y] = steps[p.x, p.y] + 1;
                    queue.Enqueue(q);
                }
        }
        return steps;
    }

    [Fact]
    public void MazeCreatorWallsTheRingAndPutsEverythingOnReachableCells()
    {
        int zombies = Maze.ZOMBIECOUNT_NIGHTMARE, coins = Maze.COIN_COUNT_NIGHTMARE;
        // Twenty runs at nightmare settings cover several random layouts.
        for (int run = 0; run < 20; run++)
        {
            var creator = new MazeCreator();
            creator.makeMaze(World.STAGESIZE, Maze.COMPLEXITY_NIGHTMARE, zombies, coins, Maze.COIN_PROBABILITY_NIGHTMARE);
            int[,] maze = creator.getMazeData();
            // Cells per side equal the stage size divided by the wall size.
            int n = World.STAGESIZE / World.WALLSIZE;
            for (int k = 0; k < n; k++)
                Assert.True(maze[0, k] == 1 && maze[n - 1, k] == 1 && maze[k, 0] == 1 && maze[k, n - 1] == 1);
            Assert.Equal(0, maze[2, 2]);
            int[,] steps = Steps(maze);
            // The goal must be a cell at the greatest step count reachable from the start.
            Assert.Equal(steps.Cast<int>().Max(), steps[creator.goalX, creator.goalY]);
            Assert.Equal(zombies, creator.zombiePoint.Count);
            ArrayList all = new ArrayList(creator.zombiePoint);
            all.AddRange(creator.smallCoinPoint);
            all.AddRange(creator.bigCoinPoint);
            all.AddRange(creator.rarePoint);
            Assert.Equal(zombies + coins, all.Count);
            // Every zombie, coin and rare point needs a step count above 0, which rules out both
            // the start cell (0) and unreachable cells (-1).
            foreach (Point p in all) Assert.True(steps[p.x, p.y] > 0);
        }
    }

    [Fact]
    public void MazeCreatorMakesNoMoreThanTheMostRareItems()
    {
        var creator = new MazeCreator();
        // With probability 1 and 300 coins, rare points stop at RARE_MAX_COUNT and the remainder
        // become big coins.
        creator.makeMaze(World.STAGESIZE, Maze.COMPLEXITY_EASY, 1, 300, 1f);
        Assert.Equal(Maze.RARE_MAX_COUNT, creator.rarePoint.Count);
        Assert.Equal(300 - Maze.RARE_MAX_COUNT, creator.bigCoinPoint.Count);
    }

    [Theory]
    [InlineData(Maze.LEVEL_EASY, Maze.ZOMBIECOUNT_EASY, Maze.COIN_PROBABILITY_EASY, Maze.COIN_COUNT_EASY, Maze.COMPLEXITY_EASY)]
    [InlineData(Maze.LEVEL_NORMAL, Maze.ZOMBIECOUNT_NORMAL, Maze.COIN_PROBABILITY_NORMAL, Maze.COIN_COUNT_NORMAL, Maze.COMPLEXITY_NORMAL)]
    [InlineData(Maze.LEVEL_HARD, Maze.ZOMBIECOUNT_HARD, Maze.COIN_PROBABILITY_HARD, Maze.COIN_COUNT_HARD, Maze.COMPLEXITY_HARD)]
    [InlineData(Maze.LEVEL_NIGHTMARE, Maze.ZOMBIECOUNT_NIGHTMARE, Maze.COIN_PROBABILITY_NIGHTMARE, Maze.COIN_COUNT_NIGHTMARE, Maze.COMPLEXITY_NIGHTMARE)]
    public void SetLevelCopiesTheLevelsValuesAndAnUnknownLevelOnlyItsNumber(int level, int zombies, float probability, int coins, int complexity)
    {
        // Setting the unknown level 9 after a known one changes only level, so the known level's
        // zombie count, probability, coin count and compexity stay in place.
        Maze maze = new GameObject("maze").AddComponent<Maze>();
        maze.setLevel(level);
        maze.setLevel(9);
        Assert.Equal(9, maze.level);
        Assert.Equal(new object[] { zombies, probability, coins, complexity }, new object[] { maze.zombieCount, maze.coinProbability, maze.coinCount, maze.compexity });
    }

    [Fact]
    public void ARevealKeepsAnItemAlreadySeen()
    {
        // Every item is already seen; clearing with a rare item must still show its detail but
        // leave the saved flags unchanged.
        int[] seen = Enumerable.Repeat(ItemDetailController.NEWFLAG_ALREADY, 50).ToArray();
        Play.ClearWithRare(() => PlayerPrefsX.SetIntArray("completeNewFlg", seen));
        Play.Run("tap coinScore", "wait 4");
        Assert.NotNull(GameObject.Find("rareDetail"));
        Assert.Equal(seen, PlayerPrefsX.GetIntArray("completeNewFlg"));
    }

    [Fact]
    public void SwipesPastTheFirstAndLastPagesKeepThePageAndShortDragsReturn()
    {
        Play.Start("complete");
        Transform window = GameObject.Find("completeWindow").transform;
        // A drag to the right on the first page, or a short 100 drag to the left, leaves the
        // window at 0.
        Play.Run("drag item1 400", "wait 1");
        Assert.Equal(0, window.position.x);
        Play.Run("drag item1 -100", "wait 1");
        Assert.Equal(0, window.position.x);
        // Four long drags to the left end on the last page, 3, at -2900, so the drag past it keeps
        // the page.
        for (int i = 0; i < 4; i++) Play.Run("drag back -400", "wait 1");
        Assert.Equal(-2900, window.position.x);
        Assert.Equal(3, Play.Get<CompleteController>("complete").currentPage);
    }

    [Fact]
    public void ANewProfileCollectionOpensNoDetail()
    {
        Play.Start("complete");
        // With no saved found flags, tapping an item opens no detail and logs no exception.
        Play.Run("tap item1");
        Assert.Null(GameObject.Find("itemDetail"));
        Assert.DoesNotContain("exception", Play.output.ToString());
    }

    [Fact]
    public void TheJoystickIsDrivenOnlyFromItsAreaAndClamped()
    {
        Play.Start("game", true);
        Joystick joystick = Play.Get<Joystick>("Single Joystick");
        // A press inside the joystick area at (50, 50), moved to (250, -150), gives (1, -1),
        // clamped per axis. Release resets it to zero, and a press starting at (250, 50) leaves it
        // at zero.
        Host.SetPointer(50, 50);
        Host.SetButton(true);
        Host.Frame();
        Host.SetPointer(250, -150);
        Host.Frame();
        Assert.Equal(new Vector2(1, -1), joystick.position);
        Host.SetButton(false);
        Host.Frame();
        Assert.Equal(Vector2.zero, joystick.position);
        Host.SetPointer(250, 50);
        Host.SetButton(true);
        Host.Frame();
        Assert.Equal(Vector2.zero, joystick.position);
    }
}

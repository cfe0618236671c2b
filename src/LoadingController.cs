/*
 * Builds a maze once at start with a new MazeCreator, sized by World.STAGESIZE and tuned by the
 * settings on the mazeKeeper object's Maze. It then copies the grid, the spawn point lists and the
 * goal into that Maze and loads the game scene on the next Update.
 */
using UnityEngine;



public class LoadingController : MonoBehaviour
{
    GameObject mazeKeeper;
    Maze mazeScript;
    public MazeCreator mazeCreator;
    bool madeMaze;

    void Start()
    {
        mazeCreator = new MazeCreator();
        mazeKeeper = GameObject.Find("mazeKeeper");
        mazeScript = mazeKeeper.GetComponent<Maze>();
        makeMaze();

    }

    void Update()
    {
        if(madeMaze){
            Application.LoadLevel("game");
        }
    }

    void makeMaze()
    {
        mazeCreator.makeMaze(World.STAGESIZE, mazeScript.compexity, mazeScript.zombieCount, mazeScript.coinCount, mazeScript.coinProbability);

        mazeScript.mazeData = mazeCreator.getMazeData();

        mazeScript.zombiePointAry = mazeCreator.zombiePoint;
        mazeScript.smallCoinPointAry = mazeCreator.smallCoinPoint;
        mazeScript.bigCoinPointAry = mazeCreator.bigCoinPoint;
        mazeScript.rarePointAry = mazeCreator.rarePoint;

        Point goalPoint = new Point();
        goalPoint.x = mazeCreator.goalX; goalPoint.y = mazeCreator.goalY;
        mazeScript.goalPoint = new Point();

        mazeScript.goalPoint = goalPoint;

        // Set last, so Update loads the game scene only after every result has been copied into
        // the Maze.
        madeMaze = true;


    }


}

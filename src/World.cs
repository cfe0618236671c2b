/*
 * Builds and runs the play scene. Start reads the Maze on the mazeKeeper object, or fills a small
 * fixed one in stub mode. It then walks every grid cell and places walls, zombies, coins, rare
 * items and the goal at world positions STAGESIZESTART + index × WALLSIZE. Update handles the
 * pause menu buttons through GUICamera and, in the game state, drops a kome object above the
 * player every KOMETIME seconds. Pausing sets Time.timeScale to 0, and each pause button that
 * leaves the menu sets it back to 1.
 */
using System;
using System.Collections;
using UnityEngine;

/*
ゲーム画面を制御する
*/
public class World : MonoBehaviour
{

    // ゲームの定数
    public const int STATE_START = 0;
    public const int STATE_GAME = 1;
    public const int STATE_PAUSE = 2;
    public const int STATE_CLEAR = 3;
    public const int STATE_GAMEOVER = 4;
    public const int WALLSIZE = 5;//壁の大きさ
    /// <summary>
    /// STAGESIZE / WALLSIZE = 145 / 5 = 29 cells per side, the grid size that Start walks and stub
    /// allocates.
    /// </summary>
    public const int STAGESIZE = 145;//ステージのサイズ
    /// <summary>
    /// World x and z of cell 0; cell 28 lands at -100 + 28 × 5 = 40.
    /// </summary>
    public const int STAGESIZESTART = -100;//迷路の開始位置
    /// <summary>
    /// Seconds between kome spawns, measured by time, which grows by Time.deltaTime and so stands
    /// still while paused.
    /// </summary>
    public const float KOMETIME = 2f; //komeの生成間隔
    public const int SCORE_SMALLCOIN = 10;
    public const int SCORE_BIGCOIN = 100;
    public const float COIN_COUNT_SPAWN = 0.01f;

    /// <summary>
    /// When set, Start builds the stub maze instead of reading the prepared one and starts the
    /// score at SCORE_BIGCOIN.
    /// </summary>
    public bool stubMode;
    public FadeController fadeController;
    public SpeakerController speakerController;
    public GameObject stage;
    public GameObject wallPref;
    public GameObject goalPref;
    public GameObject komePref;
    public GameObject zombiePref;
    public GameObject smallCoinPref;
    public GameObject bigCoinPref;
    public GameObject rarePref;
    public GameObject player;
    public GameObject mazeKeeper;
    public GameObject pause;
    public Camera GUICamera;

    Ray ray;
    RaycastHit hit;

    public Maze maze;
    public float counter = 0;
    public float time = 0;
    public int state;
    System.Collections.ArrayList zombiePosition;

    public int score = 0;
    public bool coinCountFlg = false;
    public int rareNum = 0;
    public int coinCountNum = 0;
    float coinCountTime = 0;

    Vector2 joystickPosition;
    GameObject joystick;

    void Start()
    {

        fadeController = gameObject.GetComponent<FadeController>();
        speakerController = gameObject.GetComponent<SpeakerController>();

        stage = GameObject.Find("stage");

        pause = GameObject.Find ("Pause");
        pause.SetActive(false);

        coinCountTime = 0;
        coinCountNum = 0;
        state = STATE_GAME;
        counter = 0;
        rareNum = 0;

        if (!stubMode)
        {
            score = 0;
            rareNum = 0;
            mazeKeeper = GameObject.Find("mazeKeeper");
            maze = mazeKeeper.GetComponent<Maze>();
        }
        else
        {
            score = SCORE_BIGCOIN;
            stub();
        }

        player = GameObject.Find("player");

        // Each cell also receives every zombie, coin and rare point that matches it, so a point
        // outside 0 to 28 is never placed.
        for (int i = 0; i < STAGESIZE / WALLSIZE; i++)
        {
            for (int j = 0; j < STAGESIZE / WALLSIZE; j++)
            {
                // A grid value of 1 marks a wall; walls, zombies and the goal stand at height 4.8.
                if (maze.mazeData[i, j] == 1)
                {
                    GameObject wall = (GameObject)Instantiate(wallPref, new Vector3(STAGESIZESTART + (i * WALLSIZE), 4.8f, STAGESIZESTART + (j * WALLSIZE)), Quaternion.identity);
                    wall.transform.name = "wall";
                    wall.transform.parent = stage.transform;
                }

                makeZombies(i,j);
                makeCoins(i,j);

                if (i == maze.goalPoint.x && j == maze.goalPoint.y)
                {
                    GameObject goal = (GameObject)Instantiate(goalPref, new Vector3(STAGESIZESTART + (i * WALLSIZE), 4.8f, STAGESIZESTART + (j * WALLSIZE)), Quaternion.identity);
                    goal.transform.name = "goal";
                    goal.transform.parent = stage.transform;
                }
            }
        }

        Time.timeScale = 1.0f;

        if(!speakerController.isSpeakerActive()){
            // The goal found here is the one created in the loop above; its sound is turned off
            // when the speaker is off.
            GameObject.Find("goal").GetComponent<AudioSource>().enabled = false;
        }

        joystick = GameObject.Find("Single Joystick");
        joystickPosition = PlayerPrefsX.GetVector2("JoystickPosition", new Vector2(50, 50));
        // Uses the same offset of 50 as the options screen, so the joystick sits where the player
        // placed it there.
        joystick.GetComponent<Joystick>().ReMake(joystickPosition.x - 50, joystickPosition.y - 50);

    }

    // Update is called once per frame
    void Update()
    {

        // Button hits are checked only when a GUICamera is assigned; the timers below run either
        // way.
        if (GUICamera) {
            if (Input.GetMouseButtonUp(0)) {
                ray = GUICamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit)) {
                    if (hit.collider.name == "btnPause") {
                        state = STATE_PAUSE;
                        // A timeScale of 0 makes Time.deltaTime 0, so the timers below stop while
                        // paused.
                        Time.timeScale = 0f;
                        pause.SetActive(true);
                        return;
                    }

                    if (hit.collider.name == "btnRestart") {
                        state = STATE_GAME;
                        Time.timeScale = 1f;
                        pause.SetActive(false);

                        // Reloads the current scene, so Start builds the stage again.
                        Application.LoadLevel(Application.loadedLevel);
                        return;
                    }

                    if (hit.collider.name == "btnTitle") {

                        Time.timeScale = 1f;
                        // Sets fadeOutNo to 1, the same value the how-to-play back button uses.
                        fadeController.fadeOutNo = 1;

                        return;
                    }

                    if (hit.collider.name == "btnCancel") {
                        state = STATE_GAME;
                        Time.timeScale = 1f;
                        pause.SetActive(false);
                        return;
                    }
                }
            }
        }



        // Both timers advance every frame, paused or not, but add nothing while timeScale is 0.
        time += Time.deltaTime;
        coinCountTime += Time.deltaTime;

        if (state == STATE_GAME)
        {
            // time is reset to 0 rather than reduced by KOMETIME, so any overshoot is dropped and
            // spawns come at least 2 seconds apart.
            if (time > KOMETIME)
            {
                time = 0;
                // Spawns 5 units above the player and parents it to the stage like the maze
                // objects.
                GameObject kome = (GameObject)Instantiate(komePref, new Vector3(player.transform.position.x, player.transform.position.y + 5, player.transform.position.z), Quaternion.identity);
                kome.transform.name = "kome";
                kome.transform.parent = stage.transform;
            }
        }
    }

    /// <summary>
    /// Scans the whole zombie list for each cell, so the work grows with cells × points, and a
    /// point listed twice spawns two zombies.
    /// </summary>
    void makeZombies(int i, int j)
    {
        for (int k = 0; k < maze.zombiePointAry.Count; k++ )
        {
            Point point = (Point)maze.zombiePointAry[k];
            if (i == point.x && j == point.y)
            {
                GameObject zombie = (GameObject)Instantiate(zombiePref, new Vector3(STAGESIZESTART + (i * WALLSIZE), 4.8f, STAGESIZESTART + (j * WALLSIZE)), Quaternion.identity);
                zombie.transform.name = "zombie";
                zombie.transform.parent = stage.transform;
            }
        }
    }

    void makeCoins(int i, int j)
    {

        for (int k = 0; k < maze.smallCoinPointAry.Count; k++)
        {
            Point point = (Point)maze.smallCoinPointAry[k];
            if (i == point.x && j == point.y)
            {

                // Only small coins are tilted -90 degrees around x; big coins and rare items use
                // no rotation.
                Quaternion rot = Quaternion.Euler(-90, 0, 0);

                // Coins sit at height 0.5, below the 4.8 used for walls, zombies and the goal.
                GameObject coin = (GameObject)Instantiate(smallCoinPref, new Vector3(STAGESIZESTART + (i * WALLSIZE), 0.5f, STAGESIZESTART + (j * WALLSIZE)), rot);
                coin.transform.name = "coin";
                coin.GetComponent<CoinController>().point = SCORE_SMALLCOIN;
                coin.transform.parent = stage.transform;

            }
        }

        for (int k = 0; k < maze.bigCoinPointAry.Count; k++)
        {
            Point point = (Point)maze.bigCoinPointAry[k];
            if (i == point.x && j == point.y)
            {
                GameObject bcoin = (GameObject)Instantiate(bigCoinPref, new Vector3(STAGESIZESTART + (i * WALLSIZE), 0.5f, STAGESIZESTART + (j * WALLSIZE)), Quaternion.identity);
                bcoin.transform.name = "coin";
                // Each coin carries its score: 10 for small and 100 for big, while rare items
                // score 0 and set rareFlg instead.
                bcoin.GetComponent<CoinController>().point = SCORE_BIGCOIN;
                bcoin.transform.parent = stage.transform;
            }
        }

        for (int k = 0; k < maze.rarePointAry.Count; k++)
        {
            Point point = (Point)maze.rarePointAry[k];
            if (i == point.x && j == point.y)
            {
                GameObject coin = (GameObject)Instantiate(rarePref, new Vector3(STAGESIZESTART + (i * WALLSIZE), 0.5f, STAGESIZESTART + (j * WALLSIZE)), Quaternion.identity);
                coin.transform.name = "coin";
                coin.GetComponent<CoinController>().point = 0;
                coin.GetComponent<CoinController>().rareFlg = true;
                coin.transform.parent = stage.transform;
            }
        }


    }

    /// <summary>
    /// Fills a minimal test maze: level 1, a 29 × 29 grid, the goal at cell (1, 2), and one small
    /// coin, big coin, zombie and rare item at fixed cells. It writes into the goalPoint and point
    /// lists already held by the Maze.
    /// </summary>
    void stub()
    {
        mazeKeeper = GameObject.Find("mazeKeeper");
        if (mazeKeeper == null)
        {
            mazeKeeper = (GameObject)Instantiate(Resources.Load("mazeKeeper", typeof(GameObject)));
        }
        mazeKeeper.transform.name = "mazeKeeper";
        maze = mazeKeeper.GetComponent<Maze>();
        maze.setLevel(1);
        // A new Int32 array starts at 0 in every cell, so the stub grid has no walls.
        maze.mazeData = new Int32[STAGESIZE/WALLSIZE, STAGESIZE/WALLSIZE];

        maze.goalPoint.x = 1; maze.goalPoint.y = 2;

        Point smallCoinPoint = new Point();
        smallCoinPoint.x = 3; smallCoinPoint.y = 3;
        maze.smallCoinPointAry.Add(smallCoinPoint);

        Point bigCoinPoint = new Point();
        bigCoinPoint.x = 3; bigCoinPoint.y = 4;
        maze.bigCoinPointAry.Add(bigCoinPoint);

        Point zombiePoint = new Point();
        zombiePoint.x = 4; zombiePoint.y = 4;
        maze.zombiePointAry.Add(zombiePoint);

        Point rarePoint = new Point();
        rarePoint.x = 5; rarePoint.y = 5;
        maze.rarePointAry.Add(rarePoint);

    }




}

// The start's scenes, prefabs and resources, made in code where Unity's editor would hold them. Each
// scene holds the objects that its scripts find by name, with the components that they get; art is
// a blank placeholder. Buttons have colliders at distinct points away from the maze (x, z from -100 to 40).
using UnityEngine;

public static class Scenes
{
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Prefab(string name) => Host.Prefab(Obj(name));

    static GameObject Button(string name, GameObject parent, float x, float y)
    {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<BoxCollider>().size = new Vector3(8, 4, 1);
        return g;
    }

    static GameObject Text(string name, GameObject parent, float x, float y)
    {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<TextMesh>();
        g.AddComponent<Renderer>();
        return g;
    }

    static Camera Cam(string name, GameObject parent = null, bool enabled = true)
    {
        Camera c = Obj(name, parent, 0, 0, -100).AddComponent<Camera>();
        c.enabled = enabled;
        return c;
    }

    static Texture2D Blank(string name) => new Texture2D(1, 1) { name = name };

    static GameObject Coin(string name)
    {
        GameObject coin = Prefab(name);
        coin.AddComponent<CoinController>();
        coin.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        coin.AddComponent<Renderer>();
        return coin;
    }

    // Registers the scenes in build order and the resources. With stub, World's stubMode is ticked.
    public static void Register(bool stub)
    {
        GameObject mazeKeeper = Prefab("mazeKeeper");
        mazeKeeper.AddComponent<Maze>();
        Host.AddResource("mazeKeeper", mazeKeeper);
        for (int i = 1; i <= 50; i++)
        {
            Host.AddResource(i.ToString("00"), Blank(i.ToString("00")));
        }

        GameObject wall = Prefab("wall");
        wall.AddComponent<BoxCollider>().size = new Vector3(World.WALLSIZE, 10, World.WALLSIZE);
        wall.AddComponent<Renderer>();
        GameObject goal = Prefab("goal");
        goal.AddComponent<BoxCollider>().size = new Vector3(World.WALLSIZE, 10, World.WALLSIZE);
        goal.AddComponent<AudioSource>();
        GameObject kome = Prefab("kome");
        kome.AddComponent<Rigidbody>();
        kome.AddComponent<Renderer>();
        GameObject zombie = Prefab("zombie");
        zombie.AddComponent<ZombieController>();
        zombie.AddComponent<CharacterController>().size = new Vector3(2, 2, 2);
        zombie.AddComponent<AudioSource>();
        zombie.AddComponent<Renderer>();
        GameObject smallCoin = Coin("smallCoin"), bigCoin = Coin("bigCoin"), rare = Coin("rare");

        GameObject popup = Prefab("plusPointText");
        popup.AddComponent<PlusPointTextController>().coinSound = new AudioClip();
        popup.AddComponent<TextMesh>();
        popup.AddComponent<Renderer>();
        popup.AddComponent<AudioSource>();

        GameObject clearCoin = Prefab("clearCoin");
        clearCoin.AddComponent<Rigidbody>();
        clearCoin.AddComponent<Renderer>();

        GameObject clear = ClearLayout(popup, clearCoin);

        GameObject gameOver = Prefab("GameOverLayout");
        gameOver.AddComponent<GameOverController>();
        Cam("GameOverCamera", gameOver);
        Button("btnRetry", gameOver, -15, 0);
        Button("btnToTitle", gameOver, 15, 0);

        GameObject badge = Prefab("new");
        badge.AddComponent<OTSprite>();

        Host.AddScene("menu", () =>
        {
            Cam("Main Camera");
            GameObject menu = Obj("menu");
            MenuController controller = menu.AddComponent<MenuController>();
            controller.texterSpeakerOn = Blank("speakerOn");
            controller.texterSpeakerOff = Blank("speakerOff");
            menu.AddComponent<SpeakerController>();
            menu.AddComponent<FadeController>();
            menu.AddComponent<AudioSource>();
            GameObject first = Obj("1st"), second = Obj("2nd");
            Button("btnSpeaker", first, 200, 500).AddComponent<OTSprite>();
            string[] firstButtons = { "btnStart", "complete", "btnHowToPlay", "btnRanking", "btnOption", "osusume" };
            for (int i = 0; i < firstButtons.Length; i++)
            {
                Button(firstButtons[i], first, 300 + i * 100, 500);
            }
            string[] secondButtons = { "btnEasy", "btnNormal", "btnHard", "btnNightmare", "back" };
            for (int i = 0; i < secondButtons.Length; i++)
            {
                Button(secondButtons[i], second, 200 + i * 100, 300);
            }
            Text("score", null, 400, 700);
        });

        Host.AddScene("loading", () =>
        {
            Cam("Main Camera");
            Obj("loading").AddComponent<LoadingController>();
        });

        Host.AddScene("game", () =>
        {
            GameObject worldObj = Obj("world");
            World world = worldObj.AddComponent<World>();
            world.stubMode = stub;
            world.wallPref = wall;
            world.goalPref = goal;
            world.komePref = kome;
            world.zombiePref = zombie;
            world.smallCoinPref = smallCoin;
            world.bigCoinPref = bigCoin;
            world.rarePref = rare;
            world.GUICamera = Cam("GUICamera");
            worldObj.AddComponent<SpeakerController>();
            worldObj.AddComponent<FadeController>();
            Obj("stage");

            GameObject player = Obj("player", null, -90, 1.145159f, -90);
            PlayerController playerController = player.AddComponent<PlayerController>();
            playerController.clearPref = clear;
            playerController.gameoverPref = gameOver;
            playerController.soundGameOver = new AudioClip();
            playerController.soundCoinGet = new AudioClip();
            playerController.plusCoinScorePref = popup;
            player.AddComponent<CharacterController>().size = new Vector3(2, 2, 2);
            player.AddComponent<AudioSource>();

            Cam("Camera").gameObject.AddComponent<AudioListener>();
            Obj("Single Joystick").AddComponent<Joystick>();
            GameObject gui = Obj("GUI");
            gui.AddComponent<GUIController>();
            Text("score", gui, 500, 700);
            Text("rareScore", gui, 600, 700);
            Obj("plusCoinPlace", gui, 500, 650);
            Button("btnPause", gui, 700, 700);
            GameObject pause = Obj("Pause");
            Button("btnRestart", pause, 300, 500);
            Button("btnTitle", pause, 400, 500);
            Button("btnCancel", pause, 500, 500);
        });

        Host.AddScene("option", () =>
        {
            GameObject main = Cam("Main Camera").gameObject;
            OptionController option = main.AddComponent<OptionController>();
            option.btnfloat = Blank("btnfloat");
            option.btnsetting = Blank("btnsetting");
            main.AddComponent<SpeakerController>();
            main.AddComponent<AudioSource>();
            Cam("GUICamera", null, false);
            Obj("Single Joystick").AddComponent<Joystick>();
            Button("btnJoy", null, 300, 500).AddComponent<Renderer>();
            Button("btnBack", null, 400, 500);
            Text("textMessage", null, 300, 700);
            GameObject runner = Obj("optionPlayer", null, -1000, 6.375348f, 0);
            runner.AddComponent<OptionPlayerController>();
            runner.AddComponent<CharacterController>().size = new Vector3(2, 2, 2);
        });

        Host.AddScene("howtoplay", () =>
        {
            Cam("Main Camera");
            GameObject howToPlay = Obj("howtoplay");
            howToPlay.AddComponent<HowToPlayController>();
            howToPlay.AddComponent<FadeController>();
            Button("back", null, 400, 300);
        });

        Host.AddScene("complete", () =>
        {
            Cam("Main Camera");
            GameObject complete = Obj("complete");
            complete.AddComponent<CompleteController>().newPref = badge;
            complete.AddComponent<FadeController>();
            // Sixteen items a page, four by four; page p lies where the window's centre is -pageCenterX[p].
            GameObject window = Obj("completeWindow");
            int[] pageX = { 0, 900, 1900, 2900 };
            for (int i = 0; i < 50; i++)
            {
                int k = i % 16;
                Button("item" + (i + 1), window, pageX[i / 16] + (k % 4 - 1.5f) * 100, 150 - (k / 4) * 100).AddComponent<OTSprite>();
            }
            Obj("pagerSelect", null, -89.14666f, -250);
            GameObject detail = Obj("itemDetail");
            Button("itemDetailbk", detail, 0, 400);
            Text("detailNameText", detail, -100, 450);
            Text("detailText", detail, 0, 450);
            Obj("detailImage", detail, 100, 450).AddComponent<OTSprite>();
            Text("value", detail, 200, 450);
            Button("back", null, 0, -400);
            Obj("atlas_complete").AddComponent<OTContainer>();
        });
    }

    // The clear screen, placed by PlayerController at (-512.99, -54.31, -25.80): the coins fall from
    // y -55.17 around x -524.4, z -29.5 onto the tray below them.
    static GameObject ClearLayout(GameObject popup, GameObject clearCoin)
    {
        GameObject layout = Prefab("ClearLayout");
        ClearController clear = layout.AddComponent<ClearController>();
        clear.coinPref = clearCoin;
        clear.textureRareItem = Blank("rareItem");
        Cam("ClearCamera", layout, false);
        Cam("ClearGUICamera", layout, false).gameObject.AddComponent<AudioListener>().enabled = false;
        Text("coinScore", layout, -20, 20);
        Text("rareScore", layout, 0, 20);
        Text("message", layout, 20, 20);
        Text("3dtext", layout, -20, 15);
        Text("rare3dtext", layout, 0, 15);
        GameObject rareObjs = Obj("rareObjs", layout);
        for (int i = 1; i <= Maze.RARE_MAX_COUNT; i++)
        {
            GameObject icon = Obj("rareIcon" + i, rareObjs, -25 + 5 * i, 8);
            icon.AddComponent<RareItemController>().plusScorePref = popup;
            icon.AddComponent<Renderer>();
            Obj("rareEffect" + i, rareObjs, -25 + 5 * i, 8).AddComponent<ParticleSystem>();
        }
        GameObject rareDetail = Obj("rareDetail", layout);
        Text("rareDetailName", rareDetail, -10, 0);
        Text("rareDetailText", rareDetail, 0, 0);
        Obj("rareDetailImg", rareDetail, 10, 0).AddComponent<Renderer>();
        GameObject totalObjs = Obj("totalObjs", layout);
        Text("clearTextScore", totalObjs, 0, -5);
        Button("btnToTitle", totalObjs, 0, -15);
        GameObject tray = Obj("coinTray", layout, -11.43f, -5.69f, -3.70f);
        tray.AddComponent<BoxCollider>().size = new Vector3(10, 2, 10);
        tray.AddComponent<ClearCoinController>();
        tray.AddComponent<ClearDestroyController>();
        tray.AddComponent<AudioSource>();
        return layout;
    }
}

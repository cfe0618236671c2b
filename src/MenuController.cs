/*
 * Drives the title menu. On start it opens the AppC.Gamers service, shows the saved total score,
 * makes sure a mazeKeeper object exists, and matches the speaker button to the saved sound state.
 * Each tap is ray-cast from the main camera and matched by object name, and most buttons play the
 * click sound first. The first page switches to a second page of level buttons. A chosen level is
 * written into the mazeKeeper's Maze before fadeOutNo 2 is set. Other buttons hand off through
 * fadeOutNo, a scene load or the Gamers leaderboard view.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    FadeController fadeController;
    GameObject mazeKeeper;
    GameObject speakerButton;

    SpeakerController speakerScript;
    Ray ray;
    RaycastHit hit;
    /// <summary>
    /// Reset to 0 on each release; a value above 0 after the name checks means a level button was
    /// hit on this tap.
    /// </summary>
    int selectLevel = 0;


    GameObject menu1st;
    GameObject menu2nd;

    int totalScore;

    public Texture2D texterSpeakerOn;
    public Texture2D texterSpeakerOff;

    void Start()
    {
        AppC.Gamers.Start();
        speakerScript = gameObject.GetComponent<SpeakerController>();

        Time.timeScale = 1;

        fadeController = gameObject.GetComponent<FadeController>();

        totalScore = PlayerPrefs.GetInt("playerpoint");

        //プレイヤーメニュー
        menu1st = GameObject.Find("1st");
        // The second page is found while it is still active and only then hidden, because
        // GameObject.Find does not return inactive objects.
        menu2nd = GameObject.Find("2nd");
        menu2nd.SetActive(false);

        mazeKeeper = GameObject.Find("mazeKeeper");
        // Reuses a mazeKeeper already in the scene, otherwise loads one from Resources; the rename
        // drops the "(Clone)" suffix that Instantiate adds, so later Find("mazeKeeper") calls
        // match.
        if (mazeKeeper == null)
        {
            mazeKeeper = (GameObject)Instantiate(Resources.Load("mazeKeeper", typeof(GameObject)));
        }
        mazeKeeper.transform.name = "mazeKeeper";

        // The format {0:#,0} groups thousands, so 12345 shows as 12,345 with the current culture's
        // separator.
        GameObject.Find("score").GetComponent<TextMesh>().text = string.Format("{0:#,0}", totalScore);

        speakerButton = GameObject.Find("btnSpeaker");


        // Re-applying the saved state through the setter keeps the speaker controller and the
        // button texture in step.
        if (speakerScript.isSpeakerActive())
        {
            speakerScript.setSpeakerActive();
            speakerButton.GetComponent<OTSprite>().image = texterSpeakerOn;
        }
        else
        {
            speakerScript.setSpeakerNonActive();
            speakerButton.GetComponent<OTSprite>().image = texterSpeakerOff;
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonUp(0))
        {
            selectLevel = 0;
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {

                if (hit.transform.gameObject.name == "btnSpeaker")
                {
                    // Toggles the sound state, then plays the click, so turning sound on is heard
                    // at once.
                    if (speakerScript.isSpeakerActive())
                    {
                        speakerScript.setSpeakerNonActive();
                        speakerButton.GetComponent<OTSprite>().image = texterSpeakerOff;
                    }
                    else
                    {
                        speakerScript.setSpeakerActive();
                        speakerButton.GetComponent<OTSprite>().image = texterSpeakerOn;
                    }

                    speakerScript.playAudio();
                }

                if (hit.transform.gameObject.name == "btnStart")
                {
                    speakerScript.playAudio();
                    menu1st.SetActive(false);
                    menu2nd.SetActive(true);
                }

                // Both names lead to the same fade target; the early return skips the level check
                // at the end.
                if (hit.transform.gameObject.name == "complete" || hit.transform.gameObject.name == "box_top" )
                {
                    speakerScript.playAudio();
                    fadeController.fadeOutNo = 5;
                    return;
                }

                if (hit.transform.name == "btnHowToPlay")
                {
                    speakerScript.playAudio();
                    fadeController.fadeOutNo = 3;
                    return;
                }

                if (hit.transform.name == "btnRanking")
                {
                    speakerScript.playAudio();
                    // Reports the current total score to leaderboard 27 before the view opens.
                    AppC.Gamers.SetLeaderBoard(27,totalScore);
                    print(totalScore);
                    AppC.Gamers.OpenGamersView();
                    return;
                }

                if (hit.transform.name == "btnOption")
                {
                    speakerScript.playAudio();
                    Application.LoadLevel("option");
                    return;
                }

                // Calls the static show method of an Android Java class with the current Unity
                // activity, so this button works only in the Android player.
                if (hit.transform.name == "osusume")
                {
                    AndroidJavaClass cls_KoyaPopController = new AndroidJavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
                    AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    cls_KoyaPopController.CallStatic("show", currentActivity);
                }

                if (hit.transform.gameObject.name == "btnEasy")
                {
                    speakerScript.playAudio();
                    selectLevel = Maze.LEVEL_EASY;
                }

                if (hit.transform.gameObject.name == "btnNormal")
                {
                    speakerScript.playAudio();
                    selectLevel = Maze.LEVEL_NORMAL;
                }

                if (hit.transform.gameObject.name == "btnHard")
                {
                    speakerScript.playAudio();
                    selectLevel = Maze.LEVEL_HARD;
                }

                if (hit.transform.gameObject.name == "btnNightmare")
                {
                    speakerScript.playAudio();
                    selectLevel = Maze.LEVEL_NIGHTMARE;
                }


                if (hit.transform.gameObject.name == "back")
                {
                    speakerScript.playAudio();
                    menu1st.SetActive(true);
                    menu2nd.SetActive(false);
                }

                // The level is stored on the mazeKeeper's Maze, whose complexity and spawn counts
                // LoadingController reads to build the maze.
                if (selectLevel > 0)
                {
                    mazeKeeper.GetComponent<Maze>().setLevel(selectLevel);
                    fadeController.fadeOutNo = 2;
                }
            }

        }

        // Once per press of Escape (the back key).
        if (Input.GetKeyDown (KeyCode.Escape)){
            AppC.ShowCutinViewFinish_Android(AppC.CutinView.Default);
        }

    }



}

/*
 * Runs the options screen, where the player moves the on-screen joystick. In normal mode, tapping
 * btnJoy enters move mode and hides the back button, and btnBack saves the joystick position to
 * preferences and returns to the menu. In move mode, a tap that hits no collider moves the
 * joystick there, and a tap on btnJoy returns to normal mode. Rays are cast from this object's own
 * camera.
 */
using UnityEngine;

public class OptionController : MonoBehaviour
{
    public SpeakerController speakerController;

    public Texture2D btnfloat;
    public Texture2D btnsetting;

    /// <summary>
    /// Values held in mode; Update checks only these two.
    /// </summary>
    public static int MODE_NORMAL = 0;
    public static int MODE_JOYSTICK_MOVE = 1;

    public GameObject joystickPref;
    public GameObject joystick;
    public Vector2 joystickPosition;

    GameObject btnExit;

    public int mode = MODE_NORMAL;

    public GameObject messageObj;

    Ray ray;
    RaycastHit hit;

    void Start()
    {
        mode = MODE_NORMAL;

        GameObject.Find("GUICamera").camera.enabled = true;

        joystick = GameObject.Find("Single Joystick");
        // The saved position defaults to (50, 50), and ReMake gets it less 50 on each axis, so the
        // default passes (0, 0).
        joystickPosition = PlayerPrefsX.GetVector2("JoystickPosition", new Vector2(50, 50));
        joystick.GetComponent<Joystick>().ReMake(joystickPosition.x-50,joystickPosition.y-50);

        speakerController = gameObject.GetComponent<SpeakerController>();

        btnExit = GameObject.Find("btnBack");

        messageObj = GameObject.Find("textMessage");
       messageObj.GetComponent<TextMesh>().text = "JoyStick位置調整ボタンから\nJoyStickの位置を調整できます。";
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            ray = gameObject.camera.ScreenPointToRay(Input.mousePosition);
            if (mode == MODE_JOYSTICK_MOVE)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.name == "btnJoy")
                    {

                        if (speakerController.isSpeakerActive())
                        {
                            this.audio.Play();
                        }

                        mode = MODE_NORMAL;

                        btnExit.SetActive(true);

                        GameObject.Find("btnJoy").renderer.material.mainTexture = btnfloat;
                    }
                }
                else
                {
                    // The raw screen position is kept, so the saved value and the later ReMake
                    // call both carry the extra 50.
                    joystickPosition.x = Input.mousePosition.x;
                    joystickPosition.y = Input.mousePosition.y;

                    joystick.GetComponent<Joystick>().ReMake(joystickPosition.x - 50, joystickPosition.y - 50);
                  
                    messageObj.GetComponent<TextMesh>().text = "JoyStickを配置したい場所をタップします。\n配置が完了したら、試しに走ってみよう。";
                }
            }
            else if (mode == MODE_NORMAL)
            {

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.name == "btnJoy")
                    {

                        if (speakerController.isSpeakerActive())
                        {
                            this.audio.Play();
                        }


                        mode = MODE_JOYSTICK_MOVE;

                        messageObj.GetComponent<TextMesh>().text = "JoyStickを配置したい場所をタップします。";

                        GameObject.Find("btnJoy").renderer.material.mainTexture = btnsetting;

                        // The back button is hidden while in move mode, so the position can be
                        // saved only after the player leaves that mode.
                        btnExit.SetActive(false);
                    }

                    if (hit.transform.name == "btnBack")
                    {
                        if (speakerController.isSpeakerActive())
                        {
                            this.audio.Play();
                        }

                        // The position is written only here; the game scene reads the same key
                        // with the same (50, 50) default.
                        PlayerPrefsX.SetVector2("JoystickPosition", joystickPosition);
                        Application.LoadLevel("menu");

                    }
                }
            }
        }
    }
}

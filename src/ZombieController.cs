/*
 * Moves a zombie in random straight runs. Every timeRunning seconds, setRotate picks a new speed,
 * turns the zombie by a random angle, and plays its sound when the speaker is on. Each collision
 * turns it 90 degrees left or right at random.
 */
using UnityEngine;

public class ZombieController : MonoBehaviour
{
    public SpeakerController speakerController;

    public CharacterController cntrol;
    public CharacterController character;
    public Vector3 velocity;

    public float forwardSpeed = 6.0f;
    public float backwardSpeed = 3.0f;
    public float rotateSpeed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;

    public float v;
    public float h;
    public float time;
    public int speed = 1;
    public float timeRunning = 5f;
    public Transform neck;
    public bool debug_stop;

    public Maze maze;

    void Start()
    {
        time = 0;
        cntrol = GetComponent<CharacterController>();
        character = GetComponent<CharacterController>();

        maze = GameObject.Find("mazeKeeper").GetComponent<Maze>();
        speakerController = GameObject.Find("world").GetComponent<SpeakerController>();
        setRotate();
    }

    void Update()
    {
        //高さを一定にする
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);

        time += Time.deltaTime;

        // With the default of 5, heading and speed change every 5 seconds; the first pick comes
        // from Start.
        if (time > timeRunning)
        {
            setRotate();
            time = 0;
        }


        // setRotate always picks a positive v, so forwardSpeed applies: v = 1 gives 6 units per
        // second.
        velocity = new Vector3(0, 0, v);
        velocity = transform.TransformDirection(velocity);

        if (v > 0.0f)
        {
            velocity *= forwardSpeed;
        }
        else if (v < 0)
        {
            velocity *= backwardSpeed;
        }

        character.Move(velocity * Time.deltaTime);

    }

    void setRotate()
    {

        if (speakerController.isSpeakerActive())
        {
            this.audio.Play();
        }

        if (maze.level == Maze.LEVEL_NIGHTMARE)
        {
            // On Nightmare, v ranges from 0.1 to 2.5, up to 15 units per second at forwardSpeed 6;
            // other levels cap at 1, or 6 units per second.
            v = UnityEngine.Random.Range(0.1f, 2.5f);
        }
        else
        {
            v = UnityEngine.Random.Range(0.1f, 1f);
        }

        // Integer Range excludes the upper bound, so the turn is a whole number of degrees from 0
        // to 359, added to the current heading.
        h = UnityEngine.Random.Range(0, 360);
        transform.Rotate(0, h, 0);
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        int dire;
        // Integer Range(0, 2) returns 0 or 1, giving an even chance of turning -90 or 90 degrees.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            dire = -1;
        }
        else
        {
            dire = 1;
        }
        h = dire * 90;
        transform.Rotate(0, h, 0);

    }

}

/*
 * Moves a test character with the on-screen joystick. The joystick's y moves it forward or
 * backward along its facing at 18 units per second per unit of input, and its x, times 1.5, turns
 * it each frame.
 */
using UnityEngine;

public class OptionPlayerController : MonoBehaviour {

	public CharacterController cntrol;
	public GameObject joystick;
	public Joystick joystickScript;
	public CharacterController character;
	public Vector3 velocity;

	// 移動速度
	public float forwardSpeed = 18.0f;
	public float backwardSpeed = 18.0f;
	
	// 回転量
	public float rotateSpeed = 1.0f;

	// Use this for initialization
	void Start () {
		cntrol = GetComponent<CharacterController> ();
		joystick = GameObject.Find("Single Joystick");
		joystickScript = joystick.GetComponent<Joystick>();	
		character = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {

		float v = joystickScript.position.y;
		float h = joystickScript.position.x*1.5f;

		velocity = new Vector3(0,0,v);
		velocity = transform.TransformDirection(velocity);
		
		if(v > 0.0f){
			velocity*=forwardSpeed;
		}
		else if (v<0)
		{
			velocity*=backwardSpeed;
		}

        character.Move(velocity * Time.deltaTime);
		
		transform.Rotate(0,h*rotateSpeed,0);

        // Resets the height after each Move, so any vertical drift from Move is discarded every
        // frame.
        transform.position = new Vector3(transform.position.x, 6.375348f, transform.position.z); 
        
	}
}

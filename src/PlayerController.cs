/*
 * Drives the player from the on-screen joystick and reacts to what it touches: zombies end the
 * game, coins add points or rares to World, and the goal hands over to the clear screen. Movement
 * is applied each Update through the CharacterController, and collisions arrive through
 * OnControllerColliderHit. Score and state changes are written straight into the World component,
 * which the clear and GUI screens also read.
 */
using UnityEngine;

public class Boundary 
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

public class PlayerController : MonoBehaviour {
	// インスペクタ編集可能変数 -----------------------

	public SpeakerController speakerController;

	// Default speed
	public float forwardSpeed = 18.0f;
	public float backwardSpeed = 18.0f;
	public float rotateSpeed = 1.0f;
	public CharacterController cntrol;
	public GameObject joystick;
	public World worldScript;					// ワールドスクリプトの格納用
	public Joystick joystickScript;			// ジョイスティックスクリプト
	public CharacterController character;		// キャラクター
	public GameObject clearPref;				// クリアプレファブ
	public GameObject gameoverPref;				// ゲームオーバープレファブ
	public Vector3 velocity;					// キャラクターのベクトル
	public AudioClip soundGameOver;				// 効果音ゲームオーバー
	public AudioClip soundCoinGet;				// 効果音コイン

	public GameObject plusCoinScorePref;		// 加算コインポイントオブジェクト

	// Use this for initialization
	void Start () {
		//　初期化
		cntrol = GetComponent<CharacterController>();
		joystick = GameObject.Find ("Single Joystick");
		joystickScript = joystick.GetComponent<Joystick>();
		character = GetComponent<CharacterController>();
		worldScript = GameObject.Find("world").GetComponent<World>();
		speakerController = GameObject.Find("world").GetComponent<SpeakerController>();
	}
	
	// Update is called once per frame
	void Update () {

		
			
		// The stick's vertical axis drives forward and backward motion, and its horizontal axis,
		// scaled by 1.5, drives turning.
		float x_pos = joystickScript.position.y;	//　座標ｘが前進、後退とする
		float y_pos = joystickScript.position.x * 1.5f; 	// 座標ｙが左右回転とする

		velocity = new Vector3(0, 0, x_pos);
		// TransformDirection turns the local forward input into world space, so motion follows the
		// player's facing.
		velocity = transform.TransformDirection(velocity);
		
		// Example: a stick value of 0.5 with forwardSpeed 18 moves 9 units per second; at 0 the
		// vector is already zero, so no speed is applied.
		if(x_pos > 0f){
			velocity *= forwardSpeed;
		}else if(x_pos < 0f){
			velocity *= backwardSpeed;
		}
		
		character.Move(velocity * Time.deltaTime);
		// Turning is per frame and not scaled by deltaTime: a full right stick with rotateSpeed 1
		// turns 1.5 degrees each frame.
		transform.Rotate(0, y_pos * rotateSpeed, 0);
			
		// 位置補正
		transform.position = new Vector3(transform.position.x,1.145159f, transform.position.z);
		
	}

	// コライダチェック
	void  OnControllerColliderHit ( ControllerColliderHit  hit  ){
		// Freezes time and sets STATE_GAMEOVER. GameOverController sets timeScale back to 1 before
		// leaving.
		if(hit.gameObject.name == "zombie"){

			// ゲームオーバー
			Time.timeScale = 0;	// タイムをゼロにする
			worldScript.state = World.STATE_GAMEOVER;	// ワールドスクリプトのステータスをゲームオーバーに変更
			
			// サウンドが有効だったら
			if(speakerController.isSpeakerActive()){
                audio.PlayOneShot(soundGameOver);
			}
			
			//　ゲームオーバープレハブ作成
			Instantiate (gameoverPref, new Vector3(-495.9381f,-48.77435f, -26.19409f),
				 Quaternion.identity);
				
			// GUI消す
			Destroy(GameObject.Find ("GUI"));
			
			
		}
		
		// コインの場合
		if(hit.gameObject.name == "coin"){
			
			// 加算テキスト作成と移動
			GameObject coinPointPlace = GameObject.Find("plusCoinPlace");
			GameObject plusPointText = (GameObject)Instantiate(plusCoinScorePref,coinPointPlace.transform.position,Quaternion.identity);
			plusPointText.name = "plusCoinPointText";
			
			// GUIの中に入れる
			plusPointText.transform.parent = GameObject.Find("GUI").transform;
			plusPointText.GetComponent<PlusPointTextController>().setSpeed(60);
			
			// レアアイテムだったら
			if(hit.gameObject.GetComponent<CoinController>().rareFlg){
				// A rare coin counts toward rareNum only; its point value is not added to the
				// score.
				plusPointText.GetComponent<PlusPointTextController>().setMessage("レアゲット！");
				worldScript.rareNum++;
			}// レアアイテムでない場合
			else{
				plusPointText.GetComponent<PlusPointTextController>().setMessage("+" + hit.gameObject.GetComponent<CoinController>().point);
				worldScript.score+= hit.gameObject.GetComponent<CoinController>().point;
			}
			
			// コインを削除
			Destroy(hit.gameObject);	// コインを削除
			
			// コインゲット演出(音を鳴らしてレアもしくはスコアを表示して上に移動）開始
			plusPointText.GetComponent<PlusPointTextController>().moveStart();
		}
		
		// ゴールの場合
		if(hit.gameObject.name == "goal"){
			// ワールドのステータスをクリアに変更
			worldScript.state = World.STATE_CLEAR;
			// ステージプレハブ消す
			Destroy(GameObject.Find ("stage"));
			
			// クリアレイアウトプレハブ作成
			GameObject  clearLayoutObj = (GameObject)Instantiate (clearPref, new Vector3(-512.9917f, -54.30978f, -25.79811f), Quaternion.identity);
			// RareItemController later finds this layout by the name ClearLayout to call
			// displayDetail, so the name must stay.
			clearLayoutObj.name = "ClearLayout";
			
			// カメラのオーディオを無効にする
			GameObject.Find ("Camera").GetComponent<AudioListener>().enabled = false ;
			
			// クリアカメラを有効にしてオーディオリスナーをつける
			GameObject.Find ("ClearGUICamera").GetComponent<AudioListener>().enabled = true ;
			
			// GUIを削除
			Destroy(GameObject.Find ("GUI"));
			
			// プレイヤーを削除
			Destroy(GameObject.Find ("player"));


		}
		
	}
	
}

/*
 * Floating score text: the caller sets the message and speed, then moveStart plays the coin sound
 * and starts the text rising while it fades out.
 */
using UnityEngine;

public class PlusPointTextController : MonoBehaviour {

	public SpeakerController speakerController;

	public AudioClip coinSound;
	
	private string message;			// メッセージ
	private bool moveStartFlg;		// 移動開始フラグ
	private float speed;			// スピード
	private float time;				// タイム
	private float vanishTime;		// 消える時間
	
	/// <summary>
	/// Awake runs during Instantiate, so the speaker lookup is ready when callers invoke moveStart
	/// right after creating the object.
	/// </summary>
	void Awake(){
		// サウンド関連を取得
		speakerController = GameObject.Find("world").GetComponent<SpeakerController>();
	}
	
	// テキストの数字設定用メソッド
	public void setMessage(string msg) {
		message = msg;
		gameObject.GetComponent<TextMesh>().text = message;
	}
	
	// スピードを設定
	public void setSpeed(float setspeed){
		speed = setspeed;
	}
	
	// 移動を開始する
	public void moveStart(){
		
		// スピーカーが有効だったら
		if(speakerController.isSpeakerActive()){
			audio.PlayOneShot(coinSound);
		}
		
		moveStartFlg = true;
	}

	// Update is called once per frame
	void Update () {	
		// 移動フラグがオンだったら
		if(moveStartFlg){

			// タイム更新
			time+=Time.deltaTime;

			// 0.1秒ごとに色を変化

			if(time > 0.1f){
				time = 0;
				// Each step also forces the colour to yellow; from an alpha of 1, the text falls
				// below zero after eleven steps, about 1.1 seconds.
				gameObject.renderer.material.color = new Color(1f,1f,0f,gameObject.renderer.material.color.a-0.1f);
			}

			// 上に移動する
			gameObject.transform.position += new Vector3(0f,Mathf.Sin(speed * Time.deltaTime),0);

			// 透明になったら消える
			if(gameObject.renderer.material.color.a < 0){
				Destroy(gameObject);
				
			}
		}
				
		
	}
}

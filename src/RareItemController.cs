/*
 * Spins a rare-item icon on the clear screen. When the spin settles, it reveals a randomly chosen
 * item and reports it to ClearController. Start fixes the item number, and ClearController sets
 * actionFlg to begin the spin. The icon then calls displayDetail and spawns a rising +value text.
 */
using UnityEngine;

public class Point
{
	public int x, y;

	public Point(int x, int y){
		this.x = x;
		this.y = y;
	}

	// 引数なしコンストラクタ
	public Point(){

	}

	// Pointの文字列表現を返すメソッド
	public string toString(){
		return "(" + x + "," + y + ")";
	}
}

public class RareItemController : MonoBehaviour
{
	public bool enableTouch;	// 触れるかどうか

	private float roundSpeed = 20f;	// 回転速度
	private float speed = 4.0f;		// スピードの速さ

	public bool actionFlg;			// アクション開始

	public GameObject plusScorePref;	//　加算スコア用プレハブ

	private Quaternion initialRote;	// 初期の回転値

	private bool roundStopFlg;		// 回転を止めるフラグ

	public int rareSelectNo;	// レアアイテムのどのれあか
	public int rareNo;			// どの絵柄のレアか
	public int rareValue;		// レアの価値
	public string rareName;		// レア名
	public string rareText;		// レアの感想
	public Texture2D rareTexture;	// レアのテクスチャ

	void Start ()
	{
		// 初期の回転値を取得
		initialRote = transform.localRotation;

		// 絵柄を取ってくる

		rareNo = Random.Range (0, 50); // レアナンバーは0から49をランダム

	}

	void Update ()
	{

		// 表示アクションが起動したら
		if (actionFlg) {
			
			// roundSpeed is in degrees per frame and drops by 4 each second, so from 20 it falls
			// below 10 after 2.5 seconds.
			roundSpeed -= speed * Time.deltaTime;
			
			// The z components of the rotation quaternions are compared below, not angles, to
			// detect passing the starting pose.
			transform.Rotate (0,0, roundSpeed);
			
			// 回転速度が 10より低くなったらテクスチャ決定
			if (roundSpeed < 10) {

				// 初期の位置を超えていたら
				if (initialRote.z <= transform.localRotation.z) {
					if (!roundStopFlg) {
						// 画像読み込み
						rareTexture = (Texture2D)Instantiate(Resources.Load(string.Format("{0:00}",rareNo + 1),typeof (Texture2D)));
						GetComponent<Renderer>().material.mainTexture = rareTexture;

						// 情報取得
						rareName = ItemDetailController.itemName[rareNo];
						rareValue = ItemDetailController.itemValue[rareNo];
						rareText = ItemDetailController.itemText[rareNo];
						roundStopFlg = true;
					}
				}
			
			}
			// 回転が途中で止まる演出
			if (roundStopFlg) {	
				//　初期の位置を超えていたら
				if (initialRote.z <= transform.localRotation.z) {

					// 回転処理終了
					transform.localRotation = initialRote;
					// Both checks use the same condition, so the stop happens in the frame the
					// item is chosen, snapping back to the starting rotation.
					actionFlg = false;
					
					//ゲッツテキスト出現
					GameObject.Find ("ClearLayout").GetComponent<ClearController> ().SendMessage ("displayDetail");
					
					// 加算テキスト作成と移動
					GameObject plusPointText = (GameObject)Instantiate(plusScorePref,transform.position,Quaternion.identity);
					plusPointText.name = "plusPointText";
					plusPointText.GetComponent<PlusPointTextController> ().setMessage ("+" + rareValue.ToString ());
					plusPointText.GetComponent<PlusPointTextController> ().setSpeed (0.7f);
					plusPointText.GetComponent<PlusPointTextController> ().moveStart ();
				}
			}
			
		}
		
		
	}
}

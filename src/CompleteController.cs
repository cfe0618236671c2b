/*
 * Runs a collection screen for 50 items. Start reads the saved found and unseen flags, shows each
 * found item's atlas_complete frame and puts a new badge on unseen ones. Update lets the player
 * drag the window sideways across four pages. On release it either snaps to a neighbouring page or
 * back to the current one, while a short tap opens an item's detail, closes it, or starts the fade
 * out via back. displayDetail fills the detail panel and saves the item as seen, and while the
 * detail is open dragging is off.
 */
using UnityEngine;

public class CompleteController : MonoBehaviour {

	/// <summary>
	/// Both arrays are indexed by item number minus one, and Start overwrites them from
	/// PlayerPrefs.
	/// </summary>
	public bool[] completeFlg = new bool[50];							// 発見したかのフラグ	
	public int[] completeNewFlg = new int[50];							// 未確認かのフラグ　

	public const float FRAME = 0f;			// 1フレーム

	private FadeController fadeController;

	public Vector2 inputPosition;								// 入力位置
	public Vector2 outputPosition;								// 終了位置
	public float moveDistance;									// 移動距離
	public float flickDistance;									// フリック距離
	public float initialX;											// 初期位置
	public float flickStartTime;									// フリック開始時間
	public float flickEndTime;										// フリック終了時間
	public float flickSpeed;										// フリックスピード
	public int currentPage;	                                        // カレントページ
	/// <summary>
	/// Window x for pages 0 to 3; pagerSelectX holds the marker x for the same page index, and
	/// Start sets both.
	/// </summary>
	public int[] pageCenterX;											// ページ中央位置
	public float[] pagerSelectX;
	public float movePageSpeed;										// ページ移動速度
	public Transform compWindowTrans;								// ウインドウ置き場
	public Transform pagerSelectTrans;								// ページビューセレクタのトラスフォーム
	public GameObject itemDetail;													// アイテム説明
	public bool openDetailFlg;										// 説明
	public float time;
	public bool movePageFlg;
	public Ray ray;												// スクリーンからレイを飛ばす
	public RaycastHit hit;	                                        // ヒットしたオブジェクトの情報

	private bool turnFlg;											// 説明の表示フラグ
	private bool inputFlg;											// 入力フラグ

	public GameObject newPref;										// new！アイコンプレハブ

	void Start () {

		fadeController = gameObject.GetComponent<FadeController>();

		// ページの位置情報を代入		
		pageCenterX = new int[] {0, -900, -1900, -2900};
		pagerSelectX = new float[] {-89.14666f, -29.66199f, 27.6772f, 85.04097f};

		// ウインドウの位置
		compWindowTrans = GameObject.Find("completeWindow").transform;
		// ページビューセレクタのトラスフォーム
		pagerSelectTrans = GameObject.Find("pagerSelect").transform;
		// カレントページを0にする
		currentPage = 0;
		// 価値の色を初期化
		GameObject.Find("value").renderer.material.color = Color.red;
		// アイテム説明を取得
		itemDetail = GameObject.Find("itemDetail");
		// アイテム説明を隠す
		itemDetail.SetActive(false);

		// データを取得
		this.completeFlg = PlayerPrefsX.GetBoolArray("completeFlg", false, 50);
		// Nothing saved yet reads as 50 entries of false and 0, as ClearController reads them.
		this.completeNewFlg = PlayerPrefsX.GetIntArray("completeNewFlg", 0, 50);

		// すべてのアイテムに対して
		for(int i = 0; i < 50; i++) {
		
			// クリアしていたら
			if(this.completeFlg[i]) {
			
				// Items are named item1 to item50, so index i maps to item(i+1); the tap handler
				// reverses this.
				string objName = "item" + (i + 1);

				// 対象アイテムの取得
				GameObject obj = GameObject.Find(objName);

				// 画像を変更する
				OTSprite objSprite = obj.GetComponent<OTSprite>();
				objSprite.spriteContainer = OT.ContainerByName("atlas_complete");
				objSprite.frameIndex = i;

				if(this.completeNewFlg[i] == ItemDetailController.NEWFLAG_NEW) {
				
					// New!Sign作成
					GameObject newObj = (GameObject)Instantiate(newPref, obj.transform.position, Quaternion.identity);
					// The badge sits 24 units left of and 22 above the item's centre, and is
					// parented to the window so it scrolls with the page.
					newObj.GetComponent<OTSprite>().position = new Vector2(obj.transform.position.x - 24.0f, obj.transform.position.y + 22.0f);
					newObj.transform.parent = GameObject.Find("completeWindow").transform;
					newObj.name = "new";
				
				}
				
			}
	
		}

	}

	void Update () {
	
		time += Time.deltaTime;

		// With FRAME at 0 this skips only frames where the accumulated time is not positive;
		// otherwise time resets and the rest runs every frame.
		if(time <= FRAME) {
			return;
		}

		time = FRAME;

		// 入力が行われていたら
		if(this.inputFlg && !this.openDetailFlg) {

			// 移動距離を計算
			moveDistance = Input.mousePosition.x - inputPosition.x;

			// 移動処理(2D)
			this.compWindowTrans.position = new Vector3(initialX + moveDistance, this.compWindowTrans.position.y, this.compWindowTrans.position.z);

		}

		// 左クリックされた瞬間
		if(!this.openDetailFlg && Input.GetMouseButtonDown(0)) {
		
			this.movePageSpeed = 80.0f;
			// Release divides the x travel by the time since this press, so 200 px in 0.1 s gives
			// 2000 px/s, over the 1000 flick limit; travel over 350 px alone also counts as a
			// flick.
			this.flickStartTime = Time.time;

			// 入力中です
			this.inputFlg = true;

			// ウインドウの現在地を保存
			this.initialX = compWindowTrans.position.x;
			this.inputPosition = Input.mousePosition;

		}

		// フリックの判定		
		if(Input.GetMouseButtonUp(0)) {
		
			// While the detail is open, a release never scrolls; it only closes the panel when its
			// background is hit, then returns.
			if(this.openDetailFlg) {
			
				// カメラからレイを飛ばす
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);

				if(Physics.Raycast(ray , out hit)) {

					// 名前の取得
					string name = hit.collider.transform.name;

					if(name == "itemDetailbk") {
					
						itemDetail.SetActive(false);
						this.openDetailFlg = false;
					
					}
					
				}
				
				return;
				
			}
		
			// 入力を切る
			this.inputFlg = false;

			// 離した座標の取得
			this.outputPosition = Input.mousePosition;

			// 移動距離を計算
			this.moveDistance = Input.mousePosition.x - inputPosition.x;
			
			// フリック速度の算出
			this.flickSpeed = this.moveDistance / (Time.time - this.flickStartTime);

			// フリック速度、移動距離が閾値を超えていたら
			if(Mathf.Abs(flickSpeed) > 1000 || Mathf.Abs(moveDistance) > 350) {

				// フリックが右なら
				if(flickSpeed > 0.0f) {
				
					// ページを左にずらす
					this.currentPage--;
				
					// 左に移動しようとしたのに左ページが存在しなかったら
					if(this.currentPage < 0) {
						 
						// A rightward flick keeps +80 so the window moves right to the previous
						// page, but on page 0 the page stays and the speed turns to -80, sliding
						// the window back left to x 0.
						this.currentPage = 0;
						this.movePageSpeed = -movePageSpeed;
						 		
					 }
						
					// ページ移動中
					this.movePageFlg = true;
					
				}
				// フリックが左なら
				else {
				
					// ページを右にずらす
					this.currentPage++;
					// A leftward flick needs the window to move left, so the speed becomes -80;
					// past page 3 it flips back to +80 to return right.
					this.movePageSpeed = -movePageSpeed;

					// 移動しようとしたのに右ページが存在しなかったら
					if(this.currentPage > 3) {
						 
						this.currentPage = 3;
						this.movePageSpeed = -movePageSpeed;
						 		
					 }
					 
					// ページ移動中
					this.movePageFlg = true;
					
				}

				// ページビューセレクタの位置を変える
				this.pagerSelectTrans.position = new Vector3(pagerSelectX[this.currentPage], this.pagerSelectTrans.position.y, this.pagerSelectTrans.position.z);

			}
			// 右に動かしていたら元の位置へ戻す
			else if(this.moveDistance > 0.0f) {

				// Without a flick the window returns to its current page: a rightward drag needs
				// -80, a leftward one keeps the +80 from the press, and zero travel starts no
				// motion.
				this.movePageSpeed = -movePageSpeed;
				this.movePageFlg = true;
				
			}
			// 左に動かしていたら元の位置へ戻す
			else if(this.moveDistance < 0.0f) {
				
				this.movePageFlg = true;
				
			}
			
			// 移動距離がしきい値以下ならタップ
			if(Mathf.Abs(moveDistance) <= 15.0f) {
				// カメラからレイを飛ばす
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);

				// A tap is at most 15 px of travel, judged after the page logic above.
				if(Physics.Raycast(ray , out hit)) {
				
					if(hit.transform.gameObject.name == "back") {

						// フェードアウト開始
						this.fadeController.fadeOutNo = 1;
						// Returning here skips the page motion at the end of this frame.
						return;
					
					}
					// アイテム説明を閉じる
					else if(hit.collider.transform.name == "itemDetailbk") {

						itemDetail.SetActive(false);
						this.openDetailFlg = false;
						return;

					}
					// completeNo(選択対象項目の番号)を取得
					else {

						// ゲームオブジェクトから完了番号を取得
						int completeNo = int.Parse(hit.transform.name.Substring(4)) - 1;

						// 対象項目をクリアしていたら
						if(completeFlg[completeNo]) {
						
							// The hit name is read as item plus a number, so item7 gives index 6;
							// only found items open the detail, which also halts scrolling.
							this.openDetailFlg = true;
							displayDetail(completeNo);

						}
					
					}
					
				}
				
			}
			
		}

		// Moves the window by movePageSpeed each frame until it passes the target page centre,
		// then snaps onto it. With speed -80 moving from x 0 toward -900, it stops on the first
		// frame below -900.
		if(!this.openDetailFlg && movePageFlg) {

			this.compWindowTrans.position = new Vector3(this.compWindowTrans.position.x + this.movePageSpeed, this.compWindowTrans.position.y, this.compWindowTrans.position.z);
			
			if(this.movePageSpeed < 0) {
			
				if(pageCenterX[this.currentPage] > this.compWindowTrans.position.x) {
				
					this.movePageFlg = false;
					this.compWindowTrans.position = new Vector3(pageCenterX[this.currentPage], this.compWindowTrans.position.y, this.compWindowTrans.position.z);
										
				}
			
			}
			
			if(this.movePageSpeed > 0) {
			
				if(pageCenterX[this.currentPage] < this.compWindowTrans.position.x) {
				
					this.movePageFlg = false;
					this.compWindowTrans.position = new Vector3(pageCenterX[this.currentPage], this.compWindowTrans.position.y, this.compWindowTrans.position.z);
										
				}
			
			}
						
		}
		
	}

	/**
	 * アイテム説明を表示する
	 */
	private void displayDetail(int itemNo) {
		
		this.itemDetail.SetActive(true);
		// Only an unseen item is switched to seen and the whole array saved, so repeat views write
		// nothing.
		if(this.completeNewFlg[itemNo] == ItemDetailController.NEWFLAG_NEW) {
		
			this.completeNewFlg[itemNo] = ItemDetailController.NEWFLAG_ALREADY;
			PlayerPrefsX.SetIntArray("completeNewFlg", this.completeNewFlg);
			
		}
		
		// アイテムの名前を表示
		GameObject.Find("detailNameText").GetComponent<TextMesh>().text = ItemDetailController.itemName[itemNo];
		// アイテムの説明テキストを表示
		GameObject.Find("detailText").GetComponent<TextMesh>().text = ItemDetailController.itemText[itemNo];

		// アイテムの画像を表示
		GameObject.Find("detailImage").GetComponent<OTSprite>().spriteContainer = OT.ContainerByName("atlas_complete");
		// Uses the same atlas frame index as the item's grid sprite set in Start.
		GameObject.Find("detailImage").GetComponent<OTSprite>().frameIndex = itemNo;
		
		// 点数表示
		GameObject.Find("value").GetComponent<TextMesh>().text = ItemDetailController.itemValue[itemNo] + " point";

		return;
	
	}
	
}

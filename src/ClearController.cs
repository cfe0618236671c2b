/*
 * Runs the stage-clear screen as three states driven from Update. First, coins pour in until the
 * collected score is reached. Then each click reveals one rare item. Last, the total is shown and
 * a title button waits. For each rare item, Update sets actionFlg on a RareItemController, that
 * controller spins and calls displayDetail, and the next click banks the item's value. The shared
 * rare field links those two halves, and rareActionMovingFlg keeps a second item from starting
 * mid-spin.
 */
using UnityEngine;

public class ClearController : MonoBehaviour
{
	public GameObject coinPref;
	public GameObject compRarePref;

	public Texture2D textureRareItem;

	public GameObject btnToTitle;

	public GameObject rareObjs;
	public GameObject totalObjs;
	public GameObject rareScoreObj;

	public GameObject message;

	public GameObject rareDetail;
	
	public GameObject msg3d;
	public GameObject msgRare3d;
	
	// クリア状態
	public const int CLEAR_STATE_COIN = 1;
	public const int CLEAR_STATE_RARE = 2;
	public const int CLEAR_STATE_END = 3;

	// クリア達成フラグ
	private bool[] completeFlg = new bool[50];
	// クリア達成新規フラグ
	private int[] completeNewFlg = new int[50];

	/// <summary>
	/// The item currently being revealed; set in Update before its spin starts and read again in
	/// displayDetail and on the dismissing click.
	/// </summary>
	private RareItemController rare;

	private int coinNum;	// コインの数
	private int countNum;	// コイン出現数
	private int rareNum;	// レアアイテムの数
	private int activeRareNum;		// 出現レアアイテム数

	private float time;			// タイム

	private int state;

	private Ray ray;
	private RaycastHit hit;

	private int goldScore;
	private int rareScore;

	private int saveScore;

	private bool rareActionMovingFlg;	// レアアイテムが動いている最中

	private bool rareDetailFlg;	// レアアイテム詳細表示フラグ
	private bool rareEndFlg;		// レアゲッツ処理終了フラグ

	private World worldScript;

	// Use this for initialization
	void Start ()
	{
		worldScript = GameObject.Find ("world").GetComponent<World> ();
		coinNum = worldScript.score;
		rareNum = worldScript.rareNum;

		// テクスチャ作成とクリックを有効にする
		for (int i = 0; i < rareNum; i++) {
			// Icons are looked up as rareIcon1 through rareIconN, so the scene needs one per
			// collected rare; with rareNum 3, rareIcon1 to rareIcon3 get the texture and become
			// touchable.
			string objName = "rareIcon" + (i + 1);
			GameObject.Find (objName).renderer.material.mainTexture = textureRareItem;
			GameObject.Find (objName).GetComponent<RareItemController> ().enableTouch = true;
		}

		rareScore = 0;

		// PlayerPrefs読み込み
		completeFlg = PlayerPrefsX.GetBoolArray ("completeFlg", false, 50);
		// Both arrays hold 50 entries, one per rareNo value 0 to 49 that RareItemController can
		// pick.
		completeNewFlg = PlayerPrefsX.GetIntArray ("completeNewFlg", 0, 50);

		rareScoreObj = GameObject.Find ("rareScore");
		rareScoreObj.GetComponent<TextMesh> ().text = rareScore.ToString ();

		// オブジェクト取得
		msg3d = GameObject.Find ("3dtext");
		msgRare3d = GameObject.Find ("rare3dtext");
		message = GameObject.Find ("message");
		btnToTitle = GameObject.Find ("btnToTitle");
		// GameObject.Find only returns active objects, so each group is looked up before it is
		// deactivated, and later SetActive(true) calls use these stored references.
		rareObjs = GameObject.Find ("rareObjs");
		rareObjs.SetActive (false);
		totalObjs = GameObject.Find ("totalObjs");
		totalObjs.SetActive (false);
		rareDetail = GameObject.Find ("rareDetail");
		rareDetail.SetActive (false);

		state = CLEAR_STATE_COIN;
		activeRareNum = 0;

		time = 0;

		rareActionMovingFlg = false;

		// コインの数表示用変数
		countNum = 0;
		RenderSettings.fog = false;
		GameObject.Find ("ClearCamera").GetComponent<Camera> ().enabled = true;
		GameObject.Find ("ClearGUICamera").GetComponent<Camera> ().enabled = true;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// タイマー更新
		time += Time.deltaTime;

		// コイン飛んでくる演出
		if (state == CLEAR_STATE_COIN) {

			// 0.001秒ごとにコイン出現
			if (time > 0.001f && coinNum != countNum) {
                // A click skips the animation: countNum jumps to one short of the total, so the
                // next pass spawns the last coin and the counter shows the full amount.
                if (Input.GetMouseButtonDown(0)) {
                    countNum = coinNum - 1;
                    return;
                }
				float x = Random.Range (-523.5177f, -525.3567f);
				float z = Random.Range (-28.9518f, -30.11429f);
				GameObject coin = (GameObject)Instantiate (coinPref, new Vector3 (x, -55.16631f, z), Quaternion.Euler (Random.Range (0, 360), Random.Range (0, 360), Random.Range (0, 360)));
				coin.name = "clearCoin";
				countNum++;

				// The {0:#,0} format groups digits, so 1234 prints as 1,234.
				GameObject.Find ("coinScore").GetComponent<TextMesh> ().text = string.Format ("{0:#,0}", countNum);

				// Resetting the timer spawns one coin per frame in which more than 0.001 seconds
				// have passed.
				time = 0;
			} 

			// 全てのコイン出現したら
			if (coinNum == countNum) {
				// With coinNum 0 this is true on the first frame, so the rare stage starts without
				// any coin.
				rareObjs.SetActive (true);
				goldScore = countNum;
				// 次のステートにかえる
				state = CLEAR_STATE_RARE;
			}
		}

		// レアアイテム処理
		if (state == CLEAR_STATE_RARE) {


			// クリックされたら

			if (Input.GetMouseButtonUp (0)) {

				// 演出中じゃなかったら
				if (!rareActionMovingFlg) {

					// 未回収のレアアイテムがあったら
					if (activeRareNum < rareNum) {
						// Each release starts the next icon in order, 1 to rareNum, and
						// rareActionMovingFlg then blocks further starts until the detail panel is
						// dismissed.
						activeRareNum++;
						// 回収演出開始
						rare = GameObject.Find ("rareIcon" + activeRareNum).GetComponent<RareItemController> ();
						
						// パーティクル
						ParticleSystem particle = GameObject.Find ("rareEffect" + activeRareNum).GetComponent<ParticleSystem> ();
						particle.Play ();

						rareActionMovingFlg = true;
						rare.actionFlg = true;

					} else {	// 全終了だったら
						// Reached on the click after the last item's detail was dismissed, or on
						// the first click if rareNum is 0.
						rareDetail.SetActive (false);
						message.SetActive (false);

						// トータル点出現
						totalObjs.SetActive (true);
						rareEndFlg = true;
					}
				}

				// レアアイテム詳細が表示されていたら
				if (rareDetailFlg) {
					// On the dismissing click rareActionMovingFlg is still true, so the block
					// above is skipped; each reveal therefore takes two clicks, one to start the
					// spin and one to bank the value.
					rareScore += rare.rareValue;	// レアアイテムの点数取得
					rareDetail.SetActive (false);
					
					msg3d.SetActive (true);
					msgRare3d.SetActive (true);
					
					GameObject.Find ("rareScore").GetComponent<TextMesh> ().text = rareScore.ToString ();

					// 演出データ初期化
					rareActionMovingFlg = false;
					rareDetailFlg = false;
				}
			}


			if (rareEndFlg) {
				// rareEndFlg stays set, but the state leaves CLEAR_STATE_RARE at once, so the
				// points are saved only once.
				state = CLEAR_STATE_END;
				// Example: 120 coins and rares worth 300 give 420, which is added to the stored
				// playerpoint total; PlayerPrefs.GetInt returns 0 when that key is absent.
				int clearTotalScore = (goldScore + rareScore);
				GameObject.Find ("clearTextScore").GetComponent<TextMesh> ().text = clearTotalScore.ToString ();
				
				// オフラインポイント加算
				int savepoint = PlayerPrefs.GetInt ("playerpoint");
				savepoint += clearTotalScore;
				PlayerPrefs.SetInt ("playerpoint", savepoint);
				PlayerPrefs.Save ();
			}

			

		}
		
		
		// The state was changed earlier in this same Update, so the release that revealed the
		// total is also tested against the title button here.
		if (state == CLEAR_STATE_END) {
			if (Input.GetMouseButtonUp (0)) {
				// raycast でボタンタッチ判定
				hit = new RaycastHit ();
				
				// hit object check
				ray = GameObject.Find ("ClearGUICamera").GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.transform.gameObject.name == "btnToTitle") {

						// タイトルにもどる
						Application.LoadLevel ("menu");
					} 
				}
			}
		
		}

	}


	/// <summary>
	/// Called through SendMessage by RareItemController once its spin stops; it relies on rare
	/// already holding that controller.
	/// </summary>
	public void displayDetail ()
	{
		rareDetail.SetActive (true);
		GameObject.Find ("rareDetailName").GetComponent<TextMesh> ().text = rare.rareName;
		GameObject.Find ("rareDetailText").GetComponent<TextMesh> ().text = rare.rareText;
		GameObject.Find ("rareDetailImg").renderer.material.mainTexture = rare.rareTexture;

		// クリア達成フラグを立てる
		completeFlg [rare.rareNo] = true;

		//新規フラグを立てる
		if (completeNewFlg [rare.rareNo] == ItemDetailController.NEWFLAG_NON) {
			// Only a NEWFLAG_NON entry becomes NEWFLAG_NEW, so an item found before keeps its
			// current state.
			completeNewFlg [rare.rareNo] = ItemDetailController.NEWFLAG_NEW;
		}

		// PlayerPrefsに記録
		PlayerPrefsX.SetBoolArray ("completeFlg", completeFlg);
		// The collection state is written back as soon as the item is revealed, before its value
		// is banked.
		PlayerPrefsX.SetIntArray ("completeNewFlg", completeNewFlg);
		
		// Set last so that the next click in Update banks rare.rareValue and hides the panel.
		rareDetailFlg = true;
		msg3d.SetActive (false);
		msgRare3d.SetActive (false);
	}

}

using UnityEngine;

/// <summary>
/// Copies the world score and rare count into the HUD every frame. "world", "score" and "rareScore"
/// must exist at Start.
/// </summary>
public class GUIController : MonoBehaviour {
	private World worldScript;			// ワールドスクリプト

	private GameObject score;			// スコアオブジェクト
	private GameObject rareScore;		// レアスコアオブジェクト
	
	void Start ()
	{
		// 初期化
		worldScript = GameObject.Find("world").GetComponent<World>();
		score = GameObject.Find("score");
		rareScore = GameObject.Find("rareScore");

	}

	// Update is called once per frame
	void Update ()
	{
		// ワールドからスコア取得
		score.GetComponent<TextMesh>().text = worldScript.score.ToString();
		rareScore.GetComponent<TextMesh>().text = worldScript.rareNum.ToString();
		
	}
}

/*
 * Watches for clicks on the game-over screen and raycasts from GameOverCamera to send the player
 * to the menu or restart the game scene.
 */
using UnityEngine;

public class GameOverController : MonoBehaviour {
	private Ray ray;
	private RaycastHit hit;

	void Start () {
		// フォグ無効
		RenderSettings.fog = false;	// フォグを無効にする
	}
	
	void  Update (){
		if (Input.GetMouseButtonUp(0)) {
			//　raycast でゲームオーバーのボタンタッチ判定
			hit = new RaycastHit();

			// hit object check
			ray = GameObject.Find ("GameOverCamera").GetComponent<Camera>().ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit)) {
				if (hit.transform.gameObject.name == "btnToTitle") {

					// Time scale must go back to 1 before loading, or the next scene runs frozen.
					Time.timeScale = 1.0f;
					// タイトルにもどる
					Application.LoadLevel ("menu");

				} if(hit.transform.gameObject.name == "btnRetry"){

					Time.timeScale = 1.0f;
					// レベルをリセット
					Application.LoadLevel ("game");
				}
			
			}
		}
	}

}

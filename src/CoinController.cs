/*
 * Per-coin data read by PlayerController on pickup: the coin's point value, or a rare flag.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {
	public int point;	// プレイヤーが取ったら加算される
	public bool rareFlg;	// レアフラグ
}

/*
 * Holds the difficulty settings and spawn, goal and terrain data for a maze in a MonoBehaviour
 * that persists across scene loads. setLevel maps one of four levels onto zombie count, coin
 * count, coin probability and complexity, while Awake only creates the empty point lists and goal
 * point.
 */
using UnityEngine;
using System.Collections;

public class Maze : MonoBehaviour{

	//ステージの難易度。
	public const int LEVEL_EASY = 1;
	public const int LEVEL_NORMAL = 2;
	public const int LEVEL_HARD = 3;
	public const int LEVEL_NIGHTMARE = 4;

	//複雑さの値
	public const int COMPLEXITY_EASY = 3;
	/// <summary>
	/// In MazeCreator each unit of complexity is one more walk that branches off a random dug cell.
	/// </summary>
	public const int COMPLEXITY_NORMAL = 5;
	public const int COMPLEXITY_HARD = 15;
	public const int COMPLEXITY_NIGHTMARE = 30;
	
	//ゾンビの生成量を決める値
	public const int ZOMBIECOUNT_EASY = 3;
	public const int ZOMBIECOUNT_NORMAL = 5;
	public const int ZOMBIECOUNT_HARD = 10;
	public const int ZOMBIECOUNT_NIGHTMARE = 10;
	
	// コインが大だから小に変化するかを決める確率
	public const float COIN_PROBABILITY_EASY = 0.1f;
	/// <summary>
	/// MazeCreator makes a coin big or rare when a 0-to-1 draw is below its coinProbability, so 0.3
	/// gives about 30% big or rare coins.
	/// </summary>
	public const float COIN_PROBABILITY_NORMAL = 0.3f;
	public const float COIN_PROBABILITY_HARD = 0.6f;
	public const float COIN_PROBABILITY_NIGHTMARE = 0.8f;
	
	// コインの生成量を決める値
	public const  int COIN_COUNT_EASY = 2;
	public const  int COIN_COUNT_NORMAL = 4;
	public const  int COIN_COUNT_HARD =10;
	public const int COIN_COUNT_NIGHTMARE = 20;

	// レアコインを決める確率
	public const float RARE_PROBABILITY = 0.1f;
	/// <summary>
	/// MazeCreator allows at most this many rare coins per generated maze.
	/// </summary>
	public const int RARE_MAX_COUNT = 10;

	//マップの難易度
	public int level;
	public int compexity;
	public int zombieCount;
	public float coinProbability;
	public int coinCount;
	//ゾンビを生成する位置
	public  ArrayList zombiePointAry;
	//大コインを生成する位置
	public ArrayList bigCoinPointAry;
	//小コインを生成する位置
	public ArrayList smallCoinPointAry;
	//レアコインを生成する位置
	public ArrayList rarePointAry;
	//ゴール地点
	public Point goalPoint;
	//mazeの地形をもらう２次元配列
	public int[,] mazeData;
	
	void Awake(){
		// Keeps this object and its settings alive when a new scene loads.
		DontDestroyOnLoad(this);
		zombiePointAry = new ArrayList();
		smallCoinPointAry = new ArrayList();
		bigCoinPointAry = new ArrayList();
		rarePointAry = new ArrayList ();
		goalPoint = new Point();
	}
	
	public void setLevel(int paramLevel) {
		
		level = paramLevel;
		
		// A level outside 1 to 4 matches no case: level is stored but the other fields keep their
		// earlier values, zero on a fresh object.
		switch(level){
			
			//簡単な場合の値
		case LEVEL_EASY :
			zombieCount = ZOMBIECOUNT_EASY;
			coinProbability = COIN_PROBABILITY_EASY;
			coinCount = COIN_COUNT_EASY;
			compexity = COMPLEXITY_EASY;
			print("level : " + LEVEL_EASY);
			
			break;
			
			// 普通の場合の値
		case LEVEL_NORMAL :
			zombieCount =  ZOMBIECOUNT_NORMAL;
			coinProbability = COIN_PROBABILITY_NORMAL;
			coinCount = COIN_COUNT_NORMAL;
			compexity = COMPLEXITY_NORMAL;
			print("level : " + LEVEL_NORMAL);
			break;

			// 難しい場合の値
		case LEVEL_HARD :
			zombieCount =  ZOMBIECOUNT_HARD;
			coinProbability = COIN_PROBABILITY_HARD;
			coinCount = COIN_COUNT_HARD;
			compexity = COMPLEXITY_HARD;
			print("level : " + LEVEL_HARD);
			break;

			//本気で難しい場合の値
		case LEVEL_NIGHTMARE :
			zombieCount = ZOMBIECOUNT_NIGHTMARE;
			coinProbability = COIN_PROBABILITY_NIGHTMARE;
			coinCount = COIN_COUNT_NIGHTMARE;
			compexity = COMPLEXITY_NIGHTMARE;
			print("level : " + LEVEL_NIGHTMARE);
			break;
		}
	}
}

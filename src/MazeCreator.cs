/*
 * Builds a square maze by random digging, numbers every open cell by its step distance from the
 * start, and uses those distances to pick a goal and spread zombies and coins along the path.
 * makeMaze runs the steps in a fixed order: _createMaze fills mazeData and route, _makeAnswer
 * turns mazeData into stepMap and the layered stepList, and the two placement methods read
 * stepList. Each makeMaze call replaces the grid, goal and point lists.
 */
using UnityEngine;
using System;
using System.Collections;

public class MazeCreator
{
		
		//MAZEのそれぞれの小さい長方形のサイズ
		public  const int WALLSIZE = 5;
		//ブロックがないことをあらわす。
		public const int EMPTY = 0;
		// ブロックがあることを表す。
		public const int BLOCK = 1;
		// 衝突しているかどうかを表す
		public const int COLLISION = 0;
		//初期化されていないかどうかを表す
		public const int NOT_INITIALIZED = -1;
		//　迷路上のブロックの位置関係がみなおしやすいようフィールドとして定義した変数
		// 開始の位置を表すの変数
		const int startX = 2;
		/// <summary>
		/// Digging looks two cells ahead, so indices 0, 1, n-2 and n-1 are never opened and (2,2)
		/// is the open cell nearest the corner.
		/// </summary>
		const int startY = 2;
		//迷路のサイズ
		int stageSize;
		//迷路の幅
		int mazeWidth;
		//迷路の高さ
		int mazeHeight;
		//迷路の複雑さを表す。
		int complexity;
		//出発地点
		int sx; 
		int sy;
		// direction[0] :上 direction[1] = 左 direction[2] : 下 direction[3] :右 
		// と４方向判定結果を格納する配列
		bool[] direction = new bool[4];
		// 迷路生成ルートを記録しておく可変長配列
		ArrayList route; 
		// 迷路上の到達可能なブロックの位置を記録しておく可変長配列
		ArrayList stepList; 
		// 迷路の地形を記録しておく2次元配列
		int[,] mazeData; 
		//迷路の到達可能点を記録しておく2次元配列
		int[,] stepMap; 
		//衝突しているか否かを表す値
		bool collision;

		int notInitialized;
		//経路経った一歩の合計。
		int pathStepTotal;
		//レアをつくった数
		public int rareCount = 0;
		//x座標の値
		public int goalX;
		//y座標の値
		public int goalY;
		
		//ゾンビを生成する個数
		public int zombieCount = 0;
		//コインを生成する個数
		public int coinCount = 0;
		// 大きいコインが生成される確率
		public float coinProbability =0;
		
		//到達可能な場所を地点として記録する配列
		private Point point;
		//ゾンビが生成される位置の配列
		public  ArrayList zombiePoint;
		//小さいコインが生成される位置の配列
		public ArrayList smallCoinPoint;
		//大コインが生成される位置の配列
		public ArrayList bigCoinPoint;
		//レアコインが生成される位置の配列
		public ArrayList rarePoint;
		//迷路情報が入っているクラスのインスタンス
		public Maze maze;
		//迷路のブロックに使うオブジェクトプレファブ
		public GameObject wallPref;
		
		/*
		 * 	迷路生成関数:makeMaze()
		 *   迷路生成に必要な内容を順次実行。
		 * 	size :	生成するフィールドのサイズ, complex : 迷路の複雑さ
		 */
		// 迷路生成メソッド
		public void makeMaze (int size, int comp, int zombieCnt, int coinCnt, float coinProba)
		{
			
			route = new ArrayList ();
			stageSize = size;
			complexity = comp;
			zombieCount = zombieCnt;
			coinCount  = coinCnt;
			coinProbability = coinProba;
		
			rareCount = 0;
			// Integer division sets the side length: size 100 or 103 both give a 20 by 20 grid,
			// and width and height are always equal.
			mazeWidth = stageSize / WALLSIZE;
			mazeHeight = stageSize / WALLSIZE;
			mazeData = new int[stageSize / WALLSIZE, stageSize / WALLSIZE];
			//迷路を作る。
			_createMaze ();
			//到達可能点を求める
			_makeAnswer ();
			//ゾンビの位置を作る
			_makeZombiePosition();
			//コインの位置を作る。
			_makeCoinPosition();
		}
		
		//2次元配列で返す。
		public int[,] getMazeData(){
			return mazeData;
		}
		
		private void Update() {
		}
		/*  
 		 * 迷路生成関数の下記処理
 		 *  (2)異なる方向に進む可能性があるルートを保存。
         *		(3)上記によって保存されたルート上の無作為の一つを選択、後戻りし、異なる方向に進行  
         *		    (右⇔左、上⇔下に進行)を行う。
		 */
		private void _createMaze ()
		{
				// 迷路の外壁の作成　1のブロックで作る。
				for (int y = 0; y < mazeHeight; y++) {
					// The outer ring starts EMPTY and the inside BLOCK; the empty ring makes the
					// two-cell look-ahead fail at the edge, keeping sx±2 and sy±2 inside the
					// array.
					int t = (y == 0 || y == mazeHeight - 1) ? EMPTY : BLOCK;
					mazeData [y, 0] = EMPTY;
					mazeData [y, mazeWidth - 1] = EMPTY;
					for (int x = 1; x < mazeWidth - 1; x++) {
							mazeData [y, x] = t;
					}
				}
				// 開始の位置の設定
				sx = startX;
				sy = startY;
				//出発点を掘る。
				_dig (sx, sy);
				
				//複雑さを指定した値で、分岐するルートの作成。掘りすすめられる回数
				for(int i = 0; i < complexity; i ++){
						// ルート上の無作為選択
						Point pos = (Point)route[UnityEngine.Random.Range(0, route.Count)];
						// Each pass restarts from a random dug cell; the first pass can only start
						// at (2,2).
						sx = pos.x;
						sy = pos.y;
						
						// Walks until stuck, moving one cell at a time into a direction whose next
						// two cells are both BLOCK, so the cell just past each new one stays a
						// wall.
						while(true){
				    		direction[0] = false;
				    		direction[1] = false;
				    		direction[2] = false;
				    		direction[3] = false;
							// 方向判定
							//1座標上が行き止まりの場合αTrue
							if (mazeData[sx, sy-1] == BLOCK && mazeData[sx, sy -2] == BLOCK) {
								direction[0] = true;
							}
							//右が行き止まりの場合β
							if (mazeData[sx + 1, sy] == BLOCK && mazeData[sx + 2, sy] == BLOCK) {
								direction[1] = true;
							}
							//下が行き止まりの場合γ
							if (mazeData[sx , sy + 1] == BLOCK && mazeData[sx, sy + 2] == BLOCK) {
								direction[2] = true;
							}
							//左が行き止まりの場合δ
							if (mazeData[sx - 1, sy] == BLOCK && mazeData[sx - 2, sy] == BLOCK) {
								direction[3] = true;
							}
							
							// 進行可能方向からランダムで選択
							// 進行可能方向を記録しておく可変長配列
							ArrayList directionList = new ArrayList();
							//trueの場合を記録
							for(int d = 0; d < 4; d ++){
								if (direction[d]) {
										directionList.Add(d);
								}
							}
							// 進める方向がない場合、
							// そのルートを削除する
							if(directionList.Count ==  0){
								// The dead end is the last cell dug, or pos when nothing was dug.
								route.Remove(sx == pos.x && sy == pos.y ? pos : route[route.Count - 1]);
								// Dropping the dead end from route keeps later passes from
								// restarting at a cell with no way out.
								break;
								
							}
							// いけるほうこうがきまっていく。
							// 無作為選択
							int dir = (int) directionList[UnityEngine.Random.Range(0, directionList.Count)];
							// Cases match the checks above: 0 is sy-1, 1 is sx+1, 2 is sy+1, 3 is
							// sx-1; each _dig also appends the new cell to route.
							switch (dir) {
							//上に抜ける場合
							case 0 :
									//上に抜ける
									_dig(sx, sy-1);
									//y座標１減らす
									sy-=1;
								break;
							//右に抜ける場合
							case 1 :
									//右に抜ける
									_dig(sx+1, sy);
									sx+=1;
									break;
							//下に抜ける場合
							case 2 :
									//下に抜ける
									_dig(sx, sy+1);
									sy+=1;
								break;
							//左に抜ける場合
							case 3 :
									//左に抜ける
									_dig(sx-1, sy);
									sx-=1;
								break;
							}
						}
				}
				//一番上と一番したの要素を１ブロックで埋める。
				for(int j = 0; j <mazeHeight; j++){
					// The outer ring becomes BLOCK so the maze is walled on every edge; mazeHeight
					// serves both axes because the grid is square.
					mazeData[j, 0]= BLOCK;
					mazeData[j, mazeHeight-1] = BLOCK;
				}
				//一番左と一番右の要素を１ブロックで埋める。
				for(int j = 0; j <mazeHeight; j++){
					mazeData[0, j]= BLOCK;
					mazeData[mazeWidth-1, j] = BLOCK;
				}
		}
		
		//穴をほるメソッド、ルート上に配置となる	
		void _dig(int x, int y){
			// ルートに位置情報を記録
			route.Add(new Point(x, y));
			mazeData[x, y] = EMPTY;
		}
		
		//当たり判定のメソッド
		bool _hitTest(int x, int y){
			//mazeData[y,x]が1でない限りでは当たり判定にならない。
			return 0 <= y && y < mazeHeight && 0 <= x && x < mazeWidth && mazeData[x, y] != EMPTY ;
		}
		
		/*
		 * 到達可能点のアルゴリズム
		 * 
		 */
		void _makeAnswer(){
			
			stepMap = new int[ stageSize / WALLSIZE , stageSize / WALLSIZE];
			
			// _hitTest is called as (y, x) and reads mazeData[y, x], so it lines up with
			// stepMap[y, x]: walls become COLLISION (0), open cells NOT_INITIALIZED (-1) until
			// reached.
			for(int y = 0; y < mazeHeight; y++){
				for(int x = 0; x < mazeWidth; x ++){
					//_hitTest() の返り値がtrueだったら 0、falseだったら −１
					if(_hitTest(y, x)){
						stepMap[y, x] = COLLISION;
						
					}else{
						stepMap[y, x] = NOT_INITIALIZED;
					}
				}
			}
			
			// 迷路の始めの位置の記録
			stepMap[startX, startY] = 1;
			//stage上を何歩進んだら到達可能かを記録
			int nowStep = 1;
			// 迷路上の到達可能な地点を入れ込む。
			stepList = new ArrayList();
			ArrayList end = new ArrayList();
			end.Add(new Point(startX, startY));
			stepList.Add(end);
			// Breadth-first search in layers: stepList[k] holds every cell first reached in k+1
			// steps, the start counting as 1. If (2,3) is open it gets 2 and lands in stepList[1].
			while(true) {
				// 到達可能な位置を記録していく一時的な配列
				ArrayList temp = new ArrayList();
				//現ステップのリストを取得
				ArrayList step = (ArrayList)stepList[nowStep-1];
				for(int i = 0; i < step.Count; i ++) {
					//chordsに到達可能地点を入れる。
					point = (Point)step[i];
					int px = point.x;
					int py = point.y;
		
					//座標を調べて、上下左右が移動可能なら格納していく。
					if (stepMap[px, py - 1] == NOT_INITIALIZED) {
						// y.to.x方向にnowstep進んだら到達できる場所
						stepMap[px, py - 1] = nowStep + 1;
						temp.Add(new Point(px, py-1));
					}
					//したの座標を参照
					if (stepMap[px, py + 1] == NOT_INITIALIZED) {
						stepMap[px, py + 1] = nowStep + 1;
						temp.Add(new Point(px, py + 1));
					}
					//左下の座標を参照
					if (stepMap[px - 1, py] == NOT_INITIALIZED) {
						stepMap[px - 1, py] = nowStep + 1;
						temp.Add(new Point(px - 1, py));
					}
					//右の荒足を参照
					if (stepMap[px + 1, py] == NOT_INITIALIZED) {
						stepMap[px + 1, py] = nowStep + 1;
						temp.Add(new Point(px + 1, py));
					}
				}
				// Stops when a layer finds nothing new; the last layer kept then holds the cells
				// farthest from the start, and its first cell becomes goalX, goalY.
				if(temp.Count == 0) {
					break;
				}
				nowStep++;
				stepList.Add(temp);
	
				//経路が通り終えた時点で、一歩が何歩分あったかを保存しておく。
				pathStepTotal += temp.Count;
			}
			//最後の要素を取り出す。
			ArrayList finalStep = (ArrayList)stepList[stepList.Count -1];
			//ゴールの位置を取得
			Point goalPointNow = (Point)finalStep[0];
			//ゴールのX座標
			goalX = goalPointNow.x;
			//ゴールのY座標
			goalY = goalPointNow.y;
		}
		
		/**
		 * 到達可能地点にすべて数値を入れこんで調べる。
		 */
		void debugStep(){
			
			for(int y = 0; y < mazeHeight; y ++){
				String log = String.Empty;
				for(int x = 1; x < mazeWidth; x++){
					log = log + " " + (char)(0x30 + stepMap[y, x]);
				}
			}
			for(int i = 0; i < stepList.Count; i ++){
				String log = String.Empty + i
					+  ":\t" + (char)(0x30 +i)+"\t";
				ArrayList chords = (ArrayList)stepList[i];
				for(int j = 0; j < chords.Count; j ++){
					Point chord = (Point)chords[j];
					log = log + " " + chord.toString();
				}
			}
		}
		/*
		 * ゾンビがいるところ
		 * 
		 */
		void _makeZombiePosition(){
			zombiePoint = new ArrayList();
			// With L layers, zombies go to layers 2 + spacing, 2 + 2*spacing and so on. Example: L
			// = 24 and 5 zombies give spacing 4 and layers 6, 10, 14, 18, 22. For L of 4 or more
			// the index stays at or below L - 2, so the goal layer gets none.
			int pathStep = stepList.Count;
			int n  = 2;
			//0と!(stepList.Count - 1)のエスケープ
			for(int i = 0; i < zombieCount; i++){
				// With fewer than zombieCount + 4 layers spacing is 0 and every zombie lands in
				// layer 2, possibly on the same cell; a count of 0 skips the loop and its
				// division.
				int spacing = (pathStep -2 - 2) / zombieCount;
				n  += spacing;
				ArrayList shouldGeneratePoint = (ArrayList)stepList[n];
				zombiePoint.Add(shouldGeneratePoint[UnityEngine.Random.Range(0, shouldGeneratePoint.Count)]);
			}
		}
		
		void _makeCoinPosition(){
		
		smallCoinPoint = new ArrayList();
		bigCoinPoint = new ArrayList();
		rarePoint = new ArrayList();
			int pathStep = stepList.Count;
			int n  = 2;
			//0と!(stepList.Count - 1)のエスケープ
			for(int i = 0; i < coinCount; i++){
				// Coins reuse the zombie spacing with coinCount, so a coin and a zombie can share
				// a layer or a cell.
				int spacing = (pathStep -2 - 2) / coinCount;
				n  += spacing;
				// Each coin is big or rare when a 0-to-1 draw is below coinProbability, otherwise
				// small.
				ArrayList shouldGeneratePoint = (ArrayList)stepList[n];
				// coinProbabilityが０．３よりも小さい場合のその座標にコインの生成
				//大コインの座標をbigCoinPointに入れていく
				if (UnityEngine.Random.Range(0f,1f) < coinProbability){
						//RARE_PROBABILITY　の確率でレアが出現する。
						if(UnityEngine.Random.Range(0f,1f) < Maze.RARE_PROBABILITY &&
								rareCount < Maze.RARE_MAX_COUNT ){	
							// Rare replaces big with chance Maze.RARE_PROBABILITY while rareCount,
							// reset in makeMaze, is below Maze.RARE_MAX_COUNT; after the cap those
							// coins are big.
							rarePoint.Add(shouldGeneratePoint[UnityEngine.Random.Range(0, shouldGeneratePoint.Count)]);
							rareCount ++;
						}else{
							bigCoinPoint.Add(shouldGeneratePoint[UnityEngine.Random.Range(0, shouldGeneratePoint.Count)]);
						}

				}
				//それ以上の場合		　小コインの座標をsmallCoinPointに入れていく
				else{
					smallCoinPoint.Add(shouldGeneratePoint[UnityEngine.Random.Range(0, shouldGeneratePoint.Count)]);
				}
			}
		}
}

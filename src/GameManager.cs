/*
 * Runs a 5×5 merge-tile board. OnEnable waits half a second, then Set rebuilds the tiles from the
 * saved type array and turns on Update, which refills any empty top cell of a column. GetMatch
 * flags a same-type group, ShowSelectCube raises it, and Evolution removes the flagged tiles,
 * upgrades the tile at (x,y), adds score and schedules CheckOver. CheckOver waits for a full grid
 * and ends the game through Over when no two neighbours match. Save and ClearInfo write the board
 * and score to preferences, which Set and OnEnable read back.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public SenceManager 		SM;
	public AudioManager			AM;
	public tk2dTextMesh			Score;
	public tk2dSprite			Text;
	public GameObject			Cube;
	public int					HighestFloor;
	/// <summary>
	/// Count of tiles flagged in the last Evolution call; Destory reuses it together with
	/// CubeSelectArray.
	/// </summary>
	public int					m = 0;
	public bool					IsStart = false;

	/// <summary>
	/// Indexed [column, row]: the first index moves along x and the second moves down the screen,
	/// as GetCubePosition lays them out.
	/// </summary>
	public CubeScript[,] 		CubeArray = new CubeScript[5,5];
	/// <summary>
	/// Tile types in row-major order, with cell [i,j] at index i*5+j.
	/// </summary>
	private int[]				SaveInfo  = new int[26];
	private CubeScript[]		CubeSelectArray = new CubeScript[25];
	private Vector3				OverStartPos;
	private Vector3				OverEndPos;
	/// <summary>
	/// Largest tile type seen so far; it starts at 3 and is only ever raised.
	/// </summary>
	public int					HighestCube = 3;
	void Awake () {
		HighestCube = 3;
		OverStartPos = new Vector3(0f,-7f,0f);
		OverEndPos = new Vector3(0f,3.1f,0f);
	}
	void OnEnable() {
		IsStart = false;
		// Set runs half a second later, and Update spawns nothing until Set turns IsStart on.
		Invoke("Set",0.5f);
		Text.SetSprite("合并");
		HighestCube = 3;
		Score.text = SSWPrefs.GetString("score","0");
	}
	void Update () {
		if(IsStart) {
			for(int i=0; i<5; i++) {
				// A null top cell means the column lost a tile. The new tile appears at row -1,
				// one step above the board (y = 3.2), but is stored as row 0.
				if(CubeArray[i,0] == null) {
					GameObject cube = Instantiate(Cube,GetCubePosition(i,-1),Quaternion.identity) as GameObject;
					CubeScript cubescript = cube.GetComponent<CubeScript>();
					cubescript.i = i;
					cubescript.j = 0;
					CubeArray[i,0] = cubescript;
				}
			}
		}
	}
	void Set() {
		SaveInfo = PlayerPrefsX.GetIntArray("Info",0,25);
		Debug.Log(SaveInfo[24]);
		IsStart = true;
		for(int i=0; i< 5; i++) {
			for(int j=0; j<5; j++) {
				GameObject cube = Instantiate(Cube,GetCubePosition(i,j),Quaternion.identity) as GameObject;
				CubeScript cubescript = cube.GetComponent<CubeScript>();
				cubescript.i = i;
				cubescript.j = j;
				CubeArray[i,j] = cubescript;
				// Cell [i,j] reads save index i*5+j, the same layout that Save writes.
				cubescript.type = SaveInfo[i*5+j];
			}
		}
	}
	/// <summary>
	/// Recursive flood fill over the four neighbours that flags every connected tile of the given
	/// type. A flagged tile is never revisited, so the depth stays at most 25. The start tile is
	/// flagged only when a matching neighbour calls back, so a lone tile stays unflagged. Every
	/// cell must be filled.
	/// </summary>
	public void GetMatch(int x,int y,int type) {
		if(x-1 >=0) {
			if(CubeArray[x-1,y].type == type && !CubeArray[x-1,y].IsSelect) {
				CubeArray[x-1,y].IsSelect = true;
				GetMatch(x-1,y,type);
			}
		}
		if(x+1<=4) {
			if(CubeArray[x+1,y].type == type && !CubeArray[x+1,y].IsSelect) {
				CubeArray[x+1,y].IsSelect = true;
				GetMatch(x+1,y,type);
			}
		}
		if(y-1 >=0) {
			if(CubeArray[x,y-1].type == type && !CubeArray[x,y-1].IsSelect) {
				CubeArray[x,y-1].IsSelect = true;
				GetMatch(x,y-1,type);
			}
		}
		if(y+1<=4) {
			if(CubeArray[x,y+1].type == type && !CubeArray[x,y+1].IsSelect) {
				CubeArray[x,y+1].IsSelect = true;
				GetMatch(x,y+1,type);
			}
		}
	}
	public void ShowSelectCube() {
		// Flagged tiles are gathered into CubeSelectArray in column-major scan order.
		int i=0;
		for(int x=0; x<5; x++) {
			for(int y=0; y<5; y++) {
				if(CubeArray[x,y].IsSelect) {
					CubeSelectArray[i] = CubeArray[x,y];
					i += 1;
				}
			}
		}
		// A group of two or more is raised with the "Up" sprite, sort order 3 and a 0.08 lift;
		// InitCubeArray undoes all three.
		if(i>1) {
			for(int j=0; j<i; j++) {
				CubeSelectArray[j].GetComponent<tk2dSprite>().SetSprite("Up"+CubeSelectArray[j].type);
				CubeSelectArray[j].GetComponent<tk2dSprite>().SortingOrder = 3;
				CubeSelectArray[j].transform.position = ShakePosition(CubeSelectArray[j].i,CubeSelectArray[j].j);
			}	
		} else {
			// A lone tile is unflagged and given a small bump that tweens back to its cell over
			// 0.2 s, and its normal sprite is restored at once.
			CubeSelectArray[0].IsSelect = false;
			CubeSelectArray[0].GetComponent<tk2dSprite>().SetSprite("Up"+CubeSelectArray[0].type);
			CubeSelectArray[0].transform.position = ShakePosition(CubeSelectArray[0].i,CubeSelectArray[0].j);
			iTween.MoveTo(CubeSelectArray[0].gameObject,GetCubePosition(CubeSelectArray[0].i,CubeSelectArray[0].j),0.2f);
			CubeSelectArray[0].GetComponent<tk2dSprite>().SetSprite(CubeSelectArray[0].type+"");
		}
	}
	/// <summary>
	/// Merges the selected group into the tile at (x,y), whose IsSelect the caller clears first so
	/// that it is kept when the others go away.
	/// </summary>
	public void Evolution(int x,int y) {
		m = 0;
		// One pass both records the highest type before the merge and collects the flagged tiles.
		for(int i=0;i<5; i++) {
			for(int j=0; j<5; j++) {
				if(CubeArray[i,j].type > HighestCube) {
					Debug.Log(HighestCube);
					HighestCube = CubeArray[i,j].type;
				}
				if(CubeArray[i,j].IsSelect) { 
					CubeSelectArray[m] = CubeArray[i,j];
					m++;
				}
			}
		}
		// Adds 3 × type × (m + 1); with type 2 and m = 3 that is 3*2*4 = 24.
		Score.text = (int.Parse(Score.text) + 3*CubeSelectArray[0].type*(m+1)) + "";
		for(int k=0; k<m; k++) {
			Debug.Log("DestoryCube");
			Destroy(CubeSelectArray[k].gameObject);
		}
		// Type 9 plays only the win sound, while 18 and 19 play it along with their combine sound.
		if (CubeArray[x,y].type == 9 || CubeArray[x,y].type == 18 || CubeArray[x,y].type == 19) {
			AM.Play("sfx_win_1");
		}
		if(CubeArray[x,y].type < 9) {
			AM.Play("efx_combine_"+ CubeArray[x,y].type);
		}
		// Types above 9 reuse the sound for type - 9, so type 12 plays "efx_combine_3".
		if(CubeArray[x,y].type > 9) {
			AM.Play("efx_combine_"+(CubeArray[x,y].type -9));
		}
		CubeArray[x,y].type += 1;
		if(CubeArray[x,y].type > HighestCube) {
			HighestCube = CubeArray[x,y].type;
		}
		CubeArray[x,y].GetComponent<tk2dSprite>().SetSprite(CubeArray[x,y].type+"");
		
		CubeArray[x,y].Move();
		// The delay lets Update refill the emptied cells first, and CheckOver keeps polling while
		// any cell is still null.
		Invoke("CheckOver",1f);
	}
	/// <summary>
	/// Clears every flag, calls Move(true), and restores the normal sprite and sort order 2.
	/// </summary>
	public void InitCubeArray() {
		for(int i=0; i<5; i++) {
			for(int j=0; j<5; j++) {
				CubeArray[i,j].IsSelect = false;
				CubeArray[i,j].Move(true);
				CubeArray[i,j].GetComponent<tk2dSprite>().SetSprite(CubeArray[i,j].type+"");
				CubeArray[i,j].GetComponent<tk2dSprite>().SortingOrder = 2;
			}
		}
	}
	/// <summary>
	/// Column i maps to x = 1.1i − 2.2 and row j to y = 2.1 − 1.1j, so [0,0] is (−2.2, 2.1) and
	/// [4,4] is (2.2, −2.3).
	/// </summary>
	public Vector3 GetCubePosition(int i,int j) {
		float x = 1.1f* i - 2.2f;
		float y = 2.1f- 1.1f*j;
		return new Vector3(x,y,0);
	}
	public Vector3 ShakePosition(int i,int j ) {
		return new Vector3(GetCubePosition(i,j).x,GetCubePosition(i,j).y+0.08f,0f);
	}
	/// <summary>
	/// Returns false at the first pair of orthogonal neighbours with the same type, so true means
	/// no merge is left. Every cell must be filled.
	/// </summary>
	public bool IsOver() {
		for(int i=0; i<5; i++) {
			for(int j=0; j<5; j++) {
				if(i-1>=0) {
					if(CubeArray[i-1,j].type == CubeArray[i,j].type) {
						return false;
					}
				}
				if(i+1 <=4) {
					if(CubeArray[i+1,j].type == CubeArray[i,j].type) {
						return false;
					} 
				}
				if(j-1>=0) {
					if(CubeArray[i,j-1].type == CubeArray[i,j].type) {
						return false;
					}
				}
				if(j+1 <= 4) {
					if(CubeArray[i,j+1].type == CubeArray[i,j].type) {
						return false;
					}
				}
			}
		}
		return true; 
	}
	/// <summary>
	/// Wipes the saved board and score, then slides Text from y −7 to y 3.1 over half a second and
	/// shows the "Ending" scene.
	/// </summary>
	public void Over() {
		Debug.Log("GameOver");
		for(int i=0; i<25; i++) {
			SaveInfo[i] = 0;
		}
		PlayerPrefsX.SetIntArray("Info",SaveInfo);
		SSWPrefs.SetString("score","0");
		AM.Play("sfx_over_1");
		Text.transform.position = OverStartPos;
		Text.SetSprite("没有");
		iTween.MoveTo(Text.gameObject,OverEndPos,0.5f);
		SM.ShowSence("Ending");
	}
	public void ClearInfo() {
		for(int i=0; i<25; i++) {
			SaveInfo[i] = 0;
		}
		PlayerPrefsX.SetIntArray("Info",SaveInfo);
		SSWPrefs.SetString("score","0");
	}
	public void DestoryCube() {
		for(int i=0; i<5; i++) {
			for(int j=0; j<5; j++) {
				Destroy(CubeArray[i,j].gameObject);
			}
		}
	}
	/// <summary>
	/// Destroys the tiles gathered by the last Evolution call, using its m.
	/// </summary>
	public void Destory() {
		for(int k=0; k<m; k++) {
			Debug.Log("DestoryCube");
			Destroy(CubeSelectArray[k].gameObject);
		}
	}
	public void CheckOver() {
		for(int i=0; i<5; i++) {
			for(int j=0; j<5; j++) {
				if(CubeArray[i,j] == null) {
					// Retries every 0.1 s until every cell is filled, because IsOver reads all of
					// them.
					Invoke("CheckOver",0.1f);
					return;
				}
			}
		}
		if(IsOver()) {
			Over();
		}
	}
	/// <summary>
	/// Debug dump of each cell's Floor and Direction.
	/// </summary>
	public void CheckFloor() {
		for(int i=0; i<5; i++) {
			for(int j=0; j<5; j++) {
			  Debug.Log("下标:"+i+" "+j+" Floor:"+CubeArray[i,j].Floor + " Direction:"+CubeArray[i,j].Direction);
			}
		}
	}
	public void Save() {
		// A board with moves left is saved, with index 7 reading CubeArray[1,2] to match Set's
		// i*5+j. A finished board is cleared so that it is not restored.
		if(!IsOver()) {
			for(int i=0; i<25; i++) {
				SaveInfo[i] = CubeArray[i/5,i%5].type;
			}
			PlayerPrefsX.SetIntArray("Info",SaveInfo);
			SSWPrefs.SetString("score",Score.text);
		}
		else {
			ClearInfo();
		}
			
	}
}

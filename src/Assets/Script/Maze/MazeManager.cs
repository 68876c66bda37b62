/*
 * Builds a multi-stage maze world from a text map code, and on the generating side also creates
 * that code. GenerateMaze randomizes eight stage sizes, runs InitGrid, Generate and
 * MapObjectCreater for each stage, and hands the joined string to a networked scene object as
 * instantiation data. Recive parses such a string, calls Reset, and lays out each stage with
 * DrawMaze and ChooseTile, adding tunnels, key boxes and floor planes, then calls GameReady. Reset
 * parks tagged blocks under per-type holders below MazeTemp, and ChooseTile and
 * InstantiateNormalCheck reuse those blocks before instantiating new prefabs. The rows and cols
 * fields are shared state: InitGrid sets them and Generate reads them, so each grid must be carved
 * right after it is created.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class MazeManager : MonoBehaviour {

	/// <summary>
	/// Normal block prefabs: stages 1-4 use Block_Normal to Block_Normal4, and stages 5-8 reuse
	/// them in the same order.
	/// </summary>
	public GameObject Block_Normal;
	public GameObject Block_Normal2;
	public GameObject Block_Normal3;
	public GameObject Block_Normal4;
	public GameObject Block_Sand;
	public GameObject Block_Ice;
	public GameObject Block_Water;
	public GameObject Land;
	public GameObject Arrow;
	/// <summary>
	/// Parent of everything built for the current map; Reset empties it.
	/// </summary>
	public Transform mh;
	/// <summary>
	/// Holds rank flag objects, all of which Reset destroys.
	/// </summary>
	public Transform rankflag;

	/// <summary>
	/// The MazeTemp holder and its per-type pools (normal 1-4, sand, ice, water), found by name in
	/// Reset; blocks parked here are reused by reparenting them.
	/// </summary>
	Transform mt;
	Transform mtn;
	Transform mtn2;
	Transform mtn3;
	Transform mtn4;
	Transform mts;
	Transform mti;
	Transform mtw;

	GameObject ArrowStart;
	GameObject ArrowEnd;
	public GameObject EndZone;
	public bool keymake = false;

	/// <summary>
	/// Object prefabs addressed by non-negative cell values; MapObjectCreater never writes index 3
	/// or 11 as a cell value and instead turns them into rotating blocks inside solid cells.
	/// </summary>
	public GameObject[] MapObject;
	/// <summary>
	/// Per-stage placement counts, indexed like MapObject, so each array must be at least as long
	/// as MapObject.
	/// </summary>
	public int[] ObjectCount;
	public int[] ObjectCount2;
	public int[] ObjectCount3;
	public int[] ObjectCount4;
	public int[] ObjectCount5;
	public int[] ObjectCount6;
	public int[] ObjectCount7;
	public int[] ObjectCount8;

	public GameObject SavePoint;
	/// <summary>
	/// Recive overwrites this with the world position of the last stage's key box.
	/// </summary>
	public Vector3 EndVector = new Vector3(123,0,200);

	public Transform PS;

	/// <summary>
	/// "none" until a map exists, "Loading" after GenerateMaze sends a code, and the received code
	/// after Recive.
	/// </summary>
	[HideInInspector]
	public string mapcode = "none";
	bool generating = false;

	/// <summary>
	/// Set by InitGrid for the grid it creates and read by Generate for its bounds.
	/// </summary>
	int rows;
	int cols;
	/// <summary>
	/// One-cell margin: carving starts at (1,1) and never touches the outer border.
	/// </summary>
	int offset = 1;
	/// <summary>
	/// Half-sizes for the InitGrid overload without a stage; ChooseTile also tests row width*2 and
	/// column height*2 against them.
	/// </summary>
	int width = 55;
	int height= 22;

	/// <summary>
	/// Stage half-sizes: a stage grid is s?w*2+1 rows by s?h*2+1 columns. GenerateMaze replaces
	/// these with random values, and Reset reads them for the arrow and end-zone positions.
	/// </summary>
	int s1w = 8;
	int s1h = 6;

	int s2w = 12;
	int s2h = 6;

	int s3w = 14;
	int s3h = 8;

	int s4w = 16;
	int s4h = 10;

	int s5w = 18;
	int s5h = 11;

	int s6w = 20;
	int s6h = 13;

	int s7w = 22;
	int s7h = 15;

	int s8w = 25;
	int s8h = 18;


	/// <summary>
	/// Tunnel gate positions, one for each stage after the first, written by Recive; a map with
	/// more than eight stages leaves the extra gates unrecorded.
	/// </summary>
	public Vector3[] GatePoint = new Vector3[7];

	public float waypointtime = 0;

	/// <summary>
	/// Off-map parking position for pooled blocks.
	/// </summary>
	Vector3 tmp = new Vector3(0, 0, -50);
	
	/// <summary>
	/// Removes every child of PS: children owned by this client go through PhotonNetwork.Destroy so
	/// the removal is networked, and the rest are destroyed only locally.
	/// </summary>
	public void DeletePlayerSkill (){
		int count = PS.childCount;
		if (count > 0) {
			for (int i = 0; i < count; i++) {
				if(PS.GetChild(i).GetComponent<PhotonView>().isMine){
					PhotonNetwork.Destroy(PS.GetChild(i).gameObject);
				}else{
					Destroy(PS.GetChild(i).gameObject);
				}
			}
		}
	}


	/// <summary>
	/// Clears the current map so Recive can build another one: destroys rank flags, returns pooled
	/// block types to their holders, looks the holders up on first use, and creates the arrows and
	/// the end zone once.
	/// </summary>
	public void Reset(){
		keymake = false;
		int count = 0;

		// Flags owned by this client are destroyed over the network; others, and any flag without
		// a PhotonView, are destroyed only locally. DestroyChildren then clears whatever remains.
		if(rankflag != null){
			if(rankflag.childCount > 0){
				count = rankflag.childCount;
				for(int i=0; i<count; i++){
					Transform temprankflag = rankflag.GetChild (i);
					if(temprankflag.GetComponent<PhotonView>() != null){
						if(temprankflag.GetComponent<PhotonView>().isMine){
							PhotonNetwork.Destroy(temprankflag.gameObject);
						}else{
							Destroy(temprankflag.gameObject);	
						}
					}else{
						Destroy(temprankflag.gameObject);
					}
				}
			}
			NGUITools.DestroyChildren(rankflag);
		}

		if (mh != null && mh.childCount > 0) {
			count = mh.childCount;
			// Always takes child 0, because moving a child to another parent removes it from mh
			// and the next child shifts up; running count times empties mh.
			for (int i=0; i<count; i++){
				Transform temp = mh.GetChild (0);
				if (temp.CompareTag("Block_Normal")){
					temp.position = tmp;
					temp.parent = mtn;
				}else if (temp.CompareTag("Block_Normal2")){
					temp.position = tmp;
					temp.parent = mtn2;
				}else if (temp.CompareTag("Block_Normal3")){
					temp.position = tmp;
					temp.parent = mtn3;
				}else if (temp.CompareTag("Block_Normal4")){
					temp.position = tmp;
					temp.parent = mtn4;
				}else if(temp.CompareTag("Block_Sand")){
					temp.position = tmp;
					temp.parent = mts;
				}else if(temp.CompareTag("Block_Ice")){
					temp.position = tmp;
					temp.parent = mti;
				}else if(temp.CompareTag("Block_Water")){
					temp.position = tmp;
					temp.parent = mtw;
				}else{
					temp.parent = mt;
					Destroy(temp.gameObject);
				}
			}
		}

		// The holders are looked up by name only once and then cached.
		if (mh == null)
			mh = transform.FindChild("MazeHolder");
		if (mt == null)
			mt = transform.FindChild("MazeTemp");
		if (mtn == null)
			mtn = transform.FindChild("MazeTemp").FindChild("normal");
		if (mtn2 == null)
			mtn2 = transform.FindChild("MazeTemp").FindChild("normal2");
		if (mtn3 == null)
			mtn3 = transform.FindChild("MazeTemp").FindChild("normal3");
		if (mtn4 == null)
			mtn4 = transform.FindChild("MazeTemp").FindChild("normal4");
		if (mts == null)
			mts = transform.FindChild("MazeTemp").FindChild("sand");
		if (mti == null)
			mti = transform.FindChild("MazeTemp").FindChild("ice");
		if (mtw == null)
			mtw = transform.FindChild("MazeTemp").FindChild("water");
		// The arrows are made once and kept under mt, so later resets leave them in place.
		if (ArrowStart == null) {
			ArrowStart = Instantiate (Arrow, transform.position, Quaternion.identity) as GameObject;
			ArrowStart.transform.parent = mt;
			ArrowStart.transform.rotation = Quaternion.Euler(new Vector3(0, -40, 0));
			ArrowStart.transform.localPosition = new Vector3 (0, 1, 0);
		}
		if (ArrowEnd == null) {
			ArrowEnd = Instantiate (Arrow, transform.position, Quaternion.identity) as GameObject;
			ArrowEnd.transform.parent = mt;
			ArrowEnd.transform.rotation = Quaternion.Euler(new Vector3(0, -160, 0));
			// With the default sizes this is ((6+6+8+10)*2-6, 1, (8+12+14+16)*2+6) = (54, 1, 106).
			ArrowEnd.transform.localPosition = new Vector3 ((s1h+s2h+s3h+s4h)*2-6, 1, (s1w+s2w+s3w+s4w)*2+6);
		}

		if (EndZone == null) {
			EndZone = Instantiate (Resources.Load("Map/EndZone"), transform.position, Quaternion.identity) as GameObject;
			EndZone.transform.parent = mt;
			// With the default sizes the height sum is 87, giving (165.5, -2.85, 183.5); Recive
			// later moves the end zone next to the last key box.
			EndZone.transform.localPosition = new Vector3 ((s1h+s2h+s3h+s4h+s5h+s6h+s7h+s8h)*2-8.5f, -2.85f, (s1h+s2h+s3h+s4h+s5h+s6h+s7h+s8h)*2+9.5f);
		}

		DeletePlayerSkill ();
		waypointtime = 0;
	}

	/// <summary>
	/// Builds the world from a map code. Stages are separated by ';', and each is written as
	/// "rows,cols." followed by comma-separated cell values in row-major order; values after the
	/// first rows*cols are not read.
	/// </summary>
	public void Recive(string m){
		// An existing end zone means a map was already built, so the player is told the game
		// restarts.
		if (EndZone != null) {
			ViewManager.VM.AlertText.addText(LangManager.LM.getLang("Restart"), 3f);
		}
		Reset ();
		generating = true;
		mapcode = m;
		string[] stsjs = m.Split (';');
		int x = 0, z = 0;
		for (int k=0; k<stsjs.Length; k++) {
			int objectnum = 0;

			string[] dotSplit = stsjs[k].Split('.');
			string[] dotSplitO = dotSplit[0].Split (',');
			int row = int.Parse(dotSplitO[0]);
			int col = int.Parse(dotSplitO[1]);
			string[] dotSplitObject = dotSplit[1].Split(',');
			// Throws on negative sizes or too few values; the product is taken as long so that
			// large sizes cannot overflow.
			if (row < 0 || col < 0 || (long)row * col > dotSplitObject.Length) {
				throw new System.FormatException("Invalid map code");
			}

			int[,] g = new int[row, col];
			for (int i = 0; i < row; i++) {
				for (int j = 0; j < col; j++) {
					g[i, j] = int.Parse (dotSplitObject [objectnum]);
					objectnum++;
				}
			}
			// Stage k is drawn with its origin at (x - 3k, z), where x and z sum the earlier
			// stages' columns and rows+1, so stages step diagonally. For example, an 11x11 first
			// stage puts the second stage at (11-3, 12) = (8, 12).
			DrawMaze(g, x+k*-3, z, k+1);


			//separator
			if(k >= 1){
				GameObject sepa = Instantiate (Resources.Load ("Map/Tunnel"), transform.position, Quaternion.identity) as GameObject;
				sepa.transform.parent = mh;
				Vector3 pt = new Vector3(x + k*-3f+0.5f,-1,z-1);
				if (k-1 < GatePoint.Length) {
					GatePoint[k-1] = new Vector3(pt.x+0.5f, 1, pt.z);
				}
				sepa.transform.localPosition = pt;
				sepa.GetComponent<Object_Tunnel>().stage = k;
			}

			// From here on, x and z point just past the stage that was just drawn.
			x = x + col;
			z = z + row + 1;

			GameObject keybox = Instantiate (Resources.Load ("Map/KeyBox"), transform.position, Quaternion.identity) as GameObject;
			keybox.GetComponent<Object_KeyBox>().Setting(k);
			keybox.transform.parent = mh;
			// Lands on the stage's exit cell (last row, second-last column). For the 11x11 first
			// stage, x=11 and z=12 give (9, 0, 10), which is the cell at column 9, row 10.
			keybox.transform.localPosition = new Vector3 (x + k*-3f-2, 0, z-2);
			EndVector = keybox.transform.position;

			// Only the last stage places the end zone, offset from its key box.
			if(k == stsjs.Length-1){
				EndZone.transform.position = new Vector3(keybox.transform.position.x-1.5f, -2.85f, keybox.transform.position.z+3.5f);
			}

			GameObject Land = Instantiate (this.Land, transform.position, Quaternion.identity) as GameObject;
			Land.transform.parent = mh;
			// Loads the floor material named for the stage number, "Material/Land 1" for k=0.
			StringBuilder sb = new StringBuilder ("Material/Land ");
			sb.Append (k+1);
			Material mat = Resources.Load (sb.ToString()) as Material;
			// Texture tiling follows the grid size, with one repeat per cell for the first seven
			// stages; the eighth uses col*2+1 by row*2+1. The loaded material asset itself is
			// changed.
			if(k == 0){
				mat.mainTextureScale = new Vector2(col, row);
			}else if (k == 1){
				mat.mainTextureScale = new Vector2(col, row);				
			}else if (k == 2){
				mat.mainTextureScale = new Vector2(col, row);				
			}else if (k == 3){
				mat.mainTextureScale = new Vector2(col, row);				
			}else if (k == 4){
				mat.mainTextureScale = new Vector2(col, row);				
			}else if (k == 5){
				mat.mainTextureScale = new Vector2(col, row);				
			}else if (k == 6){
				mat.mainTextureScale = new Vector2(col, row);				
			}else if (k == 7){
				mat.mainTextureScale = new Vector2(col*2+1, row*2+1);
			}
			Land.GetComponent<MeshRenderer>().material = mat;
			Land.transform.localScale = new Vector3(col, 0.1f, row);
			// Centres the plane under the stage's cells. For the 11x11 first stage this gives x =
			// 11-5.5-0.5 = 5 and z = 12-5.5-1.5 = 5, the middle of columns and rows 0-10.
			Land.transform.localPosition  = new Vector3(x-col*0.5f + k*-3-0.5f, -0.5f, z-row*0.5f-1.5f);
		}
		// GameReady runs only after every stage has been built.
		generating = false;
		GameReady ();
	}

	/// <summary>
	/// Places one stage's cells at world position (col + x, 0, row + z). Values -1 to -6, which
	/// include -2 passages, stay empty; values of -7 or below go through ChooseTile; non-negative
	/// values instantiate that MapObject prefab and are skipped when the index is out of range.
	/// </summary>
	void DrawMaze(int[,] grid, int x, int z, int stage) {
		int count = 0;
		int maxrow = grid.GetLength(0);
		int maxcol = grid.GetLength(1);
		for (int row = 0; row < maxrow; row++) {
			for (int col = 0; col < maxcol; col++) {
				count += 1;
				if (grid [row, col] < 0) {
					if(grid [row, col] <= -7){
						ChooseTile(grid, row, col, mh, x, z, stage);
					}else{
						continue;
					}
				}else{
					if (MapObject == null || grid [row, col] >= MapObject.Length) {
						continue;
					}
					GameObject block = Instantiate(MapObject[grid[row,col]], new Vector3(col + x, 0, row + z), Quaternion.identity) as GameObject;
					block.transform.parent = mh;
				}
			}
		}
	}

	/// <summary>
	/// Stages 5-8 reuse the prefabs of stages 1-4, and any other stage number falls back to
	/// Block_Normal.
	/// </summary>
	GameObject getNormalBlock(int stage){
		if (stage == 1) {
			return Block_Normal;
		} else if (stage == 2) {
			return Block_Normal2;		
		} else if (stage == 3) {
			return Block_Normal3;		
		} else if (stage == 4) {
			return Block_Normal4;		
		} else if (stage == 5) {
			return Block_Normal;		
		} else if (stage == 6) {
			return Block_Normal2;		
		} else if (stage == 7) {
			return Block_Normal3;		
		} else if (stage == 8) {
			return Block_Normal4;		
		} else {
			return Block_Normal;
		}
	}


	/// <summary>
	/// Takes the first parked block from the pool that matches the stage (same mapping as
	/// getNormalBlock) and moves it into place, or instantiates a new one when that pool is empty.
	/// A pooled block stays a pool child until the caller reparents it.
	/// </summary>
	GameObject InstantiateNormalCheck(float x, float z, int stage){
		GameObject g; 
		if(stage == 1){
			if(mtn.childCount > 0){
				g = mtn.GetChild(0).gameObject;
				g.transform.position = new Vector3(x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}else if(stage == 2){
			if(mtn2.childCount > 0){
				g = mtn2.GetChild(0).gameObject;
				g.transform.position = new Vector3 (x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}else if(stage == 3){
			if(mtn3.childCount > 0){
				g = mtn3.GetChild(0).gameObject;
				g.transform.position = new Vector3 (x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}else if(stage == 4){
			if(mtn4.childCount > 0){
				g = mtn4.GetChild(0).gameObject;
				g.transform.position = new Vector3 (x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}else if(stage == 5){
			if(mtn.childCount > 0){
				g = mtn.GetChild(0).gameObject;
				g.transform.position = new Vector3(x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}else if(stage == 6){
			if(mtn2.childCount > 0){
				g = mtn2.GetChild(0).gameObject;
				g.transform.position = new Vector3 (x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}else if(stage == 7){
			if(mtn3.childCount > 0){
				g = mtn3.GetChild(0).gameObject;
				g.transform.position = new Vector3 (x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}else if(stage == 8){
			if(mtn4.childCount > 0){
				g = mtn4.GetChild(0).gameObject;
				g.transform.position = new Vector3 (x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}else{
			if(mtn.childCount > 0){
				g = mtn.GetChild(0).gameObject;
				g.transform.position = new Vector3(x, 0, z);
			}else
				g = InstantiateNormalBlock (x, z, stage);
		}
		return g;
	}

	GameObject InstantiateNormalBlock(float x, float z, int stage){
		return Instantiate (getNormalBlock(stage), new Vector3(x, 0, z), Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// Decodes a cell of -7 or below: -20 to -25 becomes a normal block plus a spiked rotating
	/// block, -10 to -15 a normal block plus a rotating block, -9 ice, -8 sand, and anything else a
	/// normal block. Pooled ice and sand blocks are reused first.
	/// </summary>
	GameObject ChooseTile (int[,] g, int r, int c, Transform mh, int x, int z, int stage) {
		GameObject block;
		int type = g [r, c];
		// Row 0 and column 0, plus the row at width*2 and the column at height*2, always get a
		// plain normal block whatever their type.
		if (r !=0 && c != 0 && c != height*2 && r != width*2) {
			if(type <= -20){
				block = InstantiateNormalCheck(c+x, r+z, stage);
				GameObject roller = Instantiate (Resources.Load("Map/RotateSpikeBlock"), new Vector3(c+x, 0, r+z), Quaternion.identity) as GameObject;
				// Gives 0 to 5 for -20 to -25, e.g. -(-23+10)-10 = 3.
				roller.GetComponent<Object_RollerBox>().type = -(type+10)-10;
				roller.transform.parent = mh;
			}else if(type <= -10){
				block = InstantiateNormalCheck(c+x, r+z, stage);
				GameObject roller = Instantiate (Resources.Load("Map/RotateBlock"), new Vector3(c+x, 0, r+z), Quaternion.identity) as GameObject;
				// Gives 0 to 5 for -10 to -15, e.g. 13-10 = 3.
				roller.GetComponent<Object_RollerBox>().type = -type-10;
				roller.transform.parent = mh;
			}else if(type == -9){
				if(mti.childCount > 0){
					block = mti.GetChild(0).gameObject;
					block.transform.position = new Vector3(c+x, 0, r+z);
				}else
					block = Instantiate (Block_Ice, new Vector3(c+x, 0, r+z), Quaternion.identity) as GameObject;
			}else if(type == -8) {
				if(mts.childCount > 0){
					block = mts.GetChild(0).gameObject;
					block.transform.position = new Vector3(c+x, 0, r+z);
				}else
					block = Instantiate (Block_Sand, new Vector3(c+x, 0, r+z), Quaternion.identity) as GameObject;
			}else{
				block = InstantiateNormalCheck(c+x, r+z, stage);
			}
		}else{
			block = InstantiateNormalCheck(c+x, r+z, stage);
		}
		// Reparenting also takes a reused block out of its pool, so the next GetChild(0) returns a
		// different block.
		block.transform.parent = mh;
		block.name = "Block_" + (r+x) + "_" + (c+z);
		return block;
	}

	/// <summary>
	/// Network-destroys every child of the GameManager object.
	/// </summary>
	public void ClearMaze(){
		int count = GameManager.GM.transform.childCount;
		if (count > 0) {
			for (int i = 0; i < count; i++) {
				PhotonNetwork.Destroy(GameManager.GM.transform.GetChild(i).gameObject);
			}
		}
	}


	/// <summary>
	/// Creates a new map code and publishes it. Stage sizes are random with exclusive upper bounds,
	/// so s1w is 5 to 8, and the eight carved and decorated stages are joined by ';' and ended with
	/// '#'. The code travels as instantiation data of the "MazeElement" scene object, created after
	/// a "Map/Fence" scene object.
	/// </summary>
	public void GenerateMaze () {

		ClearMaze ();
		s1w = UnityEngine.Random.Range(5, 9);
		s1h = UnityEngine.Random.Range(5, 9);
		s2w = UnityEngine.Random.Range(10, 14);
		s2h = UnityEngine.Random.Range(5, 9);
		s3w = UnityEngine.Random.Range(11, 16);
		s3h = UnityEngine.Random.Range(7, 10);
		s4w = UnityEngine.Random.Range(13, 18);
		s4h = UnityEngine.Random.Range(5, 13);
		s5w = UnityEngine.Random.Range(15, 21);
		s5h = UnityEngine.Random.Range(8, 14);
		s6w = UnityEngine.Random.Range(17, 23);
		s6h = UnityEngine.Random.Range(10, 16);
		s7w = UnityEngine.Random.Range(19, 25);
		s7h = UnityEngine.Random.Range(12, 18);
		s8w = UnityEngine.Random.Range(22, 28);
		s8h = UnityEngine.Random.Range(15, 21);
		StringBuilder sb = new StringBuilder ();
		// InitGrid is evaluated before Generate here, which Generate needs because it reads the
		// rows and cols that InitGrid sets.
		sb.Append (MapObjectCreater (Generate (InitGrid (1)), 1));
		sb.Append (";");
		sb.Append (MapObjectCreater (Generate (InitGrid (2)), 2));
		sb.Append (";");
		sb.Append (MapObjectCreater (Generate (InitGrid (3)), 3));
		sb.Append (";");
		sb.Append (MapObjectCreater (Generate (InitGrid (4)), 4));
		sb.Append (";");
		sb.Append (MapObjectCreater (Generate (InitGrid (5)), 5));
		sb.Append (";");
		sb.Append (MapObjectCreater (Generate (InitGrid (6)), 6));
		sb.Append (";");
		sb.Append (MapObjectCreater (Generate (InitGrid (7)), 7));
		sb.Append (";");
		sb.Append (MapObjectCreater (Generate (InitGrid (8)), 8));
		sb.Append ("#");

		PhotonNetwork.InstantiateSceneObject("Map/Fence", new Vector3(1, 0, 0), Quaternion.identity, 0, null);
		object[] _data;
		_data = new object[1];
		_data [0] = sb.ToString ();
		PhotonNetwork.InstantiateSceneObject("MazeElement", new Vector3(1, 0, 0), Quaternion.identity, 0, _data);
		mapcode = "Loading";
	}

	/// <summary>
	/// Carves a randomized maze from a list of entries {row, col, direction}, where 0 is up, 1
	/// right, 2 down and 3 left. A picked entry opens the cell two steps away and the cell between
	/// when that cell is still -7 or below or -3, then adds that cell's three directions other than
	/// back. Carving starts at (1,1) and reaches only odd rows and columns inside the border.
	/// </summary>
	int[,] Generate (int[,] grid) {//row, col
		int row = 1;
		int col = 1;
		ArrayList wlist = new ArrayList ();
		grid [offset, offset] = -2;
		wlist.Add (new int[]{row, col, 1});
		wlist.Add (new int[]{row, col, 2});
		while (wlist.Count > 0) {
			// Integer Random.Range excludes the upper bound, so the index runs from 0 to Count-2,
			// or is 0 when one entry is left.
			int key = UnityEngine.Random.Range (0, wlist.Count - 1);

			int[] wall = (int[])wlist [key];
			wlist.RemoveAt (key);
			if (wall [2] == 0) {
				// The bounds checks keep the target between row or column 1 and rows-2 or cols-2:
				// up needs row >= 3, right needs col <= cols-4, down needs row <= rows-4, and left
				// needs col >= 3.
				if (wall [0] >= 2+offset) {
					// Sand, ice and rotator cells from InitGrid are also -7 or below, so carving
					// turns the ones it reaches into passages.
					if (grid [wall [0] - 2, wall [1]] <= -7 ||  grid [wall [0] - 2, wall [1]] == -3) { // For up
						grid [wall [0] - 1, wall [1]] = -2;
						grid [wall [0] - 2, wall [1]] = -2;
						wlist.Add (new int[]{ wall [0] - 2, wall [1], 0 });
						wlist.Add (new int[]{ wall [0] - 2, wall [1], 1 });
						wlist.Add (new int[]{ wall [0] - 2, wall [1], 3 });
					}
				}
			} else if (wall [2] == 1) {
				if (wall [1] <= cols -3 - offset) {
					if (grid [wall [0], wall [1] + 2] <= -7 ||  grid [wall [0], wall [1] + 2] == -3) { // For right
						grid [wall [0], wall [1] + 1] = -2;
						grid [wall [0], wall [1] + 2] = -2;
						wlist.Add (new int[]{ wall [0], wall [1] + 2, 0 });
						wlist.Add (new int[]{ wall [0], wall [1] + 2, 1 });
						wlist.Add (new int[]{ wall [0], wall [1] + 2, 2 });
					}
				}
			} else if (wall [2] == 2) {
				if (wall [0] <= rows - 3 - offset) {
					if (grid [wall [0] + 2, wall [1]] <= -7 ||  grid [wall [0] + 2, wall [1]] == -3) { // For down
						grid [wall [0] + 1, wall [1]] = -2;
						grid [wall [0] + 2, wall [1]] = -2;
						wlist.Add (new int[]{ wall [0] + 2, wall [1], 1 });
						wlist.Add (new int[]{ wall [0] + 2, wall [1], 2 });
						wlist.Add (new int[]{ wall [0] + 2, wall [1], 3 });
					}
				}
			} else if (wall [2] == 3) {
				if (wall [1] >= 2+offset) {
					if (grid [wall [0], wall [1] - 2] <= -7 || grid [wall [0], wall [1] - 2] == -3) { // For left
						grid [wall [0], wall [1] - 1] = -2;
						grid [wall [0], wall [1] - 2] = -2;
						wlist.Add (new int[]{ wall [0], wall [1] - 2, 0 });
						wlist.Add (new int[]{ wall [0], wall [1] - 2, 3 });
						wlist.Add (new int[]{ wall [0], wall [1] - 2, 2 });
					}
				}
			} 
		}
		return grid;
	}
	
	/// <summary>
	/// Scatters objects into a carved grid, then serializes it. For each MapObject index i, it
	/// places the stage's count[i] objects on random cells in rows 0 to maxrow-2 and columns 0 to
	/// maxcol-2, and a cell of the wrong kind is retried by decrementing j.
	/// </summary>
	string MapObjectCreater(int[,] grid, int stage){
		if (MapObject != null) {
			int maxrow = grid.GetLength (0);
			int maxcol = grid.GetLength (1);
			int[] count = null;
			if(stage == 1){
				count = ObjectCount;
			}else if(stage == 2){
				count = ObjectCount2;
			}else if(stage == 3){
				count = ObjectCount3;
			}else if(stage == 4){
				count = ObjectCount4;
			}else if(stage == 5){
				count = ObjectCount5;
			}else if(stage == 6){
				count = ObjectCount6;
			}else if(stage == 7){
				count = ObjectCount7;
			}else if(stage == 8){
				count = ObjectCount8;
			}
			for (int i = 0; i < MapObject.Length; i++) {
				for (int j = 0; j < count[i]; j++) {
					int aa = UnityEngine.Random.Range(0, maxrow-1);
					int bb = UnityEngine.Random.Range(0, maxcol-1);
					// Indexes 3 and 11 go into solid -7 cells as rotating blocks (-10 to -15) and
					// spiked rotating blocks (-20 to -25); every other index replaces a -2 passage
					// with its own index.
					if(i == 3){
						if(grid[aa,bb] == -7){
							grid[aa,bb] = -10 - UnityEngine.Random.Range(0, 6);
						}else{
							j--;
						}
					}else if (i == 11) {
						if(grid[aa,bb] == -7){
							grid[aa,bb] = -20 - UnityEngine.Random.Range(0, 6);
						}else{
							j--;
						}
					}else{
						if(grid[aa,bb] == -2){
							grid[aa,bb] = i;
						}else{
							j--;
						}
					}
				}
			}
		}
		// The output is "rows,cols." followed by every cell and a comma, e.g. "11,11.-7,-2,...,"
		// for an 11x11 stage.
		StringBuilder sb = new StringBuilder ();
		int trow = grid.GetLength (0);
		int tcol = grid.GetLength (1);
		sb.Append (trow);
		sb.Append (",");
		sb.Append (tcol);
		sb.Append (".");
		for (int row = 0; row < trow; row++) {
			for (int col = 0; col < tcol; col++) {
				sb.Append (grid [row, col]);
				sb.Append (",");
			}
		}
		return sb.ToString ();
	}

	/// <summary>
	/// Resets the gate index to -1 and warps the local player to the start, if a player exists.
	/// </summary>
	public void GameReady(){
		GameManager.GM.gate = -1;

		if(GameManager.GM.PlayerTransform != null){
			GameManager.GM.PlayerTransform.PlayerStartPointWarp();
		}
	}


	/// <summary>
	/// Builds a width*2+1 by height*2+1 grid (111 by 45) of -7 cells, turning every 30th cell in
	/// row-major order into sand or ice half the time, with openings at (0,1) and (rows-1, cols-2).
	/// </summary>
	int[,] InitGrid () {
		int lim = 0;
		rows = width * 2 + offset;
		cols = height * 2 + offset;
		int[,] grid = new int[rows, cols]; 
		for (int row = 0; row < rows; row++) {
			for (int col = 0; col < cols; col++) {
				lim += 1;
				grid [row, col] = -7;
				if(lim%30 == 0){
					int a = UnityEngine.Random.Range(0, 4);
					if(a == 0){
						grid [row, col] = -8;
					}else if(a == 1){
						grid [row, col] = -9;//얼음
					}
				}
			}
		}
		grid [0, 1] = -2;
		grid [rows - 1, cols - 2] = -2;
		return grid;
	}
	
	/// <summary>
	/// Sizes the grid from the stage's half-sizes, e.g. s1w=5 and s1h=5 give 11 by 11, and fills it
	/// with -7. Every 35th cell outside the last row and column becomes, with equal odds, sand
	/// (-8), ice (-9) or a rotator (-10 to -15), or stays -7.
	/// </summary>
	int[,] InitGrid (int stage) {
		int lim = 0;
		if (stage == 1) {
			rows = s1w * 2 + offset;
			cols = s1h * 2 + offset;
		} else if (stage == 2) {
			rows = s2w * 2 + offset;
			cols = s2h * 2 + offset;
		} else if (stage == 3) {
			rows = s3w * 2 + offset;
			cols = s3h * 2 + offset;
		} else if (stage == 4) {
			rows = s4w * 2 + offset;
			cols = s4h * 2 + offset;
		} else if (stage == 5) {
			rows = s5w * 2 + offset;
			cols = s5h * 2 + offset;
		} else if (stage == 6) {
			rows = s6w * 2 + offset;
			cols = s6h * 2 + offset;
		} else if (stage == 7) {
			rows = s7w * 2 + offset;
			cols = s7h * 2 + offset;
		} else if (stage == 8) {
			rows = s8w * 2 + offset;
			cols = s8h * 2 + offset;
		}
		int[,] grid = new int[rows, cols]; 
		for (int row = 0; row < rows; row++) {
			for (int col = 0; col < cols; col++) {
				lim += 1;
				grid [row, col] = -7;
				if(lim%35 == 0 && row < rows-1 && col < cols-1){
					int a = UnityEngine.Random.Range(0, 4);
					if(a == 0){
						grid [row, col] = -8;
					}else if(a == 1){
						grid [row, col] = -9;//얼음
					}else if(a == 2){
						grid [row, col] = -10 - UnityEngine.Random.Range(0, 6);
					}
				}
			}
		}
		// Opens the entrance at (0,1) next to the carving start, and the exit at (rows-1, cols-2)
		// beside a carved cell, where Recive puts the key box.
		grid [0, 1] = -2;
		grid [rows - 1, cols - 2] = -2;
		return grid;
	}

}

/*
 * Drives one numbered tile on a grid owned by GameManager. Awake hides the nine effect animators,
 * and Start draws a random grade when type is 0, shows the matching sprite, then tweens the tile
 * into its cell. Each frame the tile drops one row while the cell below in GameManager.CubeArray
 * is empty, carrying its array entry with it, and shows or hides its shadow to match IsSelect.
 * Clicks alternate between selecting, which asks GameManager to gather matches, and confirming,
 * which calls GameManager.Evolution and plays a burst effect chosen by type. Grid coordinates i
 * and j map to world space through InitPosition, which both the tween and the later snap use.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour
{

    /// <summary>
    /// Column index; each step adds 1.103 to the world x in InitPosition.
    /// </summary>
    public int i;
    /// <summary>
    /// Row index, 0 at the top; Update only moves the tile down while j is below 4, so rows run
    /// 0..4.
    /// </summary>
    public int j;
    /// <summary>
    /// Tile grade; 0 means not yet assigned, so Start draws one. ShowCube has sprites for 1..20 and
    /// Com has effects for 4..13.
    /// </summary>
    public int type;
    public int Floor;
    /// <summary>
    /// Scratch results of the last InitPosition or DestoryPosition call.
    /// </summary>
    private float x;
    private float y;
    /// <summary>
    /// Read only by DestoryPosition, which matches "Right", "Left", "Up" and "Down" exactly.
    /// </summary>
    public string Direction;
    /// <summary>
    /// Toggled by OnMouseDown; Update mirrors it onto the shadow each frame.
    /// </summary>
    public bool IsSelect;
    public tk2dSprite Shadow;
    /// <summary>
    /// Effect animators that Com enables, scales and places; within this class only Awake
    /// deactivates them.
    /// </summary>
    public tk2dSpriteAnimator ComAnomated1;
    public tk2dSpriteAnimator ComAnomated2;
    public tk2dSpriteAnimator ComAnomated3;
    public tk2dSpriteAnimator ComAnomated4;
    public tk2dSpriteAnimator ComAnomated5;
    public tk2dSpriteAnimator ComAnomated6;
    public tk2dSpriteAnimator ComAnomated7;
    public tk2dSpriteAnimator ComAnomated8;
    public tk2dSpriteAnimator ComAnomated9;
    int com = 3;

    void Awake()
    {
        IsSelect = false;
        Floor = 0;
        // Prepares the object for iTween before Move tweens it in Start.
        iTween.Init(gameObject);

        ComAnomated1.gameObject.SetActive(false);
        ComAnomated2.gameObject.SetActive(false);
        ComAnomated3.gameObject.SetActive(false);
        ComAnomated4.gameObject.SetActive(false);
        ComAnomated5.gameObject.SetActive(false);
        ComAnomated6.gameObject.SetActive(false);
        ComAnomated7.gameObject.SetActive(false);
        ComAnomated8.gameObject.SetActive(false);
        ComAnomated9.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // Inside this class the call binds to its own GetType, which hides System.Object.GetType,
        // so this draws a random grade and shows it.
        if (type == 0)
        {
            GetType();
        }
        else
        {
            ShowCube();
        }

        // Runs after the type is settled, so the tile slides into the cell given by i and j.
        Move();
    }
	
    // Update is called once per frame
    void Update()
    {
        // Falls one row per frame: j is raised first, then the new cell gets this tile and the old
        // one is cleared, so the array never holds it twice. Example: at j=2 with CubeArray[i,3]
        // null, the tile becomes CubeArray[i,3] and a new 0.2s tween starts; the next frame
        // repeats if row 4 is empty too.
        if (j < 4 && FindObjectOfType<GameManager>().CubeArray[i, j + 1] == null)
        {
            j = j + 1;
            FindObjectOfType<GameManager>().CubeArray[i, j] = this;
            FindObjectOfType<GameManager>().CubeArray[i, j - 1] = null;
            Move();
        }

        if (IsSelect)
        {
            Shadow.gameObject.SetActive(true);

            // Type 0 keeps the current shadow sprite; otherwise the name is built from the type,
            // e.g. type 7 gives "Shadow7".
            if (type != 0)
            {
                Shadow.SetSprite("Shadow" + type);
            }

        }
        else
        {
            Shadow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a grid cell to world space with a pitch of 1.103: i=0, j=0 gives (-2.2, 2.106) and i=4,
    /// j=4 gives (2.212, -2.306). y falls as j rises, so larger row indices sit lower on screen.
    /// </summary>
    public Vector3 InitPosition()
    {
        x = 1.103f * i - 2.2f;
        y = 2.106f - 1.103f * j;
        return new Vector3(x, y, 0);
    }

    /// <summary>
    /// Returns the centre of a neighbouring cell chosen by Direction: Right uses column i-1, Left
    /// column i+1, Up row j+1 (one cell lower on screen) and Down row j-1. With any other
    /// Direction, x and y keep the values from the previous InitPosition or DestoryPosition call.
    /// </summary>
    public Vector3 DestoryPosition()
    {
        if (Direction == "Right")
        {
            x = 1.103f * (i - 1) - 2.2f;
            y = 2.106f - 1.103f * j;
        }
        if (Direction == "Left")
        {
            x = 1.103f * (i + 1) - 2.2f;
            y = 2.106f - 1.103f * j;
        }
        if (Direction == "Up")
        {
            x = 1.103f * i - 2.2f;
            y = 2.106f - 1.103f * (j + 1);
        }
        if (Direction == "Down")
        {
            x = 1.103f * i - 2.2f;
            y = 2.106f - 1.103f * (j - 1);
        }

        return new Vector3(x, y, 0);
    }

    void GetType()
    {
        type = GetRangeNumber();
        ShowCube();
    }

    /// <summary>
    /// The sprite name is the type as text for 1..20; any other type leaves the current sprite in
    /// place.
    /// </summary>
    void ShowCube()
    {
        switch (type)
        {
            case (1): GetComponent<tk2dSprite>().SetSprite("1"); break;
            case (2): GetComponent<tk2dSprite>().SetSprite("2"); break;
            case (3): GetComponent<tk2dSprite>().SetSprite("3"); break;
            case (4): GetComponent<tk2dSprite>().SetSprite("4"); break;
            case (5): GetComponent<tk2dSprite>().SetSprite("5"); break;
            case (6): GetComponent<tk2dSprite>().SetSprite("6"); break;
            case (7): GetComponent<tk2dSprite>().SetSprite("7"); break;
            case (8): GetComponent<tk2dSprite>().SetSprite("8"); break;
            case (9): GetComponent<tk2dSprite>().SetSprite("9"); break;
            case (10): GetComponent<tk2dSprite>().SetSprite("10"); break;
            case (11): GetComponent<tk2dSprite>().SetSprite("11"); break;
            case (12): GetComponent<tk2dSprite>().SetSprite("12"); break;
            case (13): GetComponent<tk2dSprite>().SetSprite("13"); break;
            case (14): GetComponent<tk2dSprite>().SetSprite("14"); break;
            case (15): GetComponent<tk2dSprite>().SetSprite("15"); break;
            case (16): GetComponent<tk2dSprite>().SetSprite("16"); break;
            case (17): GetComponent<tk2dSprite>().SetSprite("17"); break;
            case (18): GetComponent<tk2dSprite>().SetSprite("18"); break;
            case (19): GetComponent<tk2dSprite>().SetSprite("19"); break;
            case (20): GetComponent<tk2dSprite>().SetSprite("20"); break;
        }
    }

    /// <summary>
    /// The first click selects the tile and hands its cell and type to GameManager; the next click
    /// clears the selection and confirms.
    /// </summary>
    void OnMouseDown()
    {
        if (IsSelect == false)
        {
            FindObjectOfType<AudioManager>().Play("Click");
            // The array is refreshed before GetMatch searches from this cell, and ShowSelectCube
            // runs after the search.
            FindObjectOfType<GameManager>().InitCubeArray();
            IsSelect = true;
            FindObjectOfType<GameManager>().GetMatch(i, j, type);
            FindObjectOfType<GameManager>().ShowSelectCube();
        }
        else
        {
            IsSelect = false;
            FindObjectOfType<GameManager>().Evolution(i, j);
            // Com reads type after Evolution returns, so it uses whatever value type holds at that
            // point.
            Com(type);
        }
    }

    public void Move()
    {
        // Tweens for 0.2s, and ReFreshPosition is scheduled at the same 0.2s to snap exactly onto
        // InitPosition.
        iTween.MoveTo(gameObject, iTween.Hash("position", InitPosition(), "time", 0.2));
        Invoke("ReFreshPosition", 0.2f);
    }

    /// <summary>
    /// Instant placement with no tween; false does nothing.
    /// </summary>
    public void Move(bool IsUp)
    {
        if (IsUp == true)
        {
            transform.position = InitPosition();
        }
    }

    void ReFreshPosition()
    {
        transform.position = InitPosition();
    }

    /// <summary>
    /// The random draw is in tens, and its tens digit becomes the grade. Random.Range on ints
    /// excludes the upper bound. With a highest cube of 5, the draw is 10..41, giving grade 1..4.
    /// With 8, the highest cube is added twice, so the draw is 10..52, giving grade 1..5.
    /// </summary>
    public int GetRangeNumber()
    {
        int draw, highest;

        int Grade = 1;

		highest = FindObjectOfType<GameManager>().HighestCube;
		// The threshold is 7: highest 6 draws 10..42 for grade 1..4, while highest 7 draws 10..50,
		// where only 50 gives grade 5.
		if (highest < 7) {
			draw = Random.Range (10, 37 + highest);
		} else {
			draw = Random.Range (10, 37 + highest + highest);
		}

        Grade = draw / 10;

        // From 10 upward the grade is shifted by highest-10. Example: highest 12 draws 10..60,
        // tens digit 1..6, plus 2 gives 3..8; highest 10 draws 10..56 and adds nothing, giving
        // 1..5.
        if (highest >= 10)
        {
            Grade = Grade + highest - 10;
        }

        return Grade;
    }

	/// <summary>
	/// Plays the burst effect for a style: styles 4..13 each set scale, local offset and clip for
	/// one to nine animators, and any other style shows nothing. Animators enabled by an earlier
	/// call stay active.
	/// </summary>
	public void Com(int Style){
		// Uniform scales for the effect sprites, with z left at 0.
		Vector3 Vec033 = new Vector3 (0.33f, 0.33f, 0.0f);
		Vector3 Vec050 = new Vector3 (0.50f, 0.50f, 0.0f);
		Vector3 Vec066 = new Vector3 (0.66f, 0.66f, 0.0f);
		Vector3 Vec09 = new Vector3 (0.9f, 0.9f, 0.0f);

		// Local offsets of ±0.33 in x and y, used by styles 8 and 13.
		Vector3 VecNP033 = new Vector3 (-0.33f, 0.33f, 0.0f);
		Vector3 Vec0P033 = new Vector3 (0.0f, 0.33f, 0.0f);
		Vector3 VecPP033 = new Vector3 (0.33f, 0.33f, 0.0f);
		Vector3 VecN0033 = new Vector3 (-0.33f, 0.0f, 0.0f);
		Vector3 VecP0033 = new Vector3 (0.33f, 0.0f, 0.0f);
		Vector3 VecNN033 = new Vector3 (-0.33f, -0.33f, 0.0f);
		Vector3 Vec0N033 = new Vector3 (0.0f, -0.33f, 0.0f);
		Vector3 VecPN033 = new Vector3 (0.33f, -0.33f, 0.0f);

		// Quadrant offsets of ±0.25, matching half-scale sprites, used by styles 10 to 12.
		Vector3 VecNP025 = new Vector3 (-0.25f, 0.25f, 0.0f);
		Vector3 VecPP025 = new Vector3 (0.25f, 0.25f, 0.0f);
		Vector3 VecNN025 = new Vector3 (-0.25f, -0.25f, 0.0f);
		Vector3 VecPN025 = new Vector3 (0.25f, -0.25f, 0.0f);

		switch (Style) {
		case (4):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated1.transform.localPosition = Vector3.zero;
			ComAnomated1.Play ("com1-0");
			break;
		case (5):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated1.transform.localPosition = Vector3.zero;
			ComAnomated1.Play ("com2-0");
			break;
		case (6):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated1.transform.localPosition = Vector3.zero;
			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated2.transform.localPosition = Vector3.zero;
			ComAnomated1.Play ("com1-0");
			ComAnomated2.Play ("com3-0");
			break;
		case (7):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated1.transform.localPosition = Vector3.zero;
			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated2.transform.localPosition = Vector3.zero;
			ComAnomated1.Play ("com1-0");
			ComAnomated2.Play ("com4-0");
			break;
		// Style 8 stacks three clips in a column at y +0.33, 0 and -0.33, with a fourth clip also
		// at the centre.
		case (8):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated1.transform.localPosition = Vec0P033;
			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated2.transform.localPosition = Vector3.zero;
			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated3.transform.localPosition = Vec0N033;
			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated4.transform.localPosition = Vector3.zero;
			ComAnomated1.Play ("com5-0");
			ComAnomated2.Play ("com5-1");
			ComAnomated3.Play ("com5-2");
			ComAnomated4.Play ("com1-0");
			break;
		// Style 9 nests three centred copies at scales 0.9, 0.66 and 0.33.
		case (9):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec09;
			ComAnomated1.transform.localPosition = Vector3.zero;
			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = Vec066;
			ComAnomated2.transform.localPosition = Vector3.zero;
			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated3.transform.localPosition = Vector3.zero;
			ComAnomated1.Play ("com1-0");
			ComAnomated2.Play ("com1-1");
			ComAnomated3.Play ("com1-2");
			break;
		// Four half-scale copies fill the quadrants; style 11 repeats this layout with other
		// clips.
		case (10):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated1.transform.localPosition = VecNP025;
			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated2.transform.localPosition = VecPP025;
			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated3.transform.localPosition = VecNN025;
			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated4.transform.localPosition = VecPN025;
			ComAnomated1.Play ("com2-0");
			ComAnomated2.Play ("com2-3");
			ComAnomated3.Play ("com2-5");
			ComAnomated4.Play ("com2-8");
			break;
		case (11):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated1.transform.localPosition = VecNP025;
			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated2.transform.localPosition = VecPP025;
			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated3.transform.localPosition = VecNN025;
			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated4.transform.localPosition = VecPN025;
			ComAnomated1.Play ("com3-0");
			ComAnomated2.Play ("com3-3");
			ComAnomated3.Play ("com3-5");
			ComAnomated4.Play ("com3-8");
			break;
		// Animators 5..8 reuse the quadrant offsets of 1..4, so two clips overlap in each
		// quadrant.
		case (12):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);
			ComAnomated5.gameObject.SetActive (true);
			ComAnomated6.gameObject.SetActive (true);
			ComAnomated7.gameObject.SetActive (true);
			ComAnomated8.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated1.transform.localPosition = VecNP025;
			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated2.transform.localPosition = VecPP025;
			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated3.transform.localPosition = VecNN025;
			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated4.transform.localPosition = VecPN025;
			ComAnomated5.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated5.transform.localPosition = VecNP025;
			ComAnomated6.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated6.transform.localPosition = VecPP025;
			ComAnomated7.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated7.transform.localPosition = VecNN025;
			ComAnomated8.gameObject.GetComponent<tk2dSprite> ().scale = Vec050;
			ComAnomated8.transform.localPosition = VecPN025;
			ComAnomated1.Play ("com2-0");
			ComAnomated2.Play ("com2-1");
			ComAnomated3.Play ("com2-2");
			ComAnomated4.Play ("com2-3");
			ComAnomated5.Play ("com3-5");
			ComAnomated6.Play ("com3-6");
			ComAnomated7.Play ("com3-7");
			ComAnomated8.Play ("com3-8");
			break;
		// Type 13 uses nine third-scale copies in a 3x3 grid with a pitch of 0.33.
		case (13):
			ComAnomated1.gameObject.SetActive (true);
			ComAnomated2.gameObject.SetActive (true);
			ComAnomated3.gameObject.SetActive (true);
			ComAnomated4.gameObject.SetActive (true);
			ComAnomated5.gameObject.SetActive (true);
			ComAnomated6.gameObject.SetActive (true);
			ComAnomated7.gameObject.SetActive (true);
			ComAnomated8.gameObject.SetActive (true);
			ComAnomated9.gameObject.SetActive (true);
			ComAnomated1.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated1.transform.localPosition = VecNP033;
			ComAnomated2.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated2.transform.localPosition = Vec0P033;
			ComAnomated3.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated3.transform.localPosition = VecPP033;
			ComAnomated4.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated4.transform.localPosition = VecN0033;
			ComAnomated5.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated5.transform.localPosition = Vector3.zero;
			ComAnomated6.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated6.transform.localPosition = VecP0033;
			ComAnomated7.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated7.transform.localPosition = VecNN033;
			ComAnomated8.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated8.transform.localPosition = Vec0N033;
			ComAnomated9.gameObject.GetComponent<tk2dSprite> ().scale = Vec033;
			ComAnomated9.transform.localPosition = VecPN033;
			ComAnomated1.Play ("com2-0");
			ComAnomated2.Play ("com2-1");
			ComAnomated3.Play ("com2-2");
			ComAnomated4.Play ("com2-3");
			ComAnomated5.Play ("com2-4");
			ComAnomated6.Play ("com2-5");
			ComAnomated7.Play ("com2-6");
			ComAnomated8.Play ("com2-7");
			ComAnomated9.Play ("com2-8");
			break;
		}
	}

    /// <summary>
    /// Logs, then removes the GameObject; Unity destroys it after the current Update loop, so code
    /// later in this frame can still reach it.
    /// </summary>
    public void Destory()
    {
        Debug.Log("Destory");
        Destroy(gameObject);
    }
}

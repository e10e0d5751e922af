/*
 * Runs the end screen: each time it is enabled it resets and replays an entry animation, and every
 * frame it shows the score from SenceManager, records a new best in SSWPrefs and shows the
 * highest-cube sprite. Awake sets the start and end positions and prepares the tweened objects
 * before the first OnEnable.
 */
using UnityEngine;

public class EndingManager : MonoBehaviour {

    public SenceManager SM;
    public AudioManager AM;
    public tk2dTextMesh Score;
    public tk2dTextMesh BestScore;
    public tk2dSprite BestCube;
    public tk2dSprite BG;
    public tk2dSprite RePlayButten;
	public tk2dSprite ShareButten;
	public tk2dSprite Ending;
	public tk2dSprite BestCubeBG;

    int ScoreNum;
    int BestScoreNum;
    public Vector3 EndingStart;
    public Vector3 EndingEnd;
    public Vector3 RePlayStart;
    public Vector3 RePlayEnd;
	public Vector3 ShareStart;
	public Vector3 ShareEnd;

    /// <summary>
    /// Unity calls this on every activation, so the animation replays each time the panel is shown.
    /// </summary>
    void OnEnable()
    {
        EndingFlash();
    }

    void Awake()
    {
        EndingStart = new Vector3(6.5f, 1, 0);
        EndingEnd = new Vector3(0, 1, 0);
        RePlayStart = new Vector3(-1.2f,0,0);
        RePlayEnd = new Vector3(-1.2f,-2.8f,0);
		ShareStart = new Vector3(1.2f,0,0);
		ShareEnd = new Vector3(1.2f,-2.8f,0);
		iTween.Init(Ending.gameObject);
		iTween.Init(BestCubeBG.gameObject);
        iTween.Init(RePlayButten.gameObject);
        iTween.Init(ShareButten.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
        ScoreNum = SM.Score;
        Score.text = ScoreNum.ToString();

        // Saving the new best makes the stored value equal the score, so the sound plays once per
        // rise rather than every frame.
        if (SSWPrefs.GetInt("BestScore") < ScoreNum)
        {
            AM.Play("sfx_best_1");
            SSWPrefs.SetInt("BestScore", ScoreNum);
        }
        BestScore.text = SSWPrefs.GetInt("BestScore").ToString();

        // The sprite name is "Up" plus the highest cube, e.g. 9 gives "Up9".
        BestCube.SetSprite("Up"+FindObjectOfType<GameManager>().HighestCube.ToString());
	}

    /// <summary>
    /// The title slides from x 6.5 to 0 over 0.5s; after a 0.5s delay the best-cube background
    /// grows from zero and both buttons drop from y 0 to -2.8.
    /// </summary>
    void EndingFlash ()
    {
        Ending.transform.localPosition = EndingStart;
        RePlayButten.transform.localPosition = RePlayStart;
		ShareButten.transform.localPosition = ShareStart;
		BestCubeBG.transform.localScale = Vector3.zero;
        iTween.MoveTo(Ending.gameObject, EndingEnd, 0.5f);
		iTween.ScaleTo(BestCubeBG.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.5f));
        iTween.MoveTo(RePlayButten.gameObject, iTween.Hash("position", RePlayEnd, "time", 0.5f,"delay", 0.5f));
        iTween.MoveTo(ShareButten.gameObject, iTween.Hash("position", ShareEnd, "time", 0.5f, "delay", 0.5f));
    }
}

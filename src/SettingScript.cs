/*
 * Expands and collapses a fan-out menu when this object is clicked. Show spins and slides this
 * button and the share button apart, and scales the music, replay and home buttons up. DisShow
 * reverses all of that. IsShow tracks which state is showing, and an opened menu closes itself
 * after five seconds unless it is clicked again first.
 */
using UnityEngine;

public class SettingScript : MonoBehaviour {

    public tk2dSprite MusicButten;
    public tk2dSprite ReplayButten;
    public tk2dSprite HomeButten;
    public tk2dSprite ShareButten;
    public bool IsShow;
	// Use this for initialization
    void OnEnable () {
        // Each re-enable starts from the closed state, so the next click always opens the menu.
        IsShow = false;
    }
    void Awake()
    {
        iTween.Init(MusicButten.gameObject);
        iTween.Init(ReplayButten.gameObject);
        iTween.Init(HomeButten.gameObject);
        iTween.Init(ShareButten.gameObject);
        iTween.Init(this.gameObject);
    }
	// Update is called once per frame
	void Update () {
	
	}
    void OnMouseDown()
    {
        if (IsShow == false)
        {
            IsShow = true;
            // Cancelling first drops any pending DisShow timer, so an earlier open cannot close
            // this one early.
            CancelInvoke();
            Show();
            // DisShow is looked up by name, so renaming that method would stop the auto-close.
            Invoke("DisShow", 5f);
        }
        else
        {
            CancelInvoke();
            DisShow();
        }
    }
    void Show()
    {
        iTween.RotateTo(ShareButten.gameObject, new Vector3(0f, 0f, -180f), 1.2f);
        // Opening spreads the pair to x=2 and x=-2, and DisShow brings them back to x=1 and x=-1,
        // all at y=-4.2.
        iTween.MoveTo(ShareButten.gameObject, new Vector3(2f, -4.2f, 0f), 1f);
        iTween.RotateTo(gameObject, new Vector3(0f, 0f, 180f), 1.2f);
        iTween.MoveTo(gameObject, new Vector3(-2f, -4.2f, 0f), 1f);
        iTween.ScaleTo(MusicButten.gameObject, iTween.Hash("scale", Vector3.one, "time", 1f, "delay", 0.3f, "easetype", iTween.EaseType.easeOutBack));
        // Replay grows over 1.5 s with no delay. Music and home wait 0.3 s and then take 1 s, so
        // they finish at 1.3 s, before replay does.
        iTween.ScaleTo(ReplayButten.gameObject, iTween.Hash("scale", Vector3.one, "time", 1.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(HomeButten.gameObject, iTween.Hash("scale", Vector3.one, "time", 1f, "delay", 0.3f, "easetype", iTween.EaseType.easeOutBack));
    }
    void DisShow()
    {
        IsShow = false;
        iTween.RotateTo(ShareButten.gameObject, new Vector3(0f, 0f, 0f), 1.2f);
        iTween.MoveTo(ShareButten.gameObject, new Vector3(1f, -4.2f, 0f), 1f);
        iTween.RotateTo(gameObject, new Vector3(0f, 0f, 0f), 1.2f);
        iTween.MoveTo(gameObject, new Vector3(-1f, -4.2f, 0f), 1f);
        iTween.ScaleTo(MusicButten.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        // Replay shrinks after a 0.1 s delay over 0.45 s and ends at 0.55 s, just after music and
        // home end at 0.5 s.
        iTween.ScaleTo(ReplayButten.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.45f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(HomeButten.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }
}

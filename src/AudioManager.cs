/*
 * Plays named sound effects and toggles the game's audio on and off, both through the single
 * AudioSource on this GameObject. The clips are assigned in the Inspector. Because muting silences
 * that same source, a muted manager also swallows every one-shot requested through Play.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioClip efx_combine_1;
	public AudioClip efx_combine_2;
	public AudioClip efx_combine_3;
	public AudioClip efx_combine_4;
	public AudioClip efx_combine_5;
	public AudioClip efx_combine_6;
	public AudioClip efx_combine_7;
	public AudioClip efx_combine_8;
	public AudioClip efx_combine_9;
	public AudioClip sfx_best_1;
	public AudioClip sfx_over_1;
	public AudioClip sfx_win_1;
	public AudioClip Click;
	public AudioClip ClickWrong;

	public void Play(string clipName)
	{
		// A clip name is matched against the exact case labels, so matching is case-sensitive. An
		// unknown name falls through with no sound and no error.
		switch(clipName)
		{
		case "efx_combine_1":
			this.audio.PlayOneShot(efx_combine_1);
			break;
		case "efx_combine_2":
			this.audio.PlayOneShot(efx_combine_2);
			break;
		case "efx_combine_3":
			this.audio.PlayOneShot(efx_combine_3);
			break;
		case "efx_combine_4":
			this.audio.PlayOneShot(efx_combine_4);
			break;
		case "efx_combine_5":
			this.audio.PlayOneShot(efx_combine_5);
			break;
		case "efx_combine_6":
			this.audio.PlayOneShot(efx_combine_6);
			break;
		case "efx_combine_7":
			this.audio.PlayOneShot(efx_combine_7);
			break;
		case "efx_combine_8":
			this.audio.PlayOneShot(efx_combine_8);
			break;
		case "efx_combine_9":
			this.audio.PlayOneShot(efx_combine_9);
			break;

		case "sfx_best_1":
			this.audio.PlayOneShot(sfx_best_1);
			break;
		case "sfx_over_1":
			this.audio.PlayOneShot(sfx_over_1);
			break;
		case "sfx_win_1":
			this.audio.PlayOneShot(sfx_win_1);
			break;

		case "Click":
			this.audio.PlayOneShot(Click);
			break;
		case "ClickWrong":
			this.audio.PlayOneShot(ClickWrong);
			break;
		}
	}
	public void Musicoff(tk2dSprite MusicButten)
	{
		// Each call flips the source's mute state and shows the sprite for the new state. A button
		// named exactly "Music" gets the btn_sound_* sprites, and any other button gets the
		// alternate sprite pair.
		if(audio.mute == false)
		{
			if(MusicButten.name =="Music")
			{
				MusicButten.SetSprite("btn_sound_off");
			}else{
				MusicButten.SetSprite("声音关");
			}
			audio.mute = true;
		}else{
			if(MusicButten.name =="Music")
			{
				MusicButten.SetSprite("btn_sound_on");
			}else{
				MusicButten.SetSprite("声音开");
			}
			audio.mute = false;
		}
	}
}

/*
 * Each frame, picks one of seven preset colours at random and assigns it as the particle system's
 * start colour, so newly emitted particles vary in colour. Each preset's alpha is chosen once in
 * Start.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour {
	private int type;
	private Color32 cubecolor1;
	private Color32 cubecolor2;
	private Color32 cubecolor3;
	private Color32 cubecolor4;
	private Color32 cubecolor5;
	private Color32 cubecolor6;
	private Color32 cubecolor7;
	void Start () {
		cubecolor1 = new Color32(217,19,140,RandomAlpha());
		cubecolor2 = new Color32(231,51,159,RandomAlpha());
		cubecolor3 = new Color32(254,110,164,RandomAlpha());
		cubecolor4 = new Color32(254,158,164,RandomAlpha());
		cubecolor5 = new Color32(254,179,155,RandomAlpha());
		cubecolor6 = new Color32(254,58,143,RandomAlpha());
		cubecolor7 = new Color32(229,196,175,RandomAlpha());
	}
	
	// Update is called once per frame
	void Update () {
		Type();
	}
	void Type() {
		// The integer Random.Range excludes its maximum, so this yields 1 to 7 and matches the
		// seven cases.
		type = Random.Range(1,8);
		switch(type) {
			case 1:
				 transform.particleSystem.startColor = cubecolor1;
				 break;
			case 2:
				 transform.particleSystem.startColor = cubecolor2;
				 break;
			case 3:
				 transform.particleSystem.startColor = cubecolor3;
				 break;
			case 4:
				 transform.particleSystem.startColor = cubecolor4;
				 break;
			case 5:
				 transform.particleSystem.startColor = cubecolor5;
				 break;
			case 6:
				 transform.particleSystem.startColor = cubecolor6;
				 break;
			case 7:
				 transform.particleSystem.startColor = cubecolor7;
				 break;
		}
	}
	private byte RandomAlpha() {
		// Yields an alpha from 100 to 199, since the maximum is excluded.
		return (byte)Random.Range(100,200);
	}
}

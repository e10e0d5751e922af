// Replaces 2D Toolkit (tk2d), the sprite plug-in: a sprite is only its name, with the colour, scale
// and sorting order that the scripts set; nothing is drawn.
using UnityEngine;

public class tk2dSprite : Component
{
	public string spriteName = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : Component
{
	public string text = "";
}

public class tk2dSpriteAnimator : Component
{
	public string clip;
	public void Play(string name) { clip = name; }
}

public class tk2dCamera : Component
{
	public tk2dCameraResolutionOverride[] resolutionOverride;
}

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { None, FitWidth, FitHeight }
	public AutoScaleMode autoScaleMode;
}

// Stand-in for NGUI, which is not here: an alpha on panels and sprites, a text on labels, and the
// alpha tween. Nothing is drawn.
using System;
using UnityEngine;

public class UIRect : MonoBehaviour { public float alpha = 1; }
public class UIPanel : UIRect { }
public class UISprite : UIRect { }
public class UILabel : MonoBehaviour { public string text = ""; }

/// <summary>
/// Fades the alpha of the panel or sprite on its own object, frame by frame over duration, from
/// wherever it stands toward to (PlayForward) or from (PlayReverse).
/// </summary>
public class TweenAlpha : MonoBehaviour
{
	public float from;
	public float to = 1;
	public float duration = 1;
	int direction;

	public void PlayForward () { direction = 1; }
	public void PlayReverse () { direction = -1; }

	void Update ()
	{
		if (direction == 0) return;
		var rect = GetComponent<UIRect> ();
		float target = direction > 0 ? to : from, step = Math.Abs (to - from) * Time.deltaTime / duration;
		rect.alpha = Math.Abs (target - rect.alpha) <= step ? target : rect.alpha + Math.Sign (target - rect.alpha) * step;
	}
}

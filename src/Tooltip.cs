/*
 * Shows a popup text tooltip that grows in from zero width and shrinks back out, and plays a sound
 * on each. Callers use getInstance to load the prefab at zero scale, then Configure to set the
 * text and mirroring, then Show to animate it in. Hide animates it out and destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Tooltip : MonoBehaviour {

	public enum Orientation
	{
		TOP_LEFT,
		TOP_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_RIGHT
	}
	public Orientation orientation = Orientation.BOTTOM_RIGHT;
	/// <summary>
	/// Sign pattern set by SetOrientation; negative components mirror the tooltip, and Show and
	/// Hide tween toward this value.
	/// </summary>
	Vector3 scale = Vector3.one;

	public void SetOrientation(Orientation orientation)
	{
		this.orientation = orientation;
		switch (orientation) {
		case Orientation.TOP_LEFT:
			this.scale = new Vector3 (-1f, -1f, 1f);
			break;
		case Orientation.TOP_RIGHT:
			this.scale = new Vector3 (1f, -1f, 1f);
			break;
		case Orientation.BOTTOM_LEFT:
			this.scale = new Vector3 (-1f, 1f, 1f);
			break;
		case Orientation.BOTTOM_RIGHT:
			this.scale = Vector3.one;
			break;
		}

		// Child 0 holds the Text, and the root gets the same flip in Configure. For TOP_LEFT,
		// (-1,-1) on both multiplies to (1,1), so the text reads unmirrored inside a mirrored
		// frame.
		this.transform.GetChild (0).localScale = this.scale;
	}

	public Tooltip Configure(string text, Orientation orientation = Orientation.BOTTOM_RIGHT)
	{
		this.SetOrientation (orientation);

		Transform t = this.transform;
		t.localScale = this.scale;
		// Width starts at zero while y keeps its sign, so Show grows the tooltip horizontally
		// only.
		t.localScale = new Vector3 (0f, t.localScale.y, t.localScale.z);

		t.GetChild (0).GetComponent<Text> ().text = text;

		return this;
	}

	public Tweener Show(Vector3 pos, float wait = 0f, bool isAutoHide = false)
	{
		this.Invoke ("PlayAppearSound", wait);

		if (isAutoHide) {
				// The five seconds count from this call, not from the end of wait.
				this.Invoke ("Hide", 5f);
		}

		return transform.DOScale (scale, 0.5f).SetEase (Ease.OutBack).SetDelay(wait).OnStart
		(
			delegate
			{
				// Position is applied only when the tween starts, after the delay.
				this.transform.position = pos;
			}
		);
	}

	void PlayAppearSound() {
		SoundController.SharedController ().PlayFX ( SoundController.SharedController ().AppearSound );
	}

	public Tweener Hide()
	{
		SoundController.SharedController ().PlayFX ( SoundController.SharedController ().DisappearSound );

		Vector3 v = scale;
		v.x = 0;
		
		return transform.DOScale (v, 0.375f).SetEase (Ease.InBack).OnComplete 
		(
			delegate
			{
				Destroy(this.gameObject);
			}
		);
	}

	public static Tooltip getInstance(Transform parent)
	{
		Transform obj = Resources.Load<Transform> ("Tooltip");
		Transform instance = Instantiate (obj);
		instance.SetParent (parent);
		
		instance.localScale = Vector3.zero;
		
		return instance.GetComponent<Tooltip> ();
	}
}

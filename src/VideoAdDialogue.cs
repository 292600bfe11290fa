/*
 * Runs a dialogue offering a rewarded video ad: it pops in with a bounce and a sound, and it
 * closes by shaking the pressed control and then shrinking away. Choosing to watch closes the
 * dialogue the same way and asks AdController to play a video.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VideoAdDialogue : MonoBehaviour {

	public void Show()
	{
		float duration = 0.375f;
		
		transform.DOScale (Vector3.one, duration).SetEase (Ease.OutBack);
		SoundController.SharedController ().PlayFX ( SoundController.SharedController ().AppearSound );
	}

	public void OnClickClose(Transform t)
	{
		t.DOShakeScale(0.5f, 0.1f, 10, 90).OnComplete (delegate {
			transform.DOScale (Vector3.zero, 0.5f).SetEase (Ease.InBack);
		});

		SoundController.SharedController ().PlayFX ( SoundController.SharedController ().DisappearSound );
		// Two seconds leaves time for the 0.5 s shake and 0.5 s shrink before destruction.
		Destroy (this.gameObject, 2f);
	}

	public void OnClickWatchVideoAd(Transform t)
	{
		this.OnClickClose (t);
		AdController.SharedInstance ().ShowBestRewardedVideo ();
	}

	public static VideoAdDialogue getInstance(Transform parent)
	{
		Transform obj = Resources.Load<Transform> ("VideoAdDialogue");
		Transform instance = Instantiate (obj);
		instance.SetParent (parent);
		
		instance.localScale = Vector3.zero;
		
		return instance.GetComponent<VideoAdDialogue> ();
	}
}

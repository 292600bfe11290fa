/*
 * Shows the saved coin count in the meter at Start and whenever asked, hides both item grids once
 * dressing is completed, and opens the video ad dialogue from the coins meter's plus button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressingScene : MonoBehaviour
{
	public Text coinsText;
	public Transform coinPlaceHolder;

	void Start()
	{
		UpdateCoinsMeter ();
	}

	public void UpdateCoinsMeter()
	{
		coinsText.text = "" + InventoryController.GetCoins ();
	}

	public void OnDressingCompleted()
	{
		DressingItemManager manager = GetComponent<DressingItemManager> ();
		manager.HideSubGrid ();
		manager.HideMainGrid ();
	}

	//The + button on the coins meter.
	public void OnClickPlusButton()
	{
		VideoAdDialogue.getInstance (transform).Show ();
	}
}

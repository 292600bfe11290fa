/*
 * Runs the dressing screen's two item grids. A main-grid button picks a category by its object
 * name and loads that category's sprites through the character. It then slides the sub grid out,
 * rebuilds it with one button per sprite and slides it back in. A sub-grid click wears an owned
 * item, buys one the player can afford, or shows a not-enough-coins hint. Both click handlers
 * share the selected category and the progress list; the list decides when the scene's completion
 * handler runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DressingItemManager : MonoBehaviour
{
	public DressingCharacter character;
	public GameObject SubGridButtonPrefab;
	public Transform subGridTransform;
	public Transform mainGridTransform;
	private DressingCharacter.DressType selectedDressType;

	/// <summary>
	/// Categories worn at least once, each added only once; its count drives completion.
	/// </summary>
	private List<DressingCharacter.DressType> progressTrackerList;

	// Use this for initialization
	void Start () 
	{
		progressTrackerList = new List<DressingCharacter.DressType>();
		pulseMainGridButtons ();

		AdController.SharedInstance().CacheRewardedVideos();
	}

	public void OnClickSubGridButton(int index, RectTransform rt)
	{
		SoundController.SharedController().PlayCatSounds();
		rt.DOShakeScale (0.5f, 0.1f, 10, 90f);
		if (InventoryController.isItemPurchased(selectedDressType, index)) {
			character.ChangeCharacterSprite (selectedDressType, index);

			// Only the first owned item worn in a category earns 3 coins, because the category is
			// added to the list below.
			if (progressTrackerList.Contains (selectedDressType) == false) {
				InventoryController.AddCoins (3);
				GetComponent<DressingScene>().UpdateCoinsMeter();
				SoundController.SharedController().PlayFX(SoundController.SharedController().CoinsSound);
				GameObject particleEffect = GameController.getParticleSystem("CoinsDrop", -1, -1);
				particleEffect.transform.position = rt.position;
				Destroy (particleEffect, 4f);
			}
		} else if (InventoryController.canPurchase(selectedDressType, index) == false) {
			Tooltip.getInstance (transform.GetChild (0)).Configure ("You don't have enough coins to buy this item.\nTouch + button on coins meter to add more coins.", Tooltip.Orientation.BOTTOM_RIGHT).Show (rt.position, 0.1f, true);
			return;
		} else {
			InventoryController.purchaseItem (selectedDressType, index);
			// The price badge is the button's first child; it is hidden once the item is bought.
			rt.GetChild (0).gameObject.SetActive (false);
			character.ChangeCharacterSprite (selectedDressType, index);
			GetComponent<DressingScene>().UpdateCoinsMeter();
			SoundController.SharedController().PlayFX(SoundController.SharedController().CoinsSound);
			GameObject particleEffect = GameController.getParticleSystem("Coins", -1, -1);
			particleEffect.transform.position = GetComponent<DressingScene>().coinPlaceHolder.position;
			Destroy (particleEffect, 4f);
		}
		// Runs once an item is worn; a click with too few coins returned above and counts nothing.
		if (progressTrackerList.Contains (selectedDressType) == false) {
			progressTrackerList.Add (selectedDressType);
			int totalDressingTypes = Enum.GetNames (typeof(DressingCharacter.DressType)).Length;
			// With six categories the threshold is 5, so one category may stay untouched. The
			// check runs only when a new category is added, so it passes on the fifth and again on
			// the sixth.
			if (progressTrackerList.Count >= totalDressingTypes - 1) {
				OnDressingCompleted ();
			}
		}
	}

	private void OnDressingCompleted()
	{
		GetComponent<DressingScene>().OnDressingCompleted();
	}
		
	public void OnClickMainGridButton(Transform t)
	{		
		SoundController.SharedController().PlayButtonSound();
		// A name that matches no case keeps the previously selected category.
		switch (t.name) {
		case "CapButton":
			selectedDressType = DressingCharacter.DressType.CAP;
			break;
		case "DressButton":
			selectedDressType = DressingCharacter.DressType.DRESS;
			break;
		case "ShoesButton":
			selectedDressType = DressingCharacter.DressType.SHOES;
			break;
		case "DecorationButton":
			selectedDressType = DressingCharacter.DressType.DECORATION;
			break;
		case "MaskButton":
			selectedDressType = DressingCharacter.DressType.MASK;
			break;
		case "GlassesButton":
			selectedDressType = DressingCharacter.DressType.GLASSES;
			break;
		default:
			break;
		}
		// Loading here replaces the character's stored sprites before the grid is rebuilt, so
		// sub-grid indices match what a click will wear.
		Sprite[] selectedSprites = character.selectSprites (selectedDressType);

		HideSubGrid().OnComplete (() => {
			changeSubGrid (selectedSprites, selectedDressType);

			// Shown only once the hide is done; on arrival a downward fling animates the list
			// scrolling.
			ShowSubGrid().OnComplete (() => {
				subGridTransform.GetComponent<ScrollRect> ().velocity = Vector2.down * 2000;
			});
		});

		// Stops this button's endless pulse without completing it, then eases it back to normal
		// scale.
		t.DOKill (false);
		t.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutQuad);
	}

	private void changeSubGrid(Sprite[] subGridSprites, DressingCharacter.DressType selectedDressType)
	{
		//Destroy all the existing children in the content scrollview.
		Transform content = subGridTransform.GetComponent<ScrollRect> ().content;
		// Destroy waits until the end of the frame, so childCount stays fixed during the loop and
		// every old button is removed.
		for (int i = 0; i < content.childCount; i++) {
			Destroy (content.GetChild (i).gameObject);
		}
		//Create new buttons for the new sprites.
		int index = 0;
		foreach (Sprite spr in subGridSprites) {
			GameObject button = Instantiate (SubGridButtonPrefab, Vector3.zero, Quaternion.identity);
			button.transform.SetParent(content);
			button.transform.localScale = Vector3.one;
			button.GetComponent<Image> ().sprite = spr;
			Vector3 pos = button.transform.position;
			pos.z = 0;	//Reset z pos to 0.
			button.transform.position = pos;

			//Set OnCLickListener for the button
			int itemIndex = index;
			button.GetComponent<Button> ().onClick.AddListener (delegate {
				OnClickSubGridButton (itemIndex, button.GetComponent<RectTransform> ());
			});

			// An unbought item shows its badge, and the price text goes in the badge's first
			// child.
			if (InventoryController.isItemPurchased (selectedDressType, index) == false) {
				Transform priceBadge = button.transform.GetChild (0);
				priceBadge.gameObject.SetActive (true);
				priceBadge.GetChild (0).GetComponent<Text> ().text = "" + InventoryController.getPrice(selectedDressType, index);	
			}
			index++;
		}

		//Set the position and size of the content scroll view.
		content.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
		Vector2 currentSize = content.GetComponent<RectTransform> ().sizeDelta;
		// Rows are 150 tall with 25 gaps and 100 extra; for example, 4 items give 4*150 + 3*25 +
		// 100 = 775.
		currentSize.y = index * 150 + (index - 1) * 25 + 100;
		content.GetComponent<RectTransform> ().sizeDelta = currentSize;
	}

	private void pulseMainGridButtons()
	{
		Transform mainPanel = mainGridTransform.GetChild (0);
		for (int i = 0; i < mainPanel.childCount; i++) {
			Transform child = mainPanel.GetChild (i);
			// Each child pulses between scale 1 and 1.1 forever, tagged with its name as the tween
			// id.
			child.DOScale (new Vector3 (1.1f, 1.1f, 1.1f), 1f).SetLoops (-1, LoopType.Yoyo).SetEase (Ease.InOutSine).SetId (child.name);
		}
	}

	public Tweener HideSubGrid()
	{
		RectTransform rt = subGridTransform.GetComponent<RectTransform> ();
		// Slides the sub grid right by its own width; the tween is returned so the caller can
		// chain its next step.
		return rt.DOAnchorPos (new Vector2 (rt.sizeDelta.x, 0), 0.5f).SetEase (Ease.OutQuad);
	}

	public Tweener HideMainGrid()
	{
		RectTransform rt = mainGridTransform.GetComponent<RectTransform> ();
		// Drops the main grid 300 units below its resting position.
		return rt.DOAnchorPos (new Vector2 (0, -300), 0.5f).SetEase(Ease.InQuad);
	}

	public Tweener ShowMainGrid()
	{
		RectTransform rt = mainGridTransform.GetComponent<RectTransform> ();
		return rt.DOAnchorPos (Vector2.zero, 0.5f).SetEase (Ease.OutQuad);
	}

	private Tweener ShowSubGrid()
	{
		RectTransform rt = subGridTransform.GetComponent<RectTransform> ();
		return rt.DOAnchorPos (Vector2.zero, 0.5f).SetEase (Ease.InQuad);
	}
}

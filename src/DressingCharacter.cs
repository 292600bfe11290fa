/*
 * Shows the chosen character and dresses it, with one image slot for each item category. A
 * category's sprites are loaded from a resources folder and sorted by their numeric names. The
 * sorted array is kept, so an index passed later to the sprite change picks from the most recently
 * loaded category; a load for that category must come first. The first sprite change also shows a
 * one-time drag hint.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DressingCharacter : MonoBehaviour
{
	public enum DressType{
		CAP,
		DECORATION,
		DRESS,
		GLASSES,
		MASK,
		SHOES
	}

	public Image capImage;
	public Image decorationImage;	
	public Image dressImage;
	public Image glassesImage;
	public Image maskImage;
	public Image shoesImage;
	//For selected sprites
	private Sprite[] selectedSprites;

	/// <summary>
	/// Set by the first sprite change, so the drag hint appears only once per instance.
	/// </summary>
	private bool dragTutorialShown = false;

	void Awake()
	{
		//Show the selected character.
		GetComponent<Image>().sprite = GameController.SharedInstance().selectedCharacter;
	}
		
	/// <summary>
	/// Picks the slot image for the type, shakes it, makes it visible and gives it
	/// selectedSprites[index]; an index past the last loaded array throws.
	/// </summary>
	public void ChangeCharacterSprite(DressType type, int index)
	{
		Image image = null;
		switch (type) {
			case DressType.CAP:
	            image = capImage;
	            break;
	        case DressType.DECORATION:
	            image = decorationImage;
	            break;
	        case DressType.DRESS:
	            image = dressImage;
	            break;
	        case DressType.SHOES:
	            image = shoesImage;
	            break;
	        case DressType.GLASSES:
	            image = glassesImage;
	            break;
	        case DressType.MASK:
	            image = maskImage;
	            break;
			default:
				break;
		}
		image.transform.DOShakeScale(0.5f, 0.1f, 10, 90f);
		image.gameObject.SetActive(true);
		image.sprite = selectedSprites[index];

		if (dragTutorialShown == false) {
			dragTutorialShown = true;
			Tooltip.getInstance(transform.parent).Configure("Drag this object anywhere on screen.", Tooltip.Orientation.TOP_LEFT).Show (image.transform.position, 0.1f, true);
		}
	}

	public Sprite[] selectSprites(DressType itemType)
	{
		Sprite[] sprites = Resources.LoadAll<Sprite>(getFolderName(itemType) + "/");
		// Parsing names as integers puts "2" before "10", so array positions match numeric item
		// indices; a sprite name that is not an integer makes int.Parse throw.
		Array.Sort<Sprite>(sprites, (sp1, sp2) => int.Parse (sp1.name).CompareTo (int.Parse (sp2.name)));
		selectedSprites = sprites;

		return sprites;
	}

	private string getFolderName(DressType itemType)
	{
		// For example, MASK gives "DressingScene/Masks", which is loaded with a trailing slash.
		string folder = "DressingScene/";
        switch (itemType)
		{
			case DressType.CAP:
	            folder += "Caps";
	            break;
	        case DressType.DECORATION:
	            folder += "Decorations";
	            break;
	        case DressType.DRESS:
	            folder += "Dresses";
	            break;
	        case DressType.GLASSES:
	            folder += "Glasses";
	            break;
	        case DressType.MASK:
	            folder += "Masks";
	            break;
	        case DressType.SHOES:
	            folder += "Shoes";
	            break;
			default:
				break;
		}
		return folder;
	}
}

// The host, doing what Unity and the scene file would: blank placeholder art and the prefabs, the
// dressing scene built and wired as the inspector would, frames, and the player's clicks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
	/// <summary>
	/// canvas is the root of everything Find searches; content is the sub grid's first child, where
	/// the item buttons that Click and Screen index end up.
	/// </summary>
	public Transform canvas, mainPanel, subGrid, content;
	public DressingScene dressingScene;
	public DressingItemManager manager;

	// Starts from an empty world and runs the scene's first second.
	public Scene()
	{
		// Reset comes first so the assets, PlayerPrefs, live behaviours and ad state left by an
		// earlier Scene are gone, since each test builds its own Scene.
		Engine.Reset ();
		GameController.SharedInstance ().selectedCharacter = new Sprite { name = "character" };
		// Eleven sprites per folder, indexes 0 to 10; Resources.Add names each by its last path
		// part, so Screen prints items as "0" to "10".
		foreach (string folder in new[] { "Caps", "Decorations", "Dresses", "Glasses", "Masks", "Shoes" }) {
			for (int i = 0; i <= 10; i++) {
				Resources.Add ("DressingScene/" + folder + "/" + i, new Sprite ());
			}
		}
		// Child 0 of the item button is the Price badge, hidden at first, with a Text child;
		// Screen shows " $" and that text only while the badge is active.
		GameObject button = new GameObject ("SubGridButton");
		button.AddComponent<Image> ();
		button.AddComponent<Button> ();
		Child (Child (button, "Price"), "Text").AddComponent<Text> ();
		button.transform.GetChild (0).gameObject.SetActive (false);
		GameObject tooltip = new GameObject ("Tooltip");
		tooltip.AddComponent<Tooltip> ();
		Child (tooltip, "Text").AddComponent<Text> ();
		// Close becomes child 0 and Watch child 1, the order Click relies on.
		GameObject dialogue = new GameObject ("VideoAdDialogue");
		dialogue.AddComponent<VideoAdDialogue> ();
		Child (dialogue, "Close");
		Child (dialogue, "Watch");
		Resources.Add ("Tooltip", tooltip);
		Resources.Add ("VideoAdDialogue", dialogue);
		Resources.Add ("Particles/CoinsDrop", new GameObject ("CoinsDrop"));
		Resources.Add ("Particles/Coins", new GameObject ("Coins"));

		GameObject root = new GameObject ("Canvas"), scene = Child (root, "DressingScene");
		canvas = root.transform;
		Child (scene, "Tooltips");
		// AudioSource comes before SoundController, whose PlayFX looks it up; in the stub
		// AddComponent runs Awake at once, so the SoundController is already the shared one when
		// the scene's own behaviours are added.
		scene.AddComponent<AudioSource> ();
		SoundController sound = scene.AddComponent<SoundController> ();
		sound.ButtonSound = new AudioClip { name = "button" };
		sound.CoinsSound = new AudioClip { name = "coins" };
		sound.AppearSound = new AudioClip { name = "appear" };
		sound.DisappearSound = new AudioClip { name = "disappear" };
		sound.CatSounds = new[] { new AudioClip { name = "meow" } };
		dressingScene = scene.AddComponent<DressingScene> ();
		manager = scene.AddComponent<DressingItemManager> ();

		GameObject character = Child (root, "Character");
		character.AddComponent<Image> ();
		// Awake runs inside AddComponent but Start waits for Engine.Run, so every field set from
		// here to the last line of the constructor is in place when Start runs.
		DressingCharacter dressing = manager.character = character.AddComponent<DressingCharacter> ();
		// Slots start inactive and Screen lists only active ones, so "wears:" stays empty until
		// something is put on.
		dressing.capImage = Slot (character, "cap");
		dressing.decorationImage = Slot (character, "decoration");
		dressing.dressImage = Slot (character, "dress");
		dressing.glassesImage = Slot (character, "glasses");
		dressing.maskImage = Slot (character, "mask");
		dressing.shoesImage = Slot (character, "shoes");

		GameObject mainGrid = Child (root, "MainGrid"), panel = Child (mainGrid, "Panel"), grid = Child (root, "SubGrid");
		// The order fixes the child indexes: CapButton is 0 and GlassesButton 5, which the tests
		// use.
		foreach (string name in new[] { "CapButton", "DressButton", "ShoesButton", "DecorationButton", "MaskButton", "GlassesButton" }) {
			Child (panel, name);
		}
		// The tests expect the sub grid parked at x = sizeDelta.x, here 400, while it slides in.
		grid.GetComponent<RectTransform> ().sizeDelta = new Vector2 (400, 1000);
		grid.AddComponent<ScrollRect> ().content = Child (grid, "Content").GetComponent<RectTransform> ();
		GameObject meter = Child (root, "CoinsMeter");
		dressingScene.coinsText = meter.AddComponent<Text> ();
		dressingScene.coinPlaceHolder = Child (meter, "Coin").transform;

		manager.SubGridButtonPrefab = button;
		subGrid = manager.subGridTransform = grid.transform;
		manager.mainGridTransform = mainGrid.transform;
		mainPanel = panel.transform;
		// The grid's only child, the same object made the ScrollRect content above.
		content = subGrid.GetChild (0);
		// One second is 64 frames of 1/64 s, and the first of them runs every pending Start.
		Engine.Run (1f);
	}

	/// <summary>
	/// Returns the new child so calls can nest, as in the button's Price/Text chain.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		return child;
	}

	static Image Slot(GameObject character, string name)
	{
		GameObject slot = Child (character, name);
		slot.SetActive (false);
		return slot.AddComponent<Image> ();
	}

	// One click (or a wait), then one second, then what the screen shows.
	public string Click(string line)
	{
		// The first word picks the command; "item" and "wait" read a second word, and any other
		// line is the full name of a main grid button, looked up with First among the panel's
		// children.
		string[] words = line.Split (' ');
		// The last dialogue in tree order, or null when none exists.
		VideoAdDialogue dialogue = Find<VideoAdDialogue> ().LastOrDefault ();
		switch (words [0]) {
		case "item":
			content.GetChild (int.Parse (words [1])).GetComponent<Button> ().onClick.Invoke ();
			break;
		case "plus":
			dressingScene.OnClickPlusButton ();
			break;
		case "watch":
			dialogue.OnClickWatchVideoAd (dialogue.transform.GetChild (1));
			break;
		case "close":
			dialogue.OnClickClose (dialogue.transform.GetChild (0));
			break;
		case "wait":
			Engine.Run (float.Parse (words [1]));
			break;
		default:
			manager.OnClickMainGridButton (Children (mainPanel).First (t => t.name == line));
			break;
		}
		// Every command is followed by one more second, so "wait 2" advances three seconds in all.
		Engine.Run (1f);
		return Screen ();
	}

	public string Screen()
	{
		// Each active slot as its name and sprite name, such as "cap 0".
		IEnumerable<string> worn = Children (manager.character.transform).Where (t => t.gameObject.activeSelf).Select (t => t.name + " " + t.GetComponent<Image> ().sprite.name);
		// Each item as its sprite name, plus " $" and the price text while badge child 0 is
		// active, such as "1 $5".
		IEnumerable<string> items = Children (content).Select (t => t.GetComponent<Image> ().sprite.name
			+ (t.GetChild (0).gameObject.activeSelf ? " $" + t.GetChild (0).GetChild (0).GetComponent<Text> ().text : ""));
		// Then each tooltip's text on one line, the dialogue while its x scale is above zero, and
		// each grid as out once moved off 0 on its axis.
		return "coins " + dressingScene.coinsText.text + " | wears: " + string.Join (", ", worn) + " | items: " + string.Join (", ", items)
			+ string.Concat (Find<Tooltip> ().Select (t => " | tooltip: " + t.transform.GetChild (0).GetComponent<Text> ().text.Replace ('\n', ' ')))
			+ (Find<VideoAdDialogue> ().Any (d => d.transform.localScale.x > 0) ? " | video dialogue" : "")
			+ (subGrid.GetComponent<RectTransform> ().anchoredPosition.x != 0 ? " | sub grid out" : "")
			+ (manager.mainGridTransform.GetComponent<RectTransform> ().anchoredPosition.y != 0 ? " | main grid out" : "");
	}

	public IEnumerable<T> Find<T>() where T : Component
	{
		// Searches the whole tree under canvas, canvas included, parents before children.
		return All (canvas).Select (t => t.GetComponent<T> ()).Where (c => c != null);
	}

	static IEnumerable<Transform> All(Transform t)
	{
		return Children (t).SelectMany (All).Prepend (t);
	}

	static IEnumerable<Transform> Children(Transform t)
	{
		return Enumerable.Range (0, t.childCount).Select (t.GetChild);
	}
}

/*
 * Holds one lazily made shared instance carrying the character chosen before this scene, and
 * clones a prefab from Resources under Particles/ at the given x and y, with z 0.
 */
using UnityEngine;

public class GameController
{
	private static GameController instance;

	//The character chosen before this scene.
	public Sprite selectedCharacter;

	public static GameController SharedInstance()
	{
		if (instance == null) {
			instance = new GameController ();
		}
		return instance;
	}

	public static GameObject getParticleSystem(string name, int x, int y)
	{
		GameObject particles = Object.Instantiate (Resources.Load<GameObject> ("Particles/" + name));
		particles.transform.position = new Vector3 (x, y, 0);
		return particles;
	}
}

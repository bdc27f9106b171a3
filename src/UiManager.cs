/*
 * Hides the level-complete panel at start and shows it on LevelComplete.
 */
using UnityEngine;

public class UiManager : MonoBehaviour {
	public GameObject levelcomplete;

	void Start () {
		levelcomplete.SetActive(false);
	}

	public void LevelComplete () {
		levelcomplete.SetActive(true);
	}
}

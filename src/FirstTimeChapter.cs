/*
 * Shows this object at full scale only while the linked level's progress is 0; otherwise destroys
 * it.
 */
using UnityEngine;

public class FirstTimeChapter : MonoBehaviour {
	public LevelButton levelRef;

	private void Start() {
		if (LevelManager.getStarProgress(levelRef.sceneToPlayName) != 0) {
			Destroy(gameObject);
		} else {
			transform.localScale = Vector3.one;
		}
	}
}

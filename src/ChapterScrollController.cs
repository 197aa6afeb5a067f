/*
 * On Start, restores the chapter scroll position saved under the current scene's name; onScroll
 * saves it again.
 */
using UnityEngine;

public class ChapterScrollController : MonoBehaviour {
	public tk2dUIScrollableArea scrollUnit;

	private void Start() {
		scrollUnit.Value = Player1.loadScrollPosition(Application.loadedLevelName);
	}

	public void onScroll() {
		Player1.saveScrollPosition(Application.loadedLevelName, scrollUnit.Value);
	}
}

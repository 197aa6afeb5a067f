/*
 * Runs the pre-battle intro. On Start it writes the objective text for the mission type and scales
 * in the ready panel. When the start button is clicked it swaps to the start panel, hides it,
 * starts the battle through the winning conditions and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class StartGameDisplay : MonoBehaviour {
	public GameObject readyObj;
	public GameObject startObj;
	public tk2dTextMesh objectiveText;
	public WinningConditions wc;
	public float showStart = 1.0f;
	
	void Start () {
		init();
	}
	
	public void executeClickFromStartButton() {
		StartCoroutine(startingTheGame());
	}
	
	private void init() {
		setGameTypeObjective();
		LeanTween.scale(readyObj, Vector3.one, 0.5f).setEase(LeanTweenType.easeInCubic);
	}
	
	/// <summary>
	/// With showStart at 1.0, the ready panel shrinks during the first 0.3 s and the start panel
	/// grows and stays for 1.0 s. After a 0.4 s wait covering its shrink, the battle starts about
	/// 1.7 s after the click.
	/// </summary>
	private IEnumerator startingTheGame() {
		LeanTween.scale(readyObj, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInCubic);
		yield return new WaitForSeconds(0.3f);
		LeanTween.scale(startObj, Vector3.one, 0.2f).setEase(LeanTweenType.easeInCubic);
		yield return new WaitForSeconds(showStart);
		LeanTween.scale(startObj, Vector3.zero, 0.2f).setEase(LeanTweenType.easeInCubic);
		yield return new WaitForSeconds(0.4f);
		wc.startGame();
		// startGame runs before the object is destroyed, and destroying it ends this coroutine.
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Time-limited types show TimeGiven and move-limited types show allowedMoves. Scores use
	/// thousands separators, so 12500 shows as 12,500 under an English culture. A type without a
	/// case leaves the text unchanged.
	/// </summary>
	private void setGameTypeObjective() {
		switch(wc.gameType) {
			case WinningGroup.TimedGame:
				objectiveText.text = "Get at least " + string.Format("{0:#,###0}", wc.scoreOne)
										+ " score by\n" + wc.TimeGiven.ToString() + " seconds~!";
				break;
			case WinningGroup.MaxMovesGame:
				objectiveText.text = "Get at least " + string.Format("{0:#,###0}", wc.scoreOne)
										+ " score in\n" + wc.allowedMoves.ToString() + " moves~!";
				break;
			case WinningGroup.getTreasureGameWithMaxTime:
				objectiveText.text = "Rescue the escaping civilians by\n" + wc.TimeGiven.ToString() + " seconds~!";
				break;
			case WinningGroup.getTreasureWithMaxMoves:
				objectiveText.text = "Rescue the escaping civilians by\n" + wc.allowedMoves.ToString() + " moves~!";
				break;
			case WinningGroup.getTypesGameWithMaxMoves:
				objectiveText.text = "Collect the selected elements by\n" + wc.allowedMoves.ToString() + " moves~!";
				break;
			case WinningGroup.getTypesGameWithMaxTime:
				objectiveText.text = "Collect the selected elements by\n" + wc.TimeGiven.ToString() + " seconds~!";
				break;
			case WinningGroup.ShadedWithMaxMoves:
				objectiveText.text = "Clear enemy 'Red Zones' by\n" + wc.allowedMoves.ToString() + " moves~!";
				break;
			case WinningGroup.ShadedWithMaxTime:
				objectiveText.text = "Clear enemy 'Red Zones' by\n" + wc.TimeGiven.ToString() + " seconds~!";
				break;
			case WinningGroup.bossFightWithMaxMoves:
				objectiveText.text = "Defeat the boss in\n" + wc.allowedMoves.ToString() + " moves~!";
				break;
			case WinningGroup.bossFightWithMaxTime:
				objectiveText.text = "Defeat the boss in\n" + wc.TimeGiven.ToString() + " seconds~!";
				break;
			case WinningGroup.CustomGame:
				objectiveText.text = wc.startMessage;
				break;
		}
	}
}

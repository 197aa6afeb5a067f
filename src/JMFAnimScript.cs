using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// The battle's effects (GameManager.animScript): effects[(int)type] is spawned from the
/// "Particles" pool at a cell; NOMOREMOVES shows the no-more-moves banner for a while.
/// </summary>
public class JMFAnimScript : MonoBehaviour
{
	const string animPoolName = "Particles";

	/// <summary>One effect prefab per animType, by its value; a type left null shows nothing.</summary>
	public GameObject[] effects = new GameObject[System.Enum.GetValues (typeof (animType)).Length];
	public GameObject noMoreMovesBanner;
	public float bannerTime = 2f;
	/// <summary>Game time before a spawned effect goes back to the pool.</summary>
	public float effectTime = 2f;

	public void doAnim (animType type, int x, int y)
	{
		if (type == animType.NOMOREMOVES) {
			if (noMoreMovesBanner != null) {
				noMoreMovesBanner.SetActive (true);
				StartCoroutine (hideBanner ());
			}
			return;
		}
		int i = (int)type;
		if (effects == null || i >= effects.Length || effects[i] == null) return;
		GameManager gm = JMFUtils.gm;
		Vector3 pos = transform.position;
		if (gm != null && gm.board != null && gm.inBoard (x, y)) pos = gm.board[x, y].position;
		SpawnPool pool = PoolManager.Pools[animPoolName];
		Transform effect = pool.Spawn (effects[i].transform, pos, Quaternion.identity);
		pool.Despawn (effect, effectTime);
	}

	IEnumerator hideBanner ()
	{
		yield return new WaitForSeconds (bannerTime);
		if (noMoreMovesBanner != null) noMoreMovesBanner.SetActive (false);
	}
}

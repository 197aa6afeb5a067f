using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen out, loads the level, then fades back in. A call made while a fade runs is ignored.
/// </summary>
public class AutoFade : MonoBehaviour
{
	static AutoFade instance;
	public Color fadeColor;
	public float alpha;

	public static void LoadLevel (string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (instance) return;
		var go = new GameObject ("AutoFade");
		DontDestroyOnLoad (go);
		instance = go.AddComponent<AutoFade> ();
		instance.fadeColor = color;
		instance.StartCoroutine (instance.fade (levelName, fadeOutTime, fadeInTime));
	}

	IEnumerator fade (string levelName, float fadeOutTime, float fadeInTime)
	{
		yield return StartCoroutine (fadeTo (1f, fadeOutTime));
		Application.LoadLevel (levelName);
		yield return StartCoroutine (fadeTo (0f, fadeInTime));
		Destroy (gameObject);
	}

	IEnumerator fadeTo (float target, float time)
	{
		float start = alpha;
		for (float t = 0; t < time; t += Time.deltaTime) {
			alpha = Mathf.Lerp (start, target, t / time);
			yield return null;
		}
		alpha = target;
	}
}

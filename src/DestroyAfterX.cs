using UnityEngine;
using System.Collections;

/// <summary>
/// Destroys its object timer seconds after Start; ToastScript calls Start again to restart the count.
/// </summary>
public class DestroyAfterX : MonoBehaviour
{
	public float timer = 2f;

	public void Start ()
	{
		StartCoroutine (destroyLater ());
	}

	IEnumerator destroyLater ()
	{
		yield return new WaitForSeconds (timer);
		Destroy (gameObject);
	}
}

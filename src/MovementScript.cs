/*
 * Each time it is enabled, resets the object to its parent's origin and tweens it by direction,
 * passing speed as the tween's duration.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour {
	public Vector3 direction = Vector3.zero;
	public float speed = 10f;
	private void OnEnable() {
		LeanTween.cancel(gameObject);
		transform.localPosition = Vector3.zero;
		LeanTween.move(gameObject, transform.position + direction, speed);
	}
}

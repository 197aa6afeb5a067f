/*
 * Shows a toast label whose sliced background is sized to fit the text. The toast scales in over
 * 0.1 seconds and keeps drifting back in depth. addOnMsg appends a line to a toast already on
 * screen, resizes it, and restarts the root object's DestroyAfterX coroutines. Start points the
 * parent's camera anchor at the object named "tk2dCamera".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToastScript : MonoBehaviour
{
	
	void Start ()
	{
		setCameraAnchor ();

	}

	private void setCameraAnchor(){
		var camera = GameObject.Find ("tk2dCamera").GetComponent<Camera> ();
		transform.parent.gameObject.GetComponent<tk2dCameraAnchor> ().AnchorCamera = camera;
	}
		
	public void toastThis (string msg)
	{
		var tk2dlabel = GetComponent<tk2dTextMesh> ();
		tk2dlabel.text = msg;
		tk2dlabel.Commit ();
		
		var tk2dsprite = this.GetComponentInChildren<tk2dSlicedSprite> ();
		
		var msgTextBounds = gameObject.GetComponent<Renderer> ().bounds;
		var bb = gameObject.transform.GetComponentsInChildren <Renderer> ();
		foreach (var renderer in bb) {
			msgTextBounds.Encapsulate (renderer.bounds);
		}
		
		int tk2dUnitSize = 20;
		// For a 3 by 1 bounds this gives 3*20+60=120 by 1*20+20=40.
		float wx = msgTextBounds.size.x * tk2dUnitSize + 60;
		float wy = msgTextBounds.size.y * tk2dUnitSize + 20;
		tk2dsprite.dimensions = new Vector2 (wx, wy);
		
		//animate
		transform.gameObject.transform.localScale = Vector3.zero;
		LeanTween.scale (transform.gameObject, Vector3.one, 0.1f);
		
		StartCoroutine (backFade ());
		
	}
	
	public void addOnMsg (string extraMsg)
	{
		var tk2dlabel = this.GetComponent<tk2dTextMesh> ();
		tk2dlabel.text = tk2dlabel.text + "\n" + extraMsg;
		tk2dlabel.Commit ();

		var tk2dsprite = this.GetComponentInChildren<tk2dSlicedSprite> ();
		// The background is shrunk to one unit first, so its old size does not widen the bounds
		// measured below.
		tk2dsprite.dimensions = Vector2.one;
		
		var isScaleDown = false;
		// Measuring during a tween would give scaled-down bounds, so any running scale tween is
		// cancelled and the scale is reset first.
		if (gameObject.transform.localScale != Vector3.one) {
			LeanTween.cancel (this.gameObject);
			gameObject.transform.localScale = Vector3.one;
			isScaleDown = true;
		}
		
		var msgTextBounds = gameObject.GetComponent<Renderer> ().bounds;
		var bb = gameObject.transform.GetComponentsInChildren <Renderer> ();
		foreach (var renderer in bb) {
			msgTextBounds.Encapsulate (renderer.bounds);
		}
		
		int tk2dUnitSize = 20;
		float wx = msgTextBounds.size.x * tk2dUnitSize + 60;
		float wy = msgTextBounds.size.y * tk2dUnitSize + 20;
		tk2dsprite.dimensions = new Vector2 (wx, wy);
		
		var s = transform.root.GetComponent<DestroyAfterX> ();
		// Stops the root's DestroyAfterX coroutines and calls its Start again.
		s.StopAllCoroutines ();
		s.Start ();
		
		if (isScaleDown) {
			//animate
			gameObject.transform.localScale = Vector3.zero;
			LeanTween.scale (transform.gameObject, Vector3.one, 0.1f);
		} else {
			// A toast at full scale is moved back to depth -40, undoing the z drift from backFade.
			transform.position = new Vector3 (transform.position.x, transform.position.y, -40f);
		}
		
	}
	
	
	IEnumerator backFade ()
	{
		for (;;) {
			// Moves z by 0.11 every 0.1 seconds with no end condition, so the loop stops only with
			// the coroutine or the object.
			gameObject.transform.position = gameObject.transform.position + new Vector3 (0, 0, 0.11f);
			yield return new WaitForSeconds (0.1f);
		}
	}
}

/*
 * Drives a pop-up dialog that scales in from zero over 0.2 seconds on Start. The confirm or cancel
 * button scales it back out and then runs the matching action. Each action calls the callback that
 * Utils keeps in a static field and then destroys the dialog. toastThis fills the "Msg" label and
 * sizes the sliced background to fit all child renderers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConfirmBoxManager : MonoBehaviour
{

	void Start ()
	{
		this.gameObject.transform.localScale = Vector3.zero;
		LeanTween.scale (gameObject, Vector3.one, 0.2f);
	}
	
	public void confirmClick ()
	{
		StartCoroutine (closeSequence (confirmAction));
	}

	public void cancelClick ()
	{
		StartCoroutine (closeSequence (cancelAction));
	}

	IEnumerator closeSequence (Action func)
	{
		LeanTween.scale (gameObject, Vector3.zero, 0.2f);
		// Waits the same 0.2 seconds as the shrink tween, so the action runs after the box has
		// visibly closed.
		yield return new WaitForSeconds (0.2f);
		func ();
	}
	
	void confirmAction ()
	{
		if (Utils.executeAfterConfirm != null) {
			Utils.executeAfterConfirm ();
		}
		Destroy (gameObject);
	}

	void cancelAction ()
	{
		if (Utils.executeAfterCancel != null) {
			Utils.executeAfterCancel ();
		}
		// Both callbacks are cleared so that a later dialog does not reuse them.
		Utils.executeAfterCancel = null;
		Utils.executeAfterConfirm = null;
		Destroy (gameObject);
	}
	
	public void toastThis (string msg, float textSize)
	{
		var tk2dlabel = transform.FindChild ("Msg").GetComponent<tk2dTextMesh> ();
		tk2dlabel.text = msg;
		tk2dlabel.scale = new Vector3 (textSize, textSize , 1);
		tk2dlabel.Commit ();
		
		var tk2dsprite = this.GetComponentInChildren<tk2dSlicedSprite> ();
		
		var msgTextBounds = transform.FindChild ("Msg").GetComponent<Renderer> ().bounds;
		var bb = gameObject.transform.GetComponentsInChildren <Renderer> ();
		foreach (var renderer in bb) {
			msgTextBounds.Encapsulate (renderer.bounds);
		}
		
		int tk2dUnitSize = 20;
		// Bounds are scaled by 20 into sprite units and padded: a 5 by 1 box gives 5*20+140=240 by
		// 1*20+50=70.
		float wx = msgTextBounds.size.x * tk2dUnitSize + 140;
		float wy = msgTextBounds.size.y * tk2dUnitSize + 50;
		tk2dsprite.dimensions = new Vector2 (wx, wy);
		
	}
}

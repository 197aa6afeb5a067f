/*
 * Checks the Utils toast and dialog helpers through the objects they leave in the scene, found by
 * their clone names. Toasts anchor to the camera from Scene.New, and Utils.confirmDialogBox holds
 * the live confirm box, which the tests compare with null. Each close is given 0.3 s of simulated
 * time.
 */
using UnityEngine;
using Xunit;

public class ToastTests
{
	public ToastTests () { Scene.New (); }

	[Fact]
	public void ToastShowsItsMessageSizedToItAndGoesAfterItsTime ()
	{
		Utils.toast ("Hello ninja", 1f);
		var toast = GameObject.Find ("AnchoredToast(Clone)");
		var script = toast.GetComponentInChildren<ToastScript> ();
		Assert.Equal ("Hello ninja", script.GetComponent<tk2dTextMesh> ().text);
		// The anchor's camera is only checked after one frame.
		Host.Step ();
		Assert.Same (GameObject.Find ("tk2dCamera").GetComponent<Camera> (), toast.GetComponentInChildren<tk2dCameraAnchor> ().AnchorCamera);
		var wide = script.GetComponentInChildren<tk2dSlicedSprite> ().dimensions;
		Assert.True (wide.x > 60 && wide.y > 20);
		// A 1 s toast is still alive at 0.9 s and destroyed by 1.1 s.
		Host.Run (0.9f);
		Assert.True (toast);
		Host.Run (0.2f);
		Assert.False (toast);
		Assert.Null (GameObject.Find ("AnchoredToast(Clone)"));
	}

	[Fact]
	public void ToastAddAppendsToTheLiveToastAndRestartsItsTime ()
	{
		Utils.toastAdd ("first");
		Host.Run (1.5f);
		// The first toast is still alive at 1.5 s, so the message is appended to it with a
		// newline.
		Utils.toastAdd ("second");
		var toast = GameObject.Find ("AnchoredToast(Clone)");
		Assert.Equal ("first\nsecond", Scene.Text (toast));
		Host.Run (1.5f);
		Assert.True (toast);
		// Still alive 1.5 s after the append, so its time restarted; gone 1 s later.
		Host.Run (1f);
		Assert.False (toast);
	}

	[Fact]
	public void ConfirmYesRunsTheCallbackAndNoTheCancel ()
	{
		int yes = 0, no = 0;
		Utils.confirmThis (() => yes++, "Sure?", () => no++);
		Assert.Equal ("Sure?", Scene.Text (Utils.confirmDialogBox));
		Scene.Click ("Yes");
		Host.Run (0.3f);
		Assert.Equal ((1, 0), (yes, no));
		Assert.True (Utils.confirmDialogBox == null);

		Utils.confirmThis (() => yes++, "Again?", () => no++);
		Scene.Click ("No");
		Host.Run (0.3f);
		Assert.Equal ((1, 1), (yes, no));
	}

	[Fact]
	public void ASecondConfirmReplacesTheFirst ()
	{
		int first = 0, second = 0;
		Utils.confirmThis (() => first++, "One?");
		var box = Utils.confirmDialogBox;
		// The second confirm destroys the first box, so Yes runs only the second callback.
		Utils.confirmThis (() => second++, "Two?");
		Assert.True (box == null);
		Scene.Click ("Yes");
		Host.Run (0.3f);
		Assert.Equal ((0, 1), (first, second));
	}

	[Fact]
	public void DisplayShowsAnOkBoxThatRunsItsCallback ()
	{
		int ok = 0;
		Utils.displayThis (() => ok++, "Done!");
		var box = GameObject.Find ("Accept Dialog(Clone)");
		Assert.Equal ("Done!", box.transform.FindChild ("Msg").GetComponent<tk2dTextMesh> ().text);
		Scene.Click ("Ok");
		Host.Run (0.3f);
		Assert.Equal (1, ok);
		Assert.False (box);

		// Without a callback, the box is found as "Ok Dialog(Clone)", and it is gone after Ok.
		Utils.displayThis ("Plain");
		Scene.Click ("Ok");
		Host.Run (0.3f);
		Assert.Null (GameObject.Find ("Ok Dialog(Clone)"));
	}

	[Fact]
	public void StringToToastSendsItsMessage ()
	{
		var s = Scene.Add<StringToToast> ("Hint");
		s.msg = "Swipe to match";
		// SendMessage calls the methods by name: toastSingle makes a toast, and toastTheMessage
		// makes an Ok dialog.
		s.SendMessage ("toastSingle");
		Assert.Equal ("Swipe to match", Scene.Text (GameObject.Find ("AnchoredToast(Clone)")));
		s.SendMessage ("toastTheMessage");
		Assert.Equal ("Swipe to match", GameObject.Find ("Ok Dialog(Clone)").transform.FindChild ("Msg").GetComponent<tk2dTextMesh> ().text);
	}
}

/*
 * Holds a message and a text size and passes them to a Utils dialog or toast method.
 */
using UnityEngine;

public class StringToToast : MonoBehaviour
{
	public string msg;
	public float textSize = 0.85f;

	void toastTheMessage ()
	{
		Utils.displayThis (msg, textSize);
	}

	void toastAddTheMessage ()
	{
		Utils.toastAdd (msg);
	}

	void toastSingle ()
	{
		Utils.toast (msg);
	}
}

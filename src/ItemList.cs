using UnityEngine;


public static class ItemList
{

	/// <summary>
	/// Holds no controller until an ItemScrollController assigns itself, so callers must check for null.
	/// </summary>
	public static ItemScrollController control = null;
}

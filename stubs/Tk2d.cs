// Stand-in for 2D Toolkit (tk2d): only the members the game calls. Nothing is drawn; text and
// sliced sprites only size their Renderer's bounds so the game can measure them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	/// <summary>Width of one character, in world units at scale 1 (stand-in's own choice).</summary>
	public const float CharWidth = 0.5f;

	public string text = "";
	public Vector3 scale = Vector3.one;

	void Awake ()
	{
		Commit ();
	}

	/// <summary>
	/// Sets the bounds of the Renderer on this object (if any) from the text: x = longest line's
	/// length * scale.x * CharWidth, y = line count * scale.y, centred on the object.
	/// </summary>
	public void Commit ()
	{
		var renderer = GetComponent<Renderer> ();
		if (renderer == null) return;
		string[] lines = (text ?? "").Split ('\n');
		int longest = 0;
		foreach (var line in lines)
			longest = Math.Max (longest, line.Length);
		var bounds = renderer.bounds;
		bounds.center = transform.position;
		bounds.size = new Vector3 (longest * scale.x * CharWidth, lines.Length * scale.y, 0f);
		renderer.bounds = bounds;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	/// <summary>The name last given to SetSprite.</summary>
	public string spriteName;

	public void SetSprite (string newSpriteName)
	{
		spriteName = newSpriteName;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	/// <summary>tk2d pixels per world unit, as the callers assume.</summary>
	public const float UnitSize = 20f;

	Vector2 dims = new Vector2 (1f, 1f);

	void Awake ()
	{
		dimensions = dims;
	}

	/// <summary>Setting it sizes this object's Renderer (if any) to dimensions / 20, centred on the object.</summary>
	public Vector2 dimensions {
		get { return dims; }
		set {
			dims = value;
			var renderer = GetComponent<Renderer> ();
			if (renderer == null) return;
			var bounds = renderer.bounds;
			bounds.center = transform.position;
			bounds.size = new Vector3 (value.x / UnitSize, value.y / UnitSize, 0f);
			renderer.bounds = bounds;
		}
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	/// <summary>Object that gets SendMessageOnClickMethodName on a click; this object when null.</summary>
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	/// <summary>
	/// Stand-in only: the host's (or a test's) click. Does nothing while the item is inactive or
	/// disabled; otherwise raises OnClick, then sends SendMessageOnClickMethodName (when set) to
	/// sendMessageTarget, or to this object when there is none.
	/// </summary>
	public void SimulateClick ()
	{
		if (!isActiveAndEnabled) return;
		var handlers = OnClick;
		if (handlers != null) handlers ();
		if (string.IsNullOrEmpty (SendMessageOnClickMethodName)) return;
		GameObject target = sendMessageTarget != null ? sendMessageTarget : gameObject;
		target.SendMessage (SendMessageOnClickMethodName, null, SendMessageOptions.RequireReceiver);
	}
}

public class tk2dUILayout : MonoBehaviour
{
}

public class tk2dUILayoutItem
{
	public tk2dUILayout layout;

	public static tk2dUILayoutItem FixedSizeLayoutItem ()
	{
		return new tk2dUILayoutItem ();
	}
}

public class tk2dUILayoutContainer : tk2dUILayout
{
	List<tk2dUILayoutItem> items = new List<tk2dUILayoutItem> ();

	public int ItemCount { get { return items.Count; } }

	/// <summary>Inserts at index (clamped to 0..ItemCount) and parents the layout under this container.</summary>
	public void AddLayoutAtIndex (tk2dUILayout layout, tk2dUILayoutItem item, int index)
	{
		if (item == null) item = new tk2dUILayoutItem ();
		item.layout = layout;
		index = Math.Max (0, Math.Min (index, items.Count));
		items.Insert (index, item);
		layout.transform.SetParent (transform);
	}

	public void RemoveLayout (tk2dUILayout layout)
	{
		items.RemoveAll (i => ReferenceEquals (i.layout, layout));
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	float value;
	tk2dUILayoutContainer contentLayoutContainer;

	/// <summary>Scroll position, kept within 0..1.</summary>
	public float Value {
		get { return value; }
		set { this.value = Math.Max (0f, Math.Min (1f, value)); }
	}

	/// <summary>The first tk2dUILayoutContainer in this object or its children.</summary>
	public tk2dUILayoutContainer ContentLayoutContainer {
		get {
			if (contentLayoutContainer == null) contentLayoutContainer = GetComponentInChildren<tk2dUILayoutContainer> (true);
			return contentLayoutContainer;
		}
	}
}

public class tk2dUIToggleControl : MonoBehaviour
{
	public bool IsOn { get; set; }
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public Camera AnchorCamera { get; set; }
}

/// <summary>Named only by tk2dRuntime.ISpriteCollectionForceBuild; holds nothing.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
}

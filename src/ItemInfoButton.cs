/*
 * Shows or hides the shared item viewer on click: opening stores this item and its quantity text
 * in JMFItem, refreshes the viewer, and scales the panel up; closing clears the item and scales
 * the panel to zero.
 */
using UnityEngine;

public class ItemInfoButton : MonoBehaviour
{
	[HideInInspector]
	public Items thisItem;
	public tk2dTextMesh mainQtyTxt;
	public bool isOpen = true;

	private GameObject viewerPanel
	{
		get
		{
			return JMFItem.viewerPanelRef;
		}
	}

	private void OnEnable()
	{
		tk2dUIItem component = GetComponent<tk2dUIItem>();
		// Unsubscribed in OnDisable, so re-enabling never stacks duplicate click handlers.
		component.OnClick += executeCommand;
	}

	private void OnDisable()
	{
		GetComponent<tk2dUIItem>().OnClick -= executeCommand;
	}

	private void executeCommand()
	{
		if (isOpen)
		{
			JMFItem.inView = thisItem;
			JMFItem.mainQtyTxt = mainQtyTxt;
			viewerPanel.GetComponent<ItemViewer>().displayCurrentInfo();
			LeanTween.scale(viewerPanel, Vector3.one, 0.2f);
		}
		else
		{
			JMFItem.inView = null;
			LeanTween.scale(viewerPanel, Vector3.zero, 0.2f);
		}
	}
}

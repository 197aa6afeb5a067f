/*
 * Global static references to the selected item use, the items in view, a viewer panel and
 * quantity labels. All of them start out null.
 */
using UnityEngine;



public static class JMFItem
{
     public const string inUseImageName = "gem selector 1";
 
    public static ItemUse selected = null;
    public static Items inView = null;
    public static GameObject viewerPanelRef = null;

    public static tk2dTextMesh mainQtyTxt;
    public static tk2dTextMesh subQtyTxt;


}

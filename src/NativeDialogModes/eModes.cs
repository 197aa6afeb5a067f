/*
 * There are two dialog modes. FAST_APP_SWITCH_SHARE_DIALOG implicitly takes the value 1.
 */
namespace NativeDialogModes {
  public enum eModes {
      WEBVIEW_DIALOG_MODE = 0,
      FAST_APP_SWITCH_SHARE_DIALOG
    }
}

/*
 * Names two dialog modes as enum values numbered from zero.
 */
using UnityEngine;
namespace NativeDialogModes
{
    public enum eModes
    {
        WEBVIEW_DIALOG_MODE,
        FAST_APP_SWITCH_SHARE_DIALOG,
    }
}

// Stand-in for the NGUI UI library: its event camera, reduced to what the scripts read.
// The host sets currentObject (what the pointer is over) and sends NGUI's messages itself with
// SendMessage: OnPress(bool), OnClick, OnDrag(Vector2 delta), OnDragEnd.
using UnityEngine;

public static class UICamera
{
    public static GameObject currentObject;
}

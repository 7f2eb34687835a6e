// Not a FingerGestures API: a tiny touch screen for the host (example and tests). Press puts a
// finger down at a screen point and every down detector in the scene reports it; Release lifts it
// and every up detector reports it; Clear lifts all fingers without messages.
using UnityEngine;

public static class TouchScreen
{
    public static void Press(int index, Vector2 screenPos)
    {
        FingerGestures.Finger finger = FingerGestures.fingers[index];
        finger.Position = screenPos;
        if (FingerGestures.touches.Contains(finger)) return;
        FingerGestures.touches.Add(finger);
        FingerEvent e = new FingerEvent { Position = screenPos };
        foreach (FingerDownDetector d in Object.FindObjectsOfType<FingerDownDetector>()) d.Raise(e);
    }

    public static void Release(int index)
    {
        FingerGestures.Finger finger = FingerGestures.fingers[index];
        if (!FingerGestures.touches.Remove(finger)) return;
        FingerEvent e = new FingerEvent { Position = finger.Position };
        foreach (FingerUpDetector d in Object.FindObjectsOfType<FingerUpDetector>()) d.Raise(e);
    }

    public static void Clear()
    {
        FingerGestures.touches.Clear();
    }
}

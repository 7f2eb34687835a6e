// Stand-in for the FingerGestures input library: the finger down and up detectors. Each sends its
// message with the FingerEvent to its own GameObject, only while enabled and active.
using UnityEngine;

public class FingerDownDetector : MonoBehaviour
{
    internal void Raise(FingerEvent e)
    {
        if (enabled && gameObject.activeInHierarchy) SendMessage("OnFingerDown", e);
    }
}

public class FingerUpDetector : MonoBehaviour
{
    internal void Raise(FingerEvent e)
    {
        if (enabled && gameObject.activeInHierarchy) SendMessage("OnFingerUp", e);
    }
}

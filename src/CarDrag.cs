using UnityEngine;


public class CarDrag : MonoBehaviour
{
    public bool IsFree=false;
    public GameObject Lock;
    public string SoundName;

    void OnDrag()
    {
        // The drag component is enabled and pointed at the camera only for a drag, and disabled
        // and detached again on release.
        GetComponent<UIDragObject>().enabled = true;
        GetComponent<UIDragObject>().target = Camera.main.transform;

        CameraController._instance.CameraBackModel = BackMode.normal;
        CameraController._instance.IsDrag = true;
        CameraController._instance.CameraTrsContrll();
    }

    void OnDragEnd()
    {
        GetComponent<UIDragObject>().target = null;
        GetComponent<UIDragObject>().enabled = false;
        CameraController._instance.IsDrag = false;

        // The camera returns only after IsDrag has been cleared.
        CameraController._instance.CameraComeBack();
    }

    public void PlayClickSound() {
        App.MgrAudio.Play(SoundName, false, 1, 1);
    }
}

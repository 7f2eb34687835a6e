/*
 * Makes the camera follow the object named CarBody at a fixed offset and stops it from going left
 * of leftPos. In LimitHight mode it also caps the camera's height at Hight. The offset is captured
 * once in Start. Each LateUpdate reapplies the offset and tells CardFigerMove._instance whether
 * the left clamp is active.
 */
using UnityEngine;

public enum SceneType {
    NoRing,
    HasRing,
}

public enum CamreaType {
    normal,
    LimitHight,
}

public class CamereaTest : MonoBehaviour {

    public static CamereaTest _instance;

    public SceneType NowSceneType;

    public CamreaType cameraType;

    public float leftPos;

    public Transform Targets;

    Vector3 follow;

    public float Hight=15.2f;
	// Use this for initialization
    void Awake() {
        _instance = this;
    }

	void Start () {
       
        Targets = GameObject.Find("CarBody").transform;

        App.MgrAudio.Play("loop7_test-drive_loop", true, 0.25f, 1f);
        // The offset comes from where the camera sits at Start, so its placement in the editor
        // sets the trailing distance; camera at (0,5,-10) with the car at (2,1,0) gives
        // (-2,4,-10).
        follow = this.transform.position - Targets.position;
	}
	
	/// <summary>
	/// Runs after every Update, so the camera uses the car's position for this frame.
	/// </summary>
	void LateUpdate () {
        switch (cameraType)
        {
            case CamreaType.normal:
                transform.position = Targets.position + follow;
                if (transform.position.x<leftPos)
                {
                    transform.position = new Vector3(leftPos,transform.position.y,transform.position.z);
                    CardFigerMove._instance.IsCameraBorder = true;                    
                }
                else
                {
                    CardFigerMove._instance.IsCameraBorder = false;   
                }
                break;
            case CamreaType.LimitHight:
                transform.position = Targets.position + follow;
                if (transform.position.x < leftPos)
                {
                    transform.position = new Vector3(leftPos, transform.position.y, transform.position.z);
                    CardFigerMove._instance.IsCameraBorder = true;
                }
                else
                {
                    CardFigerMove._instance.IsCameraBorder = false;
                }

                // The height cap comes after the left clamp and applies only in LimitHight mode;
                // with Hight 15.2, a follow height of 16 becomes 15.2.
                if (transform.position.y >= Hight)
                {
                    transform.position = new Vector3(transform.position.x, Hight, transform.position.z);
                }
                

                break;
            default:
                break;
        }


    }
}

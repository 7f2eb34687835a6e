/*
 * Pans the camera opposite to the finger's drag while CameraController allows dragging. It moves
 * 0.03 units per pixel between x -19 and -6, and 0.01 in the edge bands -24..-19 and -6..0.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour {
	public void OnDrag(DragGesture gesture){
		Vector2 fingerDelta = gesture.DeltaMove;
		if (this.transform.position.x > -19
		    && this.transform.position.x<-6&&CameraController._instance.IsCanDrag) {
			this.transform.position -= new Vector3 (fingerDelta.x*0.03f, 0, 0);
			
		}else if(this.transform.position.x<=-19&&this.transform.position.x>=-24
		         || this.transform.position.x<=0&&this.transform.position.x>=-6){
			if(CameraController._instance.IsCanDrag){
			this.transform.position -= new Vector3 (fingerDelta.x*0.01f, 0, 0);
				}
		}
	}
	}

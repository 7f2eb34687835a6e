/*
 * Spins the propeller about Z each frame, at 2000 degrees per second while the car's move state is
 * RightMove and 400 otherwise. ShipCarPoly becomes solid only while IceCarBottomCollider reports a
 * contact.
 */
using UnityEngine;

public class PropellerRotate : MonoBehaviour {
	private float Smooth = 400;
	//冰淇淋车检测了的东西（冰淇淋传送车检测桢）

	public IceCarBottomColliderController 		IceCarBottomCollider;

	public PolygonCollider2D 					ShipCarPoly;
	void Update () {

		//如果检测碰撞检测数量为真，则，桨页则会卡着不动；
		if(IceCarBottomCollider.IsHaveCollider)
		{
			ShipCarPoly.isTrigger = false;
		}
		else
		{
			ShipCarPoly.isTrigger = true;
		}
		//车子增速时，桨叶转速增加
		if(CardFigerMove._instance.NOwCarMoveState == CarMoveState.RightMove)
		{
			Smooth = 2000;
		}
		else
		{
			Smooth = 400;
		}

		
		transform.Rotate(Vector3.forward , Smooth * Time.deltaTime);
	}
}

/*
 * On a random timer, fires a bullet along the truck's right axis and knocks every player car body
 * left. It fires only while App.MgrData.IsAnimation is set, the truck is outside the
 * ESCAnmationLeft–ESCAnmationRight span, and the car is not IsRing. Awake publishes this instance
 * as _instance.
 */
using UnityEngine;

public class GunCarFire : MonoBehaviour {
	public	GameObject				Bullet;
	public 	static GunCarFire 		_instance;
	public	Transform				Left;
	public	Transform				Right;
	void Awake()
	{
		_instance = this;
	}

	void Start () {
		Left = GameObject.Find("ESCAnmationLeft").transform;
		Right = GameObject.Find("ESCAnmationRight").transform;
		// Integer Random.Range excludes its maximum: the first shot comes after 5–9 s, then one
		// every 10–15 s, with both values fixed for this instance's lifetime.
		InvokeRepeating("FireBullet" ,  Random.Range(5 , 10) , Random.Range(10 , 16));
	}
	void FireBullet()
	{
		if(!App.MgrData.IsAnimation)return;
		if(transform.position.x < Left.position.x || transform.position.x > Right.position.x)
		{
			if(!CardFigerMove._instance.IsRing)
			{
				GameObject tempBullet = Instantiate(Bullet , this.transform.position , this.transform.rotation) as GameObject;
				tempBullet.SetActive(true);
				// The bullet gets a new Rigidbody2D at fire time and is sent at 35 units per
				// second.
				Rigidbody2D bulletRigibody = tempBullet.AddComponent<Rigidbody2D>();
				bulletRigibody.velocity = transform.right * 35;
				App.MgrAudio.Play("canontruck_fire",false,1,1);
				// Knockback applies only while CardFigerMove is enabled; the bullet is still fired
				// otherwise.
				if(CardFigerMove._instance.enabled)
				{
					for(int i = 0 ; i < CardFigerMove._instance.CarBodyRigibody.Length ; i ++)
					{
						//如果速度较快则将车推动的更多更远
						if(CardFigerMove._instance.CarBodyRigibody[i].velocity.x > 12)
						{
							CardFigerMove._instance.CarBodyRigibody[i].AddForce(Vector3.left * 200 , ForceMode2D.Impulse);
						}
						else	//如果速度较慢则将车推动的少一些近一些
						{
							CardFigerMove._instance.CarBodyRigibody[i].AddForce(Vector3.left * 100 , ForceMode2D.Impulse);
						}
					}
				}
			}
		}
	}
}

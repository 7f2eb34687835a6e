/*
 * When a Wheel-tagged collider enters, reads the velocity of the wheel's parent body and sets
 * every car body to it, pushed AddSppd further in the direction of its x.
 */
using UnityEngine;

public class SpeedBoardAddSpeed : MonoBehaviour {
	public 	float		AddSppd = 3;
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Wheel")
		{
			Vector2 velocity = other.transform.parent.GetComponent<Rigidbody2D>().velocity;
			// With AddSppd 3, x = 6 becomes 9 and x = −4 becomes −7; zero counts as forward.
			// Vertical velocity is copied unchanged.
			if(velocity.x >= 0)
			{
				for(int i = 0 ; i < CardFigerMove._instance.Carboody.Length ; i ++)
				{
					CardFigerMove._instance.Carboody[i].GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x + AddSppd , velocity.y);
				}
			}
			else
			{
				for(int i = 0 ; i < CardFigerMove._instance.Carboody.Length ; i ++)
				{
					CardFigerMove._instance.Carboody[i].GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x - AddSppd , velocity.y);
				}
			}
			
		}
	}
}

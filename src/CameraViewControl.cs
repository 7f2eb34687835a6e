/*
 * When the car body enters this trigger, this zone's Hight value is pushed to the main camera's
 * CamereaTest component.
 */
using UnityEngine;

public class CameraViewControl : MonoBehaviour
{
    public float Hight = 15.2f;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "CarBody")
        {
            Camera.main.GetComponent<CamereaTest>().Hight = Hight;
        }
    }
}

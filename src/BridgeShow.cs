/*
 * Once IsBeCantSee is set, fades the sprite's alpha every frame from 1 toward 0, reaching zero
 * after 2.55 seconds.
 */
using UnityEngine;
public class BridgeShow : MonoBehaviour 
{
    public bool IsBeCantSee;
    private float timer;
    void Update()
    {
        BeCantSee();
    }
    public void BeCantSee()
    {
        if (IsBeCantSee)
        {
            timer += Time.deltaTime;
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (255 - 100 * timer) / 255);
        }
    }
}

/*
 * Launches a bubble with a random leftward impulse. It plays a five-frame pop animation once it
 * touches a Car or Ground object or once its 3 or 4 second life runs out, then plays a pop sound
 * and destroys itself.
 */
using UnityEngine;using System.Collections;
public class Bubble : MonoBehaviour 
{
    [HideInInspector]
    private Rigidbody2D BubbleRigibody;
    [HideInInspector]
    private SpriteRenderer BubbleSpriteRender;
    public Sprite[] BubbleSprites;
    private float timer; // 计时器
    private int Index; // 从第一张图片开始
    private bool isPlayeDead; // 碰到Ground
    private float LiveTimer;
    private float lifeTime;
    /// <summary>
    /// 10 frames per second, so each sprite stays up for 0.1 s.
    /// </summary>
    private int FrameCount=10; // 帧数
    void Start()
    {
        timer = 0;
        BubbleSpriteRender = this.GetComponent<SpriteRenderer>();
        // The integer overload excludes the maximum, so lifeTime is 3 or 4 seconds.
        lifeTime = Random.Range(3, 5);
        BubbleRigibody = GetComponent<Rigidbody2D>();
        RandomSpeed();
    }
    void Update()
    {
        if (isPlayeDead)
        {
            BubbleChangeSprite();
        }
        else
        {
            LiveTimer += Time.deltaTime;
            if (LiveTimer>lifeTime)
            {
                BubbleChangeSprite();
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag=="Car"||other.tag=="Ground")
        {
            isPlayeDead = true;
        }
    }
    void BubbleChangeSprite()
    {
        timer += Time.deltaTime;
        if (timer >= (1f / FrameCount))
        {
            // Subtracting one step instead of resetting keeps the leftover time; for example,
            // timer 0.13 becomes 0.03.
            timer -= 1f / FrameCount;
            Index++;
            // After sprites 0 to 4 the bubble pops, so BubbleSprites needs at least five entries.
            if (Index >= 5)
            {
                App.MgrAudio.MultPlay("big_bubble_pop", 0.5f);
                Destroy(this.gameObject);
                return;
            }
        }
        BubbleSpriteRender.sprite = BubbleSprites[Index];
    }
    void RandomSpeed()
    {
        // The integer overload gives 1 to 4, so the horizontal impulse is -1 to -4; the vertical
        // part is a float from -1.5 to 0.6.
        float RandomMove = Random.Range(1, 5);
        float RandomVerticalMove = Random.Range(-1.5f, 0.6f);    
        BubbleRigibody.AddForce(new Vector2(-RandomMove, RandomVerticalMove),ForceMode2D.Impulse);
    }
}

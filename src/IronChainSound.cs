/*
 * Subscribes to collision-enter on each chain link and plays one of two chain sounds, picked at
 * random per hit.
 */
using UnityEngine;
public class IronChainSound : MonoBehaviour 
{
    public GameObject[] Iron;
    string[] MusicName = new string[] { "chain_1", "chain_2" };
    void Start () 
    {
        for (int i=0;i<Iron.Length;i++)
        {
            Collider2DEvent.Get(Iron[i]).Event_ColliderEnter2D += delegate (GameObject go, Collision2D other)
            {
                // The integer Range excludes its maximum, so the index is 0 or 1.
                int MusicNumber = Random.Range(0, 2);
                App.MgrAudio.MultPlay(MusicName[MusicNumber]);
            };
        }
    }
}

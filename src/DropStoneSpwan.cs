/*
 * When the spawner becomes visible to a camera, it creates three stones at their marker positions.
 * It then drops them one per second, turning on gravity and spreading each stone's pieces. Beshow
 * blocks a second run while the four-second sequence is active. Clearing it at the end lets the
 * drop repeat on a later visibility.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropStoneSpwan : MonoBehaviour {
    public GameObject DropStone1Prefab;
    public GameObject DropStone2Prefab;
    public GameObject DropStone3Prefab;

    public Transform Stone1Pos;
    public Transform Stone2Pos;
    public Transform Stone3Pos;


    bool Beshow=false;
   

    void OnBecameVisible()
    {
        if (Beshow){
            return;
        }
        StartCoroutine("SpwanStone");
    }


    IEnumerator SpwanStone()
    {
        Beshow = true;
        GameObject stone1 = Instantiate(DropStone1Prefab, Stone1Pos.position, Quaternion.identity) as GameObject;
        GameObject stone2 = Instantiate(DropStone2Prefab, Stone2Pos.position, Quaternion.identity) as GameObject;
        GameObject stone3 = Instantiate(DropStone3Prefab, Stone3Pos.position, Quaternion.identity) as GameObject;
        // The stones hang in place for one second before the first one falls.
        yield return new WaitForSeconds(1f);
        stone1.GetComponent<DropStone>().UseGrity();
        stone1.GetComponent<DropStone>().SuiLie();
        yield return new WaitForSeconds(1f);
        stone2.GetComponent<DropStone>().UseGrity();
        stone2.GetComponent<DropStone>().SuiLie();
        yield return new WaitForSeconds(1f);
        stone3.GetComponent<DropStone>().UseGrity();
        stone3.GetComponent<DropStone>().SuiLie();
        yield return new WaitForSeconds(1f);
        Beshow = false;
    }
}

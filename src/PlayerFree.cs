/*
 * Marks whether a player or show car is free; MS_Start locks it when false.
 */
using UnityEngine;

public class PlayerFree : MonoBehaviour {
public bool isfree;
}

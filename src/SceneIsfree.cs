/*
 * Holds a free flag and a lock texture object, with no behaviour of its own.
 */
using UnityEngine;

public class SceneIsfree : MonoBehaviour {
public bool IsFree;
public GameObject LockTexture;
}

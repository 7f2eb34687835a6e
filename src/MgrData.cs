using UnityEngine;

/// <summary>
/// Game state shared between scenes. The arrays hold one flag per car id.
/// </summary>
public class MgrData : MonoBehaviour
{
    /// <summary>Id of the car picked on the Start screen.</summary>
    public int id;
    /// <summary>Camera x on the Start screen when the car was picked.</summary>
    public float Pos;
    public bool HasCompleteCar;
    /// <summary>Cars play their animations while true.</summary>
    public bool IsAnimation = true;
    public bool IsShowFire;
    /// <summary>The car has been assembled.</summary>
    public bool[] _AssState = new bool[18];
    public bool[] _completecar = new bool[18];
    /// <summary>The car's fireworks have been shown.</summary>
    public bool[] _showTween = new bool[18];
    /// <summary>The driving prefab of the picked car, loaded before a level starts.</summary>
    public GameObject _CarPrefab;
}

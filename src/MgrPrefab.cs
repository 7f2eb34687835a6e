using UnityEngine;
using System;

/// <summary>Where a prefab is taken from; Auto: wherever it is found (here Resources).</summary>
public enum PrefabFrom
{
    Auto,
}

/// <summary>Creates prefabs from Resources/Prefab and hands out sprites from Resources/Sprite.</summary>
public class MgrPrefab : MonoBehaviour
{
    /// <summary>Instantiates the prefab at position and passes the copy to callback.</summary>
    public void Create(string name, Vector3 position, Action<GameObject> callback)
    {
        GameObject prefab = App.MgrResource.Load<GameObject>(name, ResourceRoot.PrefabRoot);
        GameObject go = Instantiate(prefab, position, Quaternion.identity) as GameObject;
        if (callback != null)
        {
            callback(go);
        }
    }

    public void CreateSprite(string name, Action<Sprite> callback)
    {
        Sprite sprite = App.MgrResource.Load<Sprite>(name, ResourceRoot.Sprite);
        if (callback != null)
        {
            callback(sprite);
        }
    }

    /// <summary>Loads the prefab without instantiating it and passes it to callback.</summary>
    public void PreLoad(string name, Action<GameObject> callback, PrefabFrom from)
    {
        GameObject prefab = App.MgrResource.Load<GameObject>(name, ResourceRoot.PrefabRoot);
        if (callback != null)
        {
            callback(prefab);
        }
    }
}

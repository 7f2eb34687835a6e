using UnityEngine;

/// <summary>Folders under Resources: PrefabRoot is "Prefab", Audio is "Audio", Sprite is "Sprite".</summary>
public enum ResourceRoot
{
    PrefabRoot,
    Audio,
    Sprite,
}

/// <summary>Loads assets from Resources, by full path or by name within a ResourceRoot folder.</summary>
public class MgrResource : MonoBehaviour
{
    public Object Load(string path)
    {
        return Resources.Load(path);
    }

    public Object Load(string name, ResourceRoot root)
    {
        return Resources.Load(Path(name, root));
    }

    public T Load<T>(string name, ResourceRoot root) where T : Object
    {
        return Resources.Load<T>(Path(name, root));
    }

    public static string Path(string name, ResourceRoot root)
    {
        string folder = root == ResourceRoot.PrefabRoot ? "Prefab" : root.ToString();
        return folder + "/" + name;
    }
}

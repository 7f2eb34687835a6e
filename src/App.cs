using UnityEngine;

/// <summary>
/// Static access to the game's managers. They are components of one object named "App", made on
/// first use and kept across scene loads; if it is gone, the next access makes a new one.
/// </summary>
public static class App
{
    static GameObject _app;

    static T Get<T>() where T : Component
    {
        if (!_app)
        {
            _app = new GameObject("App");
            Object.DontDestroyOnLoad(_app);
        }
        T mgr = _app.GetComponent<T>();
        if (!mgr)
        {
            mgr = _app.AddComponent<T>();
        }
        return mgr;
    }

    public static MgrAudio MgrAudio { get { return Get<MgrAudio>(); } }
    public static MgrData MgrData { get { return Get<MgrData>(); } }
    public static MgrLevel MgrLevel { get { return Get<MgrLevel>(); } }
    public static MgrPrefab MgrPrefab { get { return Get<MgrPrefab>(); } }
    public static MgrResource MgrResource { get { return Get<MgrResource>(); } }
    public static MgrTool MgrTool { get { return Get<MgrTool>(); } }
    public static MgrUnlock MgrUnlock { get { return Get<MgrUnlock>(); } }
}

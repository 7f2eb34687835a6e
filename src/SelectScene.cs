/*
 * On the first click, plays a sound, shakes this object, waits one second, preloads a prefab named
 * from the saved CarName plus "02" into App.MgrData, then loads SceneName; a static flag blocks
 * repeat clicks.
 */
using System.Collections;
using UnityEngine;

public class SelectScene : MonoBehaviour
{
    public string SceneName = "Car01";
    /// <summary>
    /// Static, so one press blocks every SelectScene instance until a Start resets it.
    /// </summary>
    public static bool IsPress;

    // Use this for initialization
    void Start()
    {
        IsPress = false;
    }

    void OnClick()
    {
        if (IsPress)
            return;

        App.MgrAudio.Play("touch_blinking", false, 1f, 1f);
        StartCoroutine(LoadScene());
        IsPress = true;
    }

    IEnumerator LoadScene()
    {
        App.MgrTool.TweenShake(gameObject, 0f);
        yield return new WaitForSeconds(1f);
        // A saved CarName of "Car" requests "Car02".
        App.MgrPrefab.PreLoad(PlayerPrefs.GetString("CarName") + "02", (ob) => { App.MgrData._CarPrefab = ob; }, PrefabFrom.Auto);
        App.MgrLevel.Load(SceneName, 0.5f, LoadType.LoadingCacheStreamFadeInAsync);
    }
}

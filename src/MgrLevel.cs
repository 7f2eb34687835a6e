using UnityEngine;
using System.Collections;

public enum LoadType
{
    LoadingCacheStreamFadeAsync,
    LoadingCacheStreamFadeInAsync,
}

/// <summary>
/// Loads scenes behind the screen cover: covers the screen, loads after the delay and uncovers it
/// once the new scene has started.
/// </summary>
public class MgrLevel : MonoBehaviour
{
    public void Load(string name, float delay, LoadType type = LoadType.LoadingCacheStreamFadeAsync)
    {
        StartCoroutine(LoadLater(name, delay));
    }

    IEnumerator LoadLater(string name, float delay)
    {
        FadeScene.FadeOut();
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        Application.LoadLevel(name);
        yield return null;
        FadeScene.FadeIn();
    }
}

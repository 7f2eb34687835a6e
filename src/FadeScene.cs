using UnityEngine;

/// <summary>
/// The black cover drawn over the screen while a scene loads: Alpha 1 hides the screen, 0 shows it.
/// </summary>
public static class FadeScene
{
    public static float Alpha;

    public static void FadeOut()
    {
        Alpha = 1;
    }

    public static void FadeIn()
    {
        Alpha = 0;
    }
}

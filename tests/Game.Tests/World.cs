// Test helpers: a new, empty world for each test (tests share the engine's static state, so they
// run one at a time) and the clips MgrAudio started.
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    public static void New()
    {
        Host.Reset();
        Store.Billing.SetPaidForTest(false);
        UICamera.currentObject = null;
        TouchScreen.Clear();
        FadeScene.Alpha = 0;
    }

    /// <summary>The clip names of every AudioSource started so far (MgrAudio never removes them).</summary>
    public static string[] Sounds()
    {
        return Object.FindObjectsOfType<AudioSource>().Where(s => s.clip).Select(s => s.clip.name).ToArray();
    }

    public static int Count(string sound) { return Sounds().Count(s => s == sound); }
}

// Stand-in for the FingerGestures input library: the finger state the scripts read. Fingers are
// pressed and released through TouchScreen (below in this folder).
using System.Collections.Generic;
using UnityEngine;

public static class FingerGestures
{
    public class Finger
    {
        public Vector2 Position { get; internal set; }
    }

    // One finger per index; a released finger keeps its last position.
    internal static readonly Finger[] fingers = new Finger[10];
    internal static readonly List<Finger> touches = new List<Finger>();

    static FingerGestures()
    {
        for (int i = 0; i < fingers.Length; i++) fingers[i] = new Finger();
    }

    // The fingers on the screen now.
    public static IList<Finger> Touches
    {
        get { return touches.AsReadOnly(); }
    }

    public static Finger GetFinger(int index)
    {
        return index >= 0 && index < fingers.Length ? fingers[index] : null;
    }
}

public class FingerEvent
{
    public Vector2 Position { get; set; }
}

public class DragGesture
{
    public Vector2 DeltaMove { get; set; }
}

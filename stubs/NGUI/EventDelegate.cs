// Stand-in for the NGUI UI library: a callback kept in a list, as a tween's onFinished.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback callback;

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    public void Execute()
    {
        if (callback != null) callback();
    }

    // Adds the callback once; adding the same one again returns the entry already there.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list)
        {
            if (d.callback == callback) return d;
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }
}

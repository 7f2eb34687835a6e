using UnityEngine;

/// <summary>
/// Base of each scene's manager: at scene start it shows the locked or unlocked state that fits
/// the purchase state.
/// </summary>
public class MgrScene : MonoBehaviour
{
    protected virtual void Awake()
    {
        if (Store.Billing.IsPaid)
        {
            Unlock();
        }
        else
        {
            Lock();
        }
    }

    public virtual void Lock() { }

    public virtual void Unlock() { }
}

using UnityEngine;
using System;

/// <summary>
/// Guards the paid content. When the game is not bought it opens the store's purchase prompt;
/// a refused purchase closes the prompt with "OnPayClose" sent to the scene's objects.
/// </summary>
public class MgrUnlock : MonoBehaviour
{
    /// <summary>True (after running callback) when the full game is bought, else false.</summary>
    public bool CheckUnlock(Action callback = null)
    {
        if (Store.Billing.IsPaid)
        {
            if (callback != null)
            {
                callback();
            }
            return true;
        }
        Store.Billing.Purchase(ok =>
        {
            if (ok)
            {
                if (callback != null)
                {
                    callback();
                }
                MgrScene scene = FindObjectOfType<MgrScene>();
                if (scene)
                {
                    scene.Unlock();
                }
            }
            else
            {
                foreach (GameObject go in FindObjectsOfType<GameObject>())
                {
                    go.SendMessage("OnPayClose", SendMessageOptions.DontRequireReceiver);
                }
            }
        });
        return false;
    }
}

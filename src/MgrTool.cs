using UnityEngine;
using System;
using System.Collections;

public class MgrTool : MonoBehaviour
{
    /// <summary>Runs action after the given seconds.</summary>
    public void YieldMethod(float seconds, Action action)
    {
        StartCoroutine(RunLater(seconds, action));
    }

    IEnumerator RunLater(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>After delay, rocks the object a few degrees about z for 0.3 s, then restores it.</summary>
    public void TweenShake(GameObject go, float delay)
    {
        StartCoroutine(Shake(go.transform, delay));
    }

    IEnumerator Shake(Transform tr, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        Vector3 angles = tr.localEulerAngles;
        for (float t = 0; t < 0.3f && tr; t += Time.deltaTime)
        {
            tr.localEulerAngles = new Vector3(angles.x, angles.y, angles.z + 8f * Mathf.Sin(t * 60f));
            yield return null;
        }
        if (tr)
        {
            tr.localEulerAngles = angles;
        }
    }
}

/*
 * Extends the scene's lock and unlock hooks to restyle every Select-tagged object whose
 * SceneIsfree is not free. Locking shows the lock image and dims the object and its child sprites
 * to half grey. Unlocking hides the lock image and restores each of those sprites to white.
 */
using UnityEngine;

public class MS_Select : MgrScene {

	public override void Lock() {
        base.Lock();
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Select");
        foreach (GameObject go in gos)
        {
            if (!go.GetComponent<SceneIsfree>().IsFree)
            {
                go.GetComponent<SceneIsfree>().LockTexture.SetActive(true);
                foreach (SpriteRenderer renderer in go.GetComponentsInChildren<SpriteRenderer>())
                {
                    renderer.color = new Color(0.5f, 0.5f, 0.5f);
                }
                go.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
                // If the lock image is one of the child sprites, the loop above has dimmed it, so
                // this sets it back to full white after the loop.
                go.GetComponent<SceneIsfree>().LockTexture.GetComponent<SpriteRenderer>().color = new Color(1f,1f, 1f);
            }
        }
    }

    public override void Unlock()
    {
        base.Unlock();
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Select");
        foreach (GameObject go in gos)
        {
            if (!go.GetComponent<SceneIsfree>().IsFree)
            {
                go.GetComponent<SceneIsfree>().LockTexture.SetActive(false);
                foreach (SpriteRenderer renderer in go.GetComponentsInChildren<SpriteRenderer>())
                {
                    renderer.color = new Color(1,1, 1);
                }
                go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
            }
        }
    }
}

/*
 * Plays fireworks when CarBody enters any of five triggers: this object's own trigger and the four
 * Fire objects subscribed through Collider2DEvent. Each plays the first ParticleSystem in its
 * children with a random firework sound, and skips while that system is already playing. Only this
 * object's own trigger also switches the car to AutoMove.
 */
using UnityEngine;

public class CarAutoMove : MonoBehaviour {

    public GameObject Fire2;
    public GameObject Fire3;
    public GameObject Fire4;
    public GameObject Fire5;
    private ParticleSystem FinallyParticle;
    string[] FireMusicName = new string[3]{ "fireworks_1", "fireworks_2", "fireworks_3"};

    void Start()
    {
        FinallyParticle = GetComponentInChildren<ParticleSystem>();
        Collider2DEvent.Get(Fire2).Event_TriggerEnter2D += (go, other) => PlayParticle(go, other);
        Collider2DEvent.Get(Fire3).Event_TriggerEnter2D += (go, other) => PlayParticle(go, other);
        Collider2DEvent.Get(Fire4).Event_TriggerEnter2D += (go, other) => PlayParticle(go, other);
        Collider2DEvent.Get(Fire5).Event_TriggerEnter2D += (go, other) => PlayParticle(go, other);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "CarBody")
        {
            
            // The early return also skips the AutoMove state change, so a car entering while the
            // particles still play keeps its current state.
            if (FinallyParticle.isPlaying)
            {
              return;
            }
            // The int overload of Random.Range excludes the upper bound, so the index is 0, 1 or
            // 2.
            int index = Random.Range(0, FireMusicName.Length);
            App.MgrAudio.MultPlay(FireMusicName[index]);
            FinallyParticle.Play();
            other.GetComponent<CardFigerMove>().NowCardSate = CarState.AutoMove;           
        }
    }

    void PlayParticle(GameObject go,Collider2D other)
    {
        if (other.name == "CarBody")
        {

            if (go.GetComponentInChildren<ParticleSystem>().isPlaying)
            {
                return;
            }
            int index = Random.Range(0, FireMusicName.Length);
            App.MgrAudio.MultPlay(FireMusicName[index]);
            go.GetComponentInChildren<ParticleSystem>().Play();
        }
    }
}

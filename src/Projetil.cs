/*
 * Moves an arrow-like object straight ahead each frame, sphere-casting over the distance it
 * travels that frame. It ignores the object that fired it and stops at the first other hit. On a
 * hit it damages a MonstroController if present, plays a hit or miss sound, leaves Model stuck to
 * the target and destroys itself. StartDispare must be called after spawning, since it sets the
 * owner, damage and lifetime.
 */
using UnityEngine;

public class Projetil : MonoBehaviour
{
    public float speed;
    public GameObject Trail;
    public GameObject Model;

    public AudioClip[] Hit;
    public AudioClip[] HitFail;


    private GameObject Pai;
    private int dano;
    private float delay;

    public void StartDispare(GameObject newPai, int newDano, float deadTime = 5)
    {
        Pai = newPai;
        dano = newDano;
        delay = deadTime;
    }
    private void Update()
    {
        RaycastHit hit;
        // Casting exactly the frame's travel distance keeps fast shots from passing through thin
        // colliders.
        if (Physics.SphereCast(transform.position, .2f, transform.forward, out hit, Time.deltaTime * speed))
        {
            if (hit.transform.gameObject != Pai)
            {
                transform.position = hit.point;

                if (Model)
                {
                    // The model is parented to the hit object so it stays stuck there for 15
                    // seconds.
                    Model.transform.parent = hit.transform;
                    Destroy(Model, 15);
                }

                // Destroy takes effect at the end of the frame, so the damage and sound below
                // still run.
                Destroy(gameObject);
                if (hit.transform.GetComponent<MonstroController>())
                {
                    hit.transform.GetComponent<MonstroController>().AplicHit(dano);

                    AudioController.New(Hit[Random.Range(0, 100) % Hit.Length], transform.position);
                }
                else
                {
                    AudioController.New(HitFail[Random.Range(0, 100) % HitFail.Length], transform.position);
                }

            }
            else
                transform.position += transform.forward * Time.deltaTime * speed;
        }
        else
            transform.position += transform.forward * Time.deltaTime * speed;

        // Destroys the projectile once its lifetime, 5 seconds by default, has run out.
        if (delay < 0)
            Destroy(gameObject);
        else
            delay -= Time.deltaTime;
    }

    /// <summary>
    /// The trail is detached and kept for 5 seconds so it fades out instead of vanishing with the
    /// projectile.
    /// </summary>
    private void OnDestroy()
    {
        if (Trail)
        {
            Trail.transform.parent = null;
            Destroy(Trail, 5);
        }
    }
}

/*
 * A lever. Each Interaction sets its status, passes it to a MobSpawn on InteractionPrefab if there
 * is one, plays the on or off sound, and rotates RotEixoAnim to -45° when on or -135° when off.
 * Without autoDisable each call toggles the lever. With autoDisable each call turns it on, and
 * Update switches it off again after one second.
 */
using UnityEngine;

public class Interruptor : MonoBehaviour
{
    public GameObject InteractionPrefab;
    [Header("Cosmetic")]
    public AudioClip OnSound, OffSound;
    public GameObject RotEixoAnim;
    public bool autoDisable;

    AudioSource AS;
    float delay = 0;
    bool status = false;
    private void Awake()
    {
        AS = GetComponent<AudioSource>();
        // Update starts disabled so the timed switch-off runs only after an autoDisable
        // interaction.
        enabled = false;
        updateRot();
    }
    public void updateRot()
    {
        RotEixoAnim.transform.localEulerAngles = new Vector3( status?-45:-135, 0, 0);
    }
    private void Update()
    {
        if(delay > 0)
        {
            delay -= Time.deltaTime;
        }
        else
        {
            enabled = status = false;
            if (AS)
            {
                AS.clip = OffSound;
                AS.Play();
            }
            updateRot();
        }
    }
    public void Interaction()
    {
        // With autoDisable, presses during the one-second on period are ignored.
        if(delay > 0 && autoDisable)
        {
            return;
        }
        status = autoDisable ? true : !status;

        if (InteractionPrefab.GetComponent<MobSpawn>())
        {
            InteractionPrefab.GetComponent<MobSpawn>().Interaction(status);
        }
        if (AS)
        {
            AS.clip = status? OnSound:OffSound;
            AS.Play();
        }
        delay = 1;
        // Update stays enabled only for autoDisable levers, which need it to count down.
        enabled = autoDisable;
        updateRot();
    }
}

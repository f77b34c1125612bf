/*
 * Deletes its own game object once the sibling AudioSource is no longer playing.
 */
using UnityEngine;

public class AudioAutoDestroy : MonoBehaviour
{

    AudioSource AS;

    void Start()
    {
        AS = GetComponent<AudioSource>();

    }

    void Update()
    {
        if (!AS.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}

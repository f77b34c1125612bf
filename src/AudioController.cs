/*
 * Holds the three volume levels as static values, moves them between PlayerPrefs and the mixer,
 * and spawns one-shot sounds from a prefab. Call LoadVolume or SaveVersion first, then
 * UpdateVolume. UpdateVolume reads the AudioController found on the BancoDados object rather than
 * this instance, so both components must share a game object.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioController : MonoBehaviour
{
    public GameObject instanceInspector;
    static GameObject instance;

    public static float Principal;
    public static float Musica;
    public static float Sons;
    public AudioMixer masterMixerInsp;
    
    private void Awake()
    {
        // Copies the prefab into a static field so the static New can instantiate it; New needs
        // this Awake to have run.
        instance = instanceInspector;
    }
    private void Start()
    {
        UpdateVolume();
    }

    public static void LoadVolume(bool UpdateStatus)
    {
        Principal = PlayerPrefs.GetFloat("Conf_VolumeMaster");
        Sons = PlayerPrefs.GetFloat("Conf_VolumeSons");
        Musica = PlayerPrefs.GetFloat("Conf_VolumeMusica");
        if (UpdateStatus)
        {
            UpdateVolume();
        }
            
    }

    public static void SaveVolume(bool UpdateStatus)
    {
        PlayerPrefs.SetFloat("Conf_VolumeMaster", Principal);
        PlayerPrefs.SetFloat("Conf_VolumeSons", Sons);
        PlayerPrefs.SetFloat("Conf_VolumeMusica", Musica);
        if (UpdateStatus)
        {
            UpdateVolume();
        }
    }
    

    public static void UpdateVolume()
    {
        AudioController thisC = BancoDados.thisComponent.GetComponent<AudioController>();
        float limit = 0.1f;
        // Maps 0–1 to decibels: 1 gives 0 dB, 0.5 gives -10 dB, and anything at or below 0.1 gives
        // -80 dB, which is effectively silence.
        thisC.masterMixerInsp.SetFloat("Master", Principal > limit ? -20 * (1 - Principal) : -80);
        thisC.masterMixerInsp.SetFloat("Game", Sons > limit ? -20 * (1 - Sons) : -80);
        thisC.masterMixerInsp.SetFloat("Musica", Musica > limit ? -20 * (1 - Musica) : -80);
    }

    public static AudioSource New(AudioClip som, Vector3 position, float volume = 1 , bool autoPlayAndDestroy = true)
    {
        GameObject newAud = Instantiate(instance);
        
        newAud.transform.position = position;
        
        newAud.GetComponent<AudioSource>().clip = som;
        newAud.GetComponent<AudioSource>().volume = volume;

        if (autoPlayAndDestroy)
        {
            newAud.GetComponent<AudioSource>().Play();
            // Added after Play because AudioAutoDestroy deletes the object on the first frame its
            // source is not playing.
            newAud.AddComponent<AudioAutoDestroy>();
        }
        return newAud.GetComponent<AudioSource>();
    }
}

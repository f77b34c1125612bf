// Stand-in of Unity's audio, animation and rendering types, post-processing, TextMeshPro and UI.Image:
// they hold values and draw nothing. Also plain stand-ins of two Asset Store scripts, Outline and
// MeleeWeaponTrail (global namespace).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float startTime;
        public bool isPlaying => playing && clip != null && (loop || Time.time < startTime + clip.length);
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>Triggers set so far, in order (readable back by the host).</summary>
        public readonly List<string> triggers = new List<string>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Material() { }
        /// <summary>
        /// Copies only name, color and mainTexture, so SetColor values and keywords start empty;
        /// Unity's copy constructor copies all properties and keywords.
        /// </summary>
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.black;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material instance;
        /// <summary>As in Unity, the first read makes this renderer's own copy of the shared material.</summary>
        public Material material
        {
            get { if (instance == null) instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); return instance; }
            set { instance = value; }
        }
        /// <summary>
        /// Does nothing here; in Unity it updates the renderer's materials in global illumination.
        /// </summary>
        public void UpdateGIMaterials() { }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode = FilterMode.Bilinear;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class RenderTexture : Texture
    {
        /// <summary>
        /// The depth argument is ignored here; Unity uses it as the depth buffer's bit count.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Rect and pivot are ignored here, while Unity cuts the sprite from that rect and uses
        /// that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }
    public class Font : Object { }
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    namespace Audio
    {
        public class AudioMixer : Object
        {
            readonly Dictionary<string, float> values = new Dictionary<string, float>();
            /// <summary>
            /// Any name is stored and gives true here; Unity returns false for a parameter the
            /// mixer does not expose.
            /// </summary>
            public bool SetFloat(string name, float value) { values[name] = value; return true; }
            public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
        }
    }

    namespace UI
    {
        public class Image : Behaviour
        {
            public Sprite sprite;
        }
    }

    namespace Rendering.PostProcessing
    {
        public class PostProcessEffectSettings : Object
        {
            public bool active = true;
        }
        public class PostProcessProfile : Object
        {
            public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
        }
        public class PostProcessLayer : Behaviour { }
        public class PostProcessVolume : Behaviour
        {
            public PostProcessProfile sharedProfile;
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
        public float fontSize = 36;
    }
}

/// <summary>Stand-in of the Asset Store outline effect: a component that is on or off.</summary>
public class Outline : UnityEngine.MonoBehaviour { }

/// <summary>Stand-in of the Asset Store weapon trail: holds whether it emits.</summary>
public class MeleeWeaponTrail : UnityEngine.MonoBehaviour
{
    public bool Emit;
}

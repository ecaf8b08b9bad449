// Stand-in for Unity's built-in components and assets (renderers, materials, sprites, meshes, text,
// animation, particles, audio), PlayerPrefs and scene loading: part of the plain UnityEngine
// stand-in in stubs/, as Unity can't run here. Nothing is drawn or heard; each keeps the state the
// scripts set, so that the host can show it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Material : Object
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(string name) { this.name = name; }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Mesh : Object
    {
        Vector3[] meshVertices = new Vector3[0];
        Color[] meshColors = new Color[0];

        // Both hand out copies, as in Unity.
        public Vector3[] vertices { get { return (Vector3[])meshVertices.Clone(); } set { meshVertices = (Vector3[])value.Clone(); } }
        public Color[] colors { get { return (Color[])meshColors.Clone(); } set { meshColors = (Color[])value.Clone(); } }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        Mesh instance;

        /// <summary>This filter's own copy of the shared mesh, made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (instance == null)
                {
                    instance = new Mesh { name = sharedMesh.name, vertices = sharedMesh.vertices, colors = sharedMesh.colors };
                }
                return instance;
            }
        }

        internal override void ResetCopy() { instance = null; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class ParticleSystem : Component
    {
        public int particleCount;

        public void Emit(int count) { particleCount += count; }
        public void Clear() { particleCount = 0; }
    }

    /// <summary>
    /// Remembers the state played. A state may move the object to a place, as an animation that
    /// slides a panel in or out would.
    /// </summary>
    public class Animator : Behaviour
    {
        public string state;
        public readonly Dictionary<string, Vector3> statePositions = new Dictionary<string, Vector3>();

        public void Play(string stateName) { Play(stateName, -1, 0); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            Vector3 position;
            if (statePositions.TryGetValue(stateName, out position)) transform.position = position;
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    /// <summary>Plays its clip each time it is enabled: each event calls its method on the object.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;

        void OnEnable()
        {
            if (clip == null) return;
            foreach (AnimationEvent evt in clip.events)
            {
                string function = evt.functionName;
                Engine.Schedule(this, "clip", evt.time, () => gameObject.SendMessage(function));
            }
        }

        void OnDisable() { Engine.Unschedule(this, "clip"); }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1;
        float startedAt;
        bool playing;

        public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip) { }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>Where PlayerPrefs and saved data are kept; PERSISTENT_DATA_PATH may set it.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(dataPath))
                        dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");
                }
                return dataPath;
            }
            set { dataPath = value; }
        }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = FilePath;
                    if (File.Exists(loadedFrom))
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects are destroyed and the host is told the name.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}

// Nothing of Unity's UI is used; the namespace is only imported.
namespace UnityEngine.UI
{
    class Unused { }
}

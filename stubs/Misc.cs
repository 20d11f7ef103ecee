// Stand-in for the rest of the Unity engine that the scripts call: time, input, screen, camera,
// application, saved prefs, log, coroutine waits, inspector attributes, rendering and sound
// (which only keep their values or print a line: there is no renderer or sound device).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { Alpha0, Alpha1, Alpha2, Alpha3, C, T, W, X }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool held, pressed;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only button 0 is ever reported here, where Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 800 by 600 here, where Unity reports the real window size.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) => Engine.pendingLoad = name;
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Console.WriteLine("Quit");
    }

    /// <summary>Saved ints, kept in memory for the session.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() => ints.Clear();
        // The values live in memory for the whole run, so there is nothing to write out.
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message)
        {
            Engine.Errors.Add(message.ToString());
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    /// <summary>A perspective camera, 60 degrees high, over the whole screen.</summary>
    public class Camera : Behaviour
    {
        static readonly float tan = (float)Math.Tan(Math.PI / 6), aspect = (float)Screen.width / Screen.height;

        public static Camera main => Engine.Active().Where(g => g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation *
            new Vector3((position.x / Screen.width * 2 - 1) * tan * aspect, (position.y / Screen.height * 2 - 1) * tan, 1));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / (p.z * tan * aspect) + 1) / 2 * Screen.width, (p.y / (p.z * tan) + 1) / 2 * Screen.height, p.z);
        }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    /// <summary>Keeps the colours and texture it is given.</summary>
    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { ["_Color"] = Color.white };
        public Texture mainTexture;

        public Color color { get => colors["_Color"]; set => colors["_Color"] = value; }
        public void SetColor(string name, Color value) => colors[name] = value;
        // Shader keywords only matter to a renderer.
        public void EnableKeyword(string keyword) { }

        public override string ToString() =>
            string.Join(" ", colors.Select(c => c.Key + "=" + c.Value)) + (mainTexture == null ? "" : " texture=" + mainTexture.name);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("Sound " + name);
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound " + name);
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }
}

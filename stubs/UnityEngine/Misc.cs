// Stand-in for the Unity engine: only what Program calls; see README.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's logging, data path, colliders and audio. AudioSource plays no sound: it
    /// only records each clip given to Play or PlayOneShot in its played list.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public static class Debug
    {
        public static void Log(object message, Object context = null) => Console.Out.WriteLine(message);
        public static void LogWarning(object message, Object context = null) => Console.Out.WriteLine("Warning: " + message);
        public static void LogError(object message, Object context = null) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception, Object context = null) => LogError(exception);
    }

    public static class Application
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, where it is false in edit mode.
        /// </summary>
        public static bool isPlaying => true;
        public static string persistentDataPath
        {
            get
            {
                var root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                var path = Path.Combine(string.IsNullOrEmpty(root) ? Path.GetTempPath() : root, "Program");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform => collider?.transform;
    }

    public sealed class AudioClip : Object
    {
        AudioClip() { }
        public static AudioClip Create(string name) => new AudioClip { name = name };
    }

    public sealed class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { if (clip is null) return; played.Add(clip); isPlaying = true; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { if (oneShot is not null) played.Add(oneShot); }
    }
}

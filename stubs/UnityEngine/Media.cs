// Stand-in for the Unity engine (UnityEngine): sound, animation, particles, renderers, blank
// sprites and clips, logging and the application. Nothing is drawn or heard: what starts is printed.
using System;

namespace UnityEngine
{
    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A blank placeholder with a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays in unscaled time; isPlaying stays true until the clip's length has played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        float end = -1;
        float pausedLeft = -1;

        public bool isPlaying
        {
            get { return Time.realtimeSinceStartup < end; }
        }

        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            pausedLeft = -1;
            end = Time.realtimeSinceStartup + delay + (ReferenceEquals(clip, null) ? 0 : clip.length);
            Console.WriteLine("sound: " + clip + (volume == 0 ? " (volume 0)" : ""));
        }

        public void Stop()
        {
            end = -1;
            pausedLeft = -1;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                pausedLeft = end - Time.realtimeSinceStartup;
                end = -1;
            }
        }

        public void UnPause()
        {
            if (pausedLeft >= 0)
            {
                end = Time.realtimeSinceStartup + pausedLeft;
                pausedLeft = -1;
            }
        }
    }

    public class Animator : Behaviour
    {
        public readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

        /// <summary>
        /// Accepts any name without the warning Unity gives for a parameter the controller lacks;
        /// the value only lands in bools.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear,
        StopEmitting
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public Color startColor = new Color(1, 1, 1, 1);

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("effect: " + name + " at " + transform.position);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// Both arguments are ignored here, so children are not stopped.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>True while active and enabled: there is no camera to leave.</summary>
        public bool isVisible
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Holds exactly two points with no positionCount, so any other index throws, unlike
        /// Unity's resizable point list.
        /// </summary>
        readonly Vector3[] positions = new Vector3[2];
        public float widthMultiplier = 1;

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }

        /// <summary>
        /// Empty: nothing is drawn, whereas Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host stops.</summary>
        public static bool quitting;

        public static RuntimePlatform platform
        {
            // Fixed to LinuxPlayer whatever the host runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void Quit()
        {
            quitting = true;
            Console.WriteLine("quit");
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }
}

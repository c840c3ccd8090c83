// Stand-in for the Unity engine (not the engine): what the player sees and hears. Nothing is drawn
// or played; each change is written to the log instead.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float minDistance = 1;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Write(name + " plays " + clip?.name);
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Engine.Write(name + " stops");
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Engine.Write(name + " plays " + oneShot?.name + " once");
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly System.Collections.Generic.Dictionary<string, bool> flags = new System.Collections.Generic.Dictionary<string, bool>();

        public void SetBool(string flag, bool value)
        {
            if (GetBool(flag) != value)
            {
                flags[flag] = value;
                Engine.Write(name + " " + flag + (value ? " on" : " off"));
            }
        }

        public bool GetBool(string flag) => flags.TryGetValue(flag, out bool value) && value;
    }

    public class Light : Behaviour
    {
        public float range = 10;
        public float intensity = 1;
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        bool isPlaying;

        public void Play()
        {
            if (!isPlaying)
            {
                isPlaying = true;
                Engine.Write(name + " particles on");
            }
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Engine.Write(name + " particles off");
            }
        }
    }
}

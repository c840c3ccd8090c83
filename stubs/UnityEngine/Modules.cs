// Stand-in for the Unity engine (not the engine): navigation, UI, text and scenes, with only the
// members the game's scripts call.
using System;

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its object straight toward destination at speed, facing where it walks, and stops at
    /// the box of an enabled NavMeshObstacle.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3? target;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            target = null;
            velocity = Vector3.zero;
            return true;
        }

        internal void Step(float dt)
        {
            velocity = Vector3.zero;
            if (target == null || dt <= 0)
            {
                return;
            }
            Vector3 from = transform.position, way = target.Value - from;
            Vector3 next = way.magnitude <= speed * dt ? target.Value : from + way.normalized * (speed * dt);
            foreach (NavMeshObstacle o in Engine.Live<NavMeshObstacle>())
            {
                if (Collider.Inside(next, o.transform.position + o.center, o.size) && !Collider.Inside(from, o.transform.position + o.center, o.size))
                {
                    return;
                }
            }
            transform.position = next;
            velocity = (next - from) / dt;
            if (Math.Abs(way.x) + Math.Abs(way.z) > 1e-4f)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        string shown = "";
        public Color color = new Color(1, 1, 1, 1);

        public string text
        {
            get => shown;
            set
            {
                if (value != shown)
                {
                    shown = value;
                    Engine.Write(name + " shows \"" + value + "\"");
                }
            }
        }

        public float alpha
        {
            get => color.a;
            set => color.a = value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// A load happens at the end of the frame, from the scenes the host registered.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (Engine.pendingScene < 0)
            {
                throw new ArgumentException("no scene named " + sceneName);
            }
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene >= 0 ? Engine.scenes[Engine.activeScene].name : "", buildIndex = Engine.activeScene };
    }
}

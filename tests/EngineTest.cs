using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a reset engine: no objects, time 0, no input, no saved values.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
    }

    protected static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Step();
        Host.Release(key);
    }

    /// <summary>
    /// Turns the camera toward the target and presses E there.
    /// </summary>
    protected static void PressEAt(GameObject target)
    {
        Transform camera = GameObject.Find("Main Camera").transform;
        camera.LookAt(target.transform.position);
        Tap(KeyCode.E);
    }

    protected static int Count(string text) => System.Linq.Enumerable.Count(Host.Log, line => line.Contains(text));

    protected static GameObject Box(string name, float x, float y, float z, bool trigger = false, GameObject parent = null)
    {
        GameObject made = Scenes.Make(name, parent, x, y, z);
        made.AddComponent<BoxCollider>().isTrigger = trigger;
        return made;
    }
}

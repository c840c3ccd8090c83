using System;
using StandIn;
using UnityEngine;

/// <summary>
/// Starts the game on the engine stand-in and plays its opening as a new player would, writing
/// what the player sees and hears to the console.
/// </summary>
public static class Program
{
    static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Step();
        Host.Release(key);
    }

    static void StepUntil(Func<bool> done, float seconds)
    {
        for (float waited = 0; !done() && waited < seconds; waited += 0.02f)
        {
            Host.Step();
        }
        if (!done())
        {
            throw new TimeoutException("the opening stalled");
        }
    }

    public static int Main()
    {
        Host.Reset(Console.Out);
        Scenes.Register();
        Host.Load("intro");

        // Both menu fades have run 7 s in; E starts a new game and "main" loads.
        Host.Run(7.5f);
        Tap(KeyCode.E);

        elevatorHost_intro elevator = GameObject.Find("elevator host").GetComponent<elevatorHost_intro>();
        StepUntil(() => elevator.arrivalFinalized, 40);
        Tap(KeyCode.E);
        StepUntil(() => elevator.hatchScript.hatchColliding, 10);
        Console.WriteLine("The door is open; the opening is over.");
        return 0;
    }
}

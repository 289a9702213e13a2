// Part of the SDK stand-ins: what an SDK answers later reaches the game on a frame of the player
// loop, after that much game time; a fresh start forgets the pending answers.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class SdkTimer
{
    private static readonly List<KeyValuePair<float, Action>> due = new List<KeyValuePair<float, Action>>();

    static SdkTimer()
    {
        PlayerLoop.onFrame += dt =>
        {
            List<KeyValuePair<float, Action>> now = due.FindAll(p => p.Key <= Time.time + 1e-4f);
            due.RemoveAll(p => p.Key <= Time.time + 1e-4f);
            foreach (KeyValuePair<float, Action> p in now) p.Value();
        };
        PlayerLoop.onReset += () => due.Clear();
    }

    public static void After(float seconds, Action action) { due.Add(new KeyValuePair<float, Action>(Time.time + seconds, action)); }

    /// <summary>What the SDK does or answers, in the host's output.</summary>
    public static void Print(string line) { Debug.sink(line); }
}

// Stand-in for the touch-controls plug-in's input (ETCInput): buttons and axes that host/ sets.
// GetButtonDown is true in the first frame a button is held, GetButtonUp in the first frame after
// its release.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly Dictionary<string, int> heldFrom = new Dictionary<string, int>();
    static readonly Dictionary<string, int> releasedAt = new Dictionary<string, int>();

    public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
    public static bool GetButton(string name) { return heldFrom.ContainsKey(name); }
    public static bool GetButtonDown(string name) { return heldFrom.TryGetValue(name, out int f) && f == Time.frameCount; }
    public static bool GetButtonUp(string name) { return releasedAt.TryGetValue(name, out int f) && f == Time.frameCount; }

    public static void SetAxis(string name, float value) { axes[name] = value; }

    public static void Hold(string name)
    {
        heldFrom.TryAdd(name, Time.frameCount + 1);
    }

    public static void Release(string name)
    {
        if (heldFrom.Remove(name))
        {
            releasedAt[name] = Time.frameCount + 1;
        }
    }

    public static void Clear()
    {
        axes.Clear();
        heldFrom.Clear();
        releasedAt.Clear();
    }
}

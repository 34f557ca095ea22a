// Stand-in for the Audio Toolkit's AudioController: makes no sound, prints what would play and keeps the category volumes.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class AudioController
{
    private static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

    public static AudioObject Play(string audioID)
    {
        Engine.Output("sound: " + audioID);
        return new AudioObject();
    }

    public static void Stop(string audioID)
    {
        Engine.Output("stop: " + audioID);
    }

    public static void SetCategoryVolume(string name, float volume)
    {
        categoryVolumes[name] = volume;
        Engine.Output("volume: " + name + " " + volume.ToString(CultureInfo.InvariantCulture));
    }

    public static float GetCategoryVolume(string name)
    {
        float volume;
        return categoryVolumes.TryGetValue(name, out volume) ? volume : 1f;
    }
}

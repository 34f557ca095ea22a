// Stand-in for the Audio Toolkit's AudioController: makes no sound, prints what would play and the category volumes set.
using System.Globalization;
using UnityEngine;

public static class AudioController
{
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
        Engine.Output("volume: " + name + " " + volume.ToString(CultureInfo.InvariantCulture));
    }
}

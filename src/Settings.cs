/*
 * Reads the music and sound volumes (default 1) and the fullscreen flag (default off) from
 * PlayerPrefs when the object wakes. The properties are plain in-memory values, and Save writes
 * all three back and flushes them. The first Settings to wake becomes Instance.
 */
using UnityEngine;

/// <summary>
/// Options kept in PlayerPrefs; changes stay in memory until Save.
/// </summary>
public class Settings : MonoBehaviour {

    private static Settings instance;

    public static Settings Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of Settings is acceptable!");
        }

        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
        SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
        // PlayerPrefs has no bool type, so the flag is stored as an int, and any stored value
        // other than 1 reads as false.
        Fullscreen = PlayerPrefs.GetInt("Fullscreen", 0) == 1;
    }

    private void OnDestroy () {
        instance = null;
    }

    public float MusicVolume { get; set; }
    public float SoundVolume { get; set; }
    public bool Fullscreen { get; set; }

    public void Save () {
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
        PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
        PlayerPrefs.SetInt("Fullscreen", Fullscreen ? 1 : 0);
        // Without this flush, the Set calls above reach disk only when the application quits
        // normally.
        PlayerPrefs.Save();
    }
}

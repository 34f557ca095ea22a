using UnityEngine;

/// <summary>
/// Plays the taken-card sound a pitch step higher for each card of the streak; a deck draw or a new
/// level goes back to the base pitch.
/// </summary>
public class ComboCardSoundManager : MonoBehaviour {

    public string soundName = "CardTaken";
    public float basePitch = 1f;
    public float pitchStep = 0.05f;
    public float maxPitch = 2f;

    private int streak;

    private void OnEnable () {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "DeckCardDrawn");
    }

    private void OnDisable () {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "DeckCardDrawn");
    }

    private void LevelStarted () {
        streak = 0;
    }

    private void DeckCardDrawn () {
        streak = 0;
    }

    public void PlayNext () {
        AudioObject audioObject = AudioController.Play(soundName);
        audioObject.pitch = Mathf.Min(basePitch + pitchStep * streak, maxPitch);
        streak++;
    }

}

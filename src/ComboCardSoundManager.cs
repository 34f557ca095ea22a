using UnityEngine;

/// <summary>
/// Plays the taken-card sound a pitch step higher for each card of CardManager's streak, so a deck
/// draw or a new level goes back to the base pitch.
/// </summary>
public class ComboCardSoundManager : MonoBehaviour {

    public string soundName = "CardTaken";
    public float basePitch = 1f;
    public float pitchStep = 0.05f;
    public float maxPitch = 2f;

    /// <summary>
    /// Played as the card starts its flight, before its CardTaken adds it to the streak.
    /// </summary>
    public void PlayNext () {
        AudioObject audioObject = AudioController.Play(soundName);
        audioObject.pitch = Mathf.Min(basePitch + pitchStep * CardManager.Instance.CardStreak, maxPitch);
    }

}

/*
 * Turns one card visually through a single Animation component. FlipCard rotates the flip
 * transform to show the face or the back. TakenRotation and Mark play clips, and every clip goes
 * through Anim, which starts two coroutines. One coroutine plays the clip after a delay. The other
 * clears Animating 0.25 s before the scaled clip ends, so anything polling the flag sees it drop
 * early.
 */
using UnityEngine;
using System.Collections;

public class CardAnimator : MonoBehaviour {

    public Animation anim;
    public AnimationClip faceFlip;
    public AnimationClip takenRotation;
    public AnimationClip mark;

    private Transform flipTransform;
    private bool facingPlayer = true;

    public float faceFlipSpeed = 1f;
    public float takenRotationSpeed = 1f;
    public float markSpeed = 1f;

    public bool FacingPlayer { get { return facingPlayer; } }
    public bool Animating { get; set; }

    /// <summary>
    /// Cached on first use; the animation's own transform is the one rotated by flips.
    /// </summary>
    private Transform FlipTransform {
        get {
            if(flipTransform == null) {
                flipTransform = anim.transform;
            }
            return flipTransform;
        }
    }

    /// <summary>
    /// Restores the defaults of face-up, not animating and unrotated, so the object begins like a
    /// new card.
    /// </summary>
    void OnDespawned() {
        Animating = false;
        facingPlayer = true;
        FlipTransform.localRotation = Quaternion.identity;
    }

    public void FlipCard(bool facePlayer, bool animate) {
        // Asking for the side already shown does nothing, so no flip is replayed.
        if(facePlayer == facingPlayer) {
            return;
        }
        facingPlayer = facePlayer;

        if(facePlayer) {
            if(animate) {
                // The card first snaps to its back (180° about Y) so the flip clip starts from
                // there. The random 0 to 0.3 s delay staggers cards that flip together.
                FlipTransform.localRotation = Quaternion.Euler(0, 180, 0);
                Anim(faceFlip, faceFlipSpeed, Random.Range(0f, 0.3f));
            }
            else {
                FlipTransform.localRotation = Quaternion.identity;
            }
        }
        else {
            // Turning away is always instant; the animate flag only matters when facing the
            // player.
            FlipTransform.localRotation = Quaternion.Euler(0, 180, 0);
        }
    }

    public void TakenRotation() {
        // Equal odds of a positive or a negative speed; a negative speed plays the same clip
        // backwards.
        float direction = Random.value < 0.5f ? 1f : -1f;
        Anim(takenRotation, direction * takenRotationSpeed, 0f);
    }

    public void Mark() {
        Anim(mark, markSpeed, 0f);
    }

    private void Anim(AnimationClip clip, float speed, float delay) {
        Animating = true;
        // Example: clip 1s at speed 2 with 0.3s delay gives 0.5 + 0.3 - 0.25 = 0.55s; a negative
        // speed (see TakenRotation) lasts as long as the positive one.
        StartCoroutine(AnimatingCoroutine(clip.length / Mathf.Abs(speed) + delay - 0.25f));
        StartCoroutine(AnimCoroutine(clip, speed, delay));
    }

    private IEnumerator AnimCoroutine(AnimationClip clip, float speed, float delay) {
        yield return new WaitForSeconds(delay);
        anim.enabled = true;
        anim.clip = clip;
        anim[clip.name].speed = speed;
        anim.Play();
        // Played backward, the clip starts from its end.
        if(speed < 0f) {
            anim[clip.name].time = clip.length;
        }
    }

    private IEnumerator AnimatingCoroutine(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Animating = false;
    }
}

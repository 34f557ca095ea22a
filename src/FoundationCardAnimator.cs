/*
 * Plays the draw clip on the assigned Animation at the configured speed, after a delay that
 * AnimDrawCard passes as zero.
 */
using UnityEngine;
using System.Collections;

public class FoundationCardAnimator : MonoBehaviour {

	public Animation anim;
	public AnimationClip drawCard;

    public float drawCardSpeed = 1f;

    public void AnimDrawCard() {
        Anim(drawCard, drawCardSpeed, 0f);
    }

    private void Anim(AnimationClip clip, float speed, float delay) {
        StartCoroutine(AnimCoroutine(clip, speed, delay));
    }

    private IEnumerator AnimCoroutine(AnimationClip clip, float speed, float delay) {
        yield return new WaitForSeconds(delay);
        anim.clip = clip;
        // The speed is set on the clip's state, looked up by name, before playing.
        anim[clip.name].speed = speed;
        anim.Play();
    }
}

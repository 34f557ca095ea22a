using UnityEngine;
using System.Collections;

/// <summary>
/// Loads scenes behind its ScreenFader: fades to black, loads, fades back in. The fader starts
/// black, so the service fades in once at start.
/// </summary>
[RequireComponent(typeof(ScreenFader))]
public class SceneService : MonoBehaviour {

    private static SceneService instance;

    public float standardFadeTime = 0.5f;

    private AnimationCurve fadeOutCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(1, 1) });
    private AnimationCurve fadeInCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 1), new Keyframe(1, 0) });

    private ScreenFader fader;
    private ScreenFader Fader {
        get {
            if (fader == null) {
                fader = GetComponent<ScreenFader>();
            }
            return fader;
        }
    }

    public static SceneService Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of SceneService is acceptable!");
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    /// <summary>
    /// Waits a frame so the fader's own Start, which blacks the screen and stops it, has run.
    /// </summary>
    private IEnumerator Start () {
        yield return null;
        Fade(fadeInCurve, standardFadeTime);
    }

    public void LoadSceneWithFadeStandard (string sceneName) {
        StartCoroutine(LoadSceneWithFade(sceneName, standardFadeTime));
    }

    private IEnumerator LoadSceneWithFade (string sceneName, float fadeTime) {
        Fade(fadeOutCurve, fadeTime);
        // The fader turns itself off when its fade is over.
        while (Fader.enabled) {
            yield return null;
        }

        Application.LoadLevel(sceneName);
        yield return null;

        Fade(fadeInCurve, fadeTime);
    }

    private void Fade (AnimationCurve curve, float fadeTime) {
        Fader.fadeCurve = curve;
        Fader.Fade(fadeTime);
    }
}

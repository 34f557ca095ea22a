/*
 * Chooses the screen resolution for fullscreen and windowed mode. Awake scans the supported
 * resolutions for the widest one close to 4:3, caps it by limitSquareW and limitSquareH for
 * windowed mode, and records the desktop resolution for fullscreen. ApplySettings reads
 * Settings.Instance.Fullscreen and calls SetResolution only when the current size or mode differs.
 * GetInstance finds the component in the scene on first use and caches it.
 */
using UnityEngine;

public class GraphicsSettingsNew : MonoBehaviour
{
    #region private properties

    int actualSquareW;
    int actualSquareH;
    int desktopW;
    int desktopH;

    #endregion

    #region public properties

    public int limitSquareW = 1024;
    public int limitSquareH = 768;

    float epsilon = 0.05f;
    /// <summary>
    /// 4/3 as a float; ratios within epsilon of it count as 4:3, so 1280x960 (1.333) qualifies and
    /// 1280x1024 (1.25) does not.
    /// </summary>
    float square = 1.3333334f;
    int maxSquareW = -1;
    int maxSquareH = -1;

    #endregion

    #region static methods

    private static GraphicsSettingsNew instance = null;
    public static GraphicsSettingsNew GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType(typeof (GraphicsSettingsNew)) as GraphicsSettingsNew;

            if (instance == null)
                Debug.LogError("No GraphicsSettingsNew found!");
        }
        return instance;
    }

    #endregion

    #region interface methods

    void Awake()
    {
        foreach (Resolution r in Screen.resolutions)
        {
            float ratio = (float)r.width / (float)r.height;

            if(Mathf.Abs(ratio - square) < epsilon) {
                // Keeps the widest match, storing its height with it so both sides come from the
                // same mode.
                if(maxSquareW < r.width) {
                    maxSquareW = r.width;
                    maxSquareH = r.height;
                }
            }
        }
        // Each side is capped separately: a 1600x1200 maximum with limits 1024x768 gives 1024x768.
        // With no 4:3 mode both maxima stay -1.
        actualSquareW = Mathf.Min(maxSquareW, limitSquareW);
        actualSquareH = Mathf.Min(maxSquareH, limitSquareH);
        desktopW = Screen.currentResolution.width;
        desktopH = Screen.currentResolution.height;
    }

    #endregion

    #region methods

    public void ApplySettings()
    {
        if (Settings.Instance.Fullscreen)
        {
            ApplyFullscreenSettings();
        }
        else
        {
            ApplyWindowedSettings();
        }
    }

    void ApplyFullscreenSettings()
    {
		// Also switches when the size already matches but the screen is not fullscreen.
		if (Screen.width != desktopW || Screen.height != desktopH || !Screen.fullScreen) {
			Screen.SetResolution(desktopW, desktopH, true);
		}
    }

    void ApplyWindowedSettings()
    {
		if (Screen.width != actualSquareW || Screen.height != actualSquareH || Screen.fullScreen) {
			Screen.SetResolution(actualSquareW, actualSquareH, false);
		}
    }

    #endregion
}

/*
 * Once content has loaded, puts the level config's background texture on this object's UITexture.
 */
using UnityEngine;

public class LevelBackground : MonoBehaviour
{
	void Start ()
	{
		ContentLoader.Instance.CallAfterContentLoaded(LoadTexture);
	}
	
	private void LoadTexture()
	{
		GetComponent<UITexture>().mainTexture = LevelConfig.Instance.backgroundTexture;
	}
}

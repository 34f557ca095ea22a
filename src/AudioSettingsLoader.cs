/*
 * Pushes the saved music and sound volumes into the audio categories and the UI sound volume, 0.1
 * seconds after Start and whenever RefreshAudioVolume is called.
 */
using System.Collections;
using UnityEngine;

public class AudioSettingsLoader : MonoBehaviour
{
	public static void RefreshAudioVolume()
	{
		AudioController.SetCategoryVolume("Music", Settings.Instance.MusicVolume);
		AudioController.SetCategoryVolume("Sounds", Settings.Instance.SoundVolume);
		
		NGUITools.soundVolume = Settings.Instance.SoundVolume;
	}
	
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.1f);
		RefreshAudioVolume();	
	}
}

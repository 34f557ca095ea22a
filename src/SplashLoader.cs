/*
 * Loads .jpg and .png images from a folder under the application data path into the attached
 * SplashDisplayer, starting the display as soon as the first image arrives.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[RequireComponent(typeof(SplashDisplayer))]
public class SplashLoader : MonoBehaviour
{
		string directory;

		SplashDisplayer displayer;

		bool firstSplash = true;

		// Use this for initialization
		void Start ()
		{
				displayer = GetComponent<SplashDisplayer> ();
				directory = DataProvider.Misc.GetValue ("splashDir");

				LoadSplashes ();
		}

		void OnDisable ()
		{
		}

		void AppStart (NotificationCenter.Notification n)
		{ 
				LoadSplashes ();

				// Stops observing AppStart after loading, so later notifications don't load the
				// folder again.
				NotificationCenter.DefaultCenter.RemoveObserver (gameObject, "AppStart", true);
		}

		void LoadSplashes ()
		{
				StartCoroutine (LoadSplashesCoroutine ());
		}

		IEnumerator LoadSplashesCoroutine ()
		{
				DirectoryInfo dirInfo = new DirectoryInfo (Application.dataPath + "/" + directory);
				FileInfo[] files = dirInfo.GetFiles ();

				// Stays false while files load one at a time and becomes true when the loop ends.
				displayer.AllSplashesLoaded = false;
				
				foreach (FileInfo fileInfo in files) {
						if (IsAcceptableImageFile (fileInfo)) {
								string filePath = "file://" + fileInfo.FullName;
					
								WWW www = new WWW (filePath);

								yield return www;
					
								displayer.AddSplash (www.texture);

								// firstSplash is a field, so a repeated load adds textures without
								// restarting the display.
								if (firstSplash) {
										firstSplash = false;
										displayer.StartDisplayingSplashes ();
								}
						}
				}

				displayer.AllSplashesLoaded = true;
		}

		bool IsAcceptableImageFile (FileInfo fileInfo)
		{
				// ".PNG" lowers to ".png" and passes, while ".jpeg" fails.
				return fileInfo.Extension.ToLower ().Equals (".jpg") ||
						fileInfo.Extension.ToLower ().Equals (".png");
		}
}

/*
 * Additively loads a level scene, named manually or by LevelLoadingInfo, and posts throttled
 * LoadingProgressChanged notifications while it loads. When loading ends it marks ContentLoaded,
 * waits a frame, posts ContentLoaded and then runs the actions queued through
 * CallAfterContentLoaded. In manual mode it also posts PlayTapped 0.2 seconds later. The first
 * loader to wake is kept as the static instance.
 */
using System.Collections;
using BrivaVia;
using UnityEngine;

public class ContentLoader : MonoBehaviour {
	public bool manualLoad = false;
	public string manualLvlName = "lvl1";
	public float contentLoadingPerc = 1;
	public float updateInterval = 0.5f;
	
	private static ContentLoader instance;
	private CallAfterHelper callAfterHelper = new CallAfterHelper();
	
    private bool contentLoaded;
	private string lvlName;
	
	private AsyncOperation op;
	
	public static ContentLoader Instance { get { return instance; } }
	
	#region private methods
	
	void Awake() {
		// A second loader only logs a warning; it is not destroyed and still loads its level in
		// Start.
		if(instance == null) {
			instance = this;
		}else {
			Debug.LogWarning("Only one instance of ContentLoader is acceptable!");
		}
	}
	
	void OnDestroy() {
		instance = null;
	}
	
	#endregion
	
	#region public properties
	
	public bool ContentLoaded { get { return contentLoaded; } private set { contentLoaded = value; } }
	
	#endregion
	
	#region interface methods
	
	void Start() {
		lvlName = manualLoad ? manualLvlName : LevelLoadingInfo.Instance.GetActualLevelLoadingConfig().lvlName;
		StartCoroutine(LoadContent());
	}
	
	IEnumerator LoadContent() {
		callAfterHelper.Done = false;
		ContentLoaded = false;
		
		float lastInterval = 0;
		float timeNow = 0;
		
		op = Application.LoadLevelAdditiveAsync(lvlName);
		
		while(!op.isDone) {
			timeNow = Time.realtimeSinceStartup;
			// Progress is posted at most once per updateInterval of real time.
			if (timeNow > (lastInterval + updateInterval)) {
				lastInterval = timeNow;
				// Progress is scaled by contentLoadingPerc, so a raw progress of 0.5 with a factor
				// of 0.8 is reported as 0.4.
				NotificationCenter.DefaultCenter.PostNotification(gameObject, "LoadingProgressChanged", LoadingProgressBean.FromProgress(op.progress * contentLoadingPerc));
			}
			yield return 0;
		}
		
		ContentLoaded = true;
		// Done is set before the one-frame wait, so actions added during that frame run at once,
		// before the ContentLoaded notification and before the queued ones.
		callAfterHelper.Done = true;
		
		yield return 0;
		
		NotificationCenter.DefaultCenter.PostNotification(gameObject, "ContentLoaded");
		
		callAfterHelper.AfterCall();
		
		if (manualLoad) {
			yield return new WaitForSeconds(0.2f);
			NotificationCenter.DefaultCenter.PostNotification(gameObject, "PlayTapped");
		}
	}
	
	public void CallAfterContentLoaded(System.Action action) {
		callAfterHelper.CallAfter(action);
	}
	
	#endregion
}

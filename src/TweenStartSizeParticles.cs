/*
 * Shrinks the start size of every child particle system after each pool spawn. On spawn it records
 * the original sizes and waits delay seconds. Update then lerps each size toward its original
 * times endStartSizeMult, and on despawn the originals are put back.
 */
using UnityEngine;
using System.Collections;

public class TweenStartSizeParticles : MonoBehaviour {
	public float delay = 1.0f;
	public float speed = 1.0f;
	public float endStartSizeMult = 0.5f;
	
	private ParticleSystem[] pSystems;
	private float[] origStartSizes;
	
	private float t = 0.0f;
	
	void OnSpawned() {
		Reset();
		StartCoroutine(DelayStart());
	}
	
	void OnDespawned() {
		for(int i = 0; i < pSystems.Length; i++) {
			pSystems[i].startSize = origStartSizes[i];
		}
	}
	
	private IEnumerator DelayStart() {
		yield return new WaitForSeconds(delay);
		enabled = true;
	}
	
	private void Reset() {
		pSystems = transform.GetComponentsInChildren<ParticleSystem>();
		
		origStartSizes = new float[pSystems.Length];
		for(int i = 0; i < pSystems.Length; i++) {
			origStartSizes[i] = pSystems[i].startSize;
		}
		
		t = 0;
		enabled = false;
	}
	
	void Update() {
		// t reaches 1 after 1/speed seconds: speed 2 takes 0.5 s, and size 1 with multiplier 0.5
		// ends at 0.5, where Update disables itself.
		t += Time.deltaTime * speed;
		for(int i = 0; i < pSystems.Length; i++) {
			pSystems[i].startSize = Mathf.Lerp(origStartSizes[i], origStartSizes[i] * endStartSizeMult, t);
		}
		
		if(t >= 1) {
			enabled = false;
		}
	}
}

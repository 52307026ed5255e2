/*
 * Shows a frames-per-second figure in a GUIText, averaged over half-second windows, and keeps only
 * one copy alive across scene loads.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(GUIText))]
public class FPSReadOut : MonoBehaviour {
	GUIText text;
	private float updateInterval = 0.5f;
	
	private float timeleft;
	private float accum = 0;
	private int frames = 0;

	void Start() {
		DontDestroyOnLoad(gameObject);
		text = GetComponent<GUIText>();
		timeleft = updateInterval;
		destroyIfExists();
	}

	private void destroyIfExists(){
		FPSReadOut[] readOuts = (FPSReadOut[])FindObjectsOfType(typeof(FPSReadOut));
		// A copy carried over by DontDestroyOnLoad already exists, so this newer one removes
		// itself.
		if (readOuts.Length > 1){
			Destroy(gameObject);
		}
	}
	
	void Update() {
		timeleft -= Time.deltaTime;
		// Sums the per-frame rates, scaled by timeScale; for example, 30 frames of 0.02 s at
		// timeScale 1 sum to 1500, and 1500/30 shows "50.00".
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		if( timeleft <= 0.0f )
		{
			text.text = "" +  (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}

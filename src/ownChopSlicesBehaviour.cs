/*
 * Lays out slice sprites as children in a row. Each new slice sits one scaled step from the
 * previous one along the cut axis, with random jitter across it. Its scale grows with each slice,
 * or shrinks once setGoBack(true) has been called.
 */
using UnityEngine;

public class ownChopSlicesBehaviour : MonoBehaviour {
	public GameObject slicePrefab;
	public float sliceOffset = 0.8f;
	private float positionNoise = 0.35f;
	public float baseScaleMultipier = 0.05f;
	public float minScaleMultipier = 0.35f;
	private float maxScaleMultiplier = 1.0f;
	private GameObject lastSlice;
	private int slicesGrowthNumber;
	private bool verticalCut;
	private bool goBack;
	// Use this for initialization
	
	void Start () {
		SpriteCutter cutter = transform.parent.GetComponent<SpriteCutter>();
		verticalCut = cutter.doVerticalCut;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setGoBack(bool goBack) {
		this.goBack = goBack; 
	}
	
	public void addSlice() {
		// The counter changes before the slice is sized, so the first slice already uses a count
		// of 1, or -1 when going back.
		if (!goBack) {
			slicesGrowthNumber++;
		} else {
			slicesGrowthNumber--;
		}
		GameObject slice = Instantiate(slicePrefab) as GameObject;
		slice.transform.parent = transform;
		slice.transform.localPosition = getSlicePosition() + getPositionNoiseVector();
		slice.transform.localScale *= getSliceScaleMultiplier();
		lastSlice = slice;
	}
	
	private Vector3 getSlicePosition() {
		// After the negation below, a horizontal cut steps toward negative x and a vertical cut
		// toward positive y. For example, scale 0.4 and offset 0.8 give a step of 0.352.
		Vector3 slicePosition = new Vector3(1.1f * sliceOffset * getSliceScaleMultiplier(), 0.0f, 0.0f);

		if (verticalCut) {
			slicePosition = new Vector3(0.0f, -1.1f * sliceOffset * getSliceScaleMultiplier(), 0.0f);
		}  

		Vector3 addVector = -slicePosition;

		if (lastSlice != null) {
			addVector = addVector + lastSlice.transform.localPosition;
		}
		
		return addVector;
	}

	private Vector3 getPositionNoiseVector() {
		float axisPositionNoise = Random.Range(-positionNoise, positionNoise);
		Vector3 noiseVector = new Vector3(0.0f, axisPositionNoise, 0.0f);

		if (verticalCut) {
			noiseVector = new Vector3(axisPositionNoise, 0.0f, 0.0f);
		}

		return noiseVector;
	}

	private float getSliceScaleMultiplier() {
		// Only the upper bound is clamped. With the defaults, 0.35 + n × 0.05 reaches 1.0 at n =
		// 13, while a negative count gives less than 0.35.
		float scaleMultiplier = minScaleMultipier + slicesGrowthNumber * baseScaleMultipier;
		if (scaleMultiplier > maxScaleMultiplier) {
			scaleMultiplier = maxScaleMultiplier;
		}
		return scaleMultiplier;
	}
}

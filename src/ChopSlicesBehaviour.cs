/*
 * Builds a row of slices as a food is chopped: each addSlice spawns a slice under this object,
 * places it one step beyond the previous slice and scales it by a count that grows, or shrinks
 * when goBack is set. The cut direction comes from the parent's SpriteCutter.
 */
using UnityEngine;

public class ChopSlicesBehaviour : MonoBehaviour {
    
	public GameObject slicePrefab;
	public float sliceOffset = 0.8f;
	public float baseScaleMultipier = 0.05f;
	public float minScaleMultipier = 0.35f;
	private float positionNoise = 0.35f;
	private float maxScaleMultiplier = 1f;
	private bool verticalCut;
	private int slicesGrowthNumber;
	private GameObject lastSlice;
    private bool goBack;
	// Use this for initialization
	void Start () {
		SpriteCutter spriteCutter = transform.parent.GetComponent<SpriteCutter>();		
		verticalCut = spriteCutter.doVerticalCut;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    public void setGoBack(bool goBack) {
    	this.goBack = goBack;
    }

	public void addSlice() {
        if (!goBack) {
		    slicesGrowthNumber++;
        } else {
            slicesGrowthNumber--;
        }
		GameObject slice = (GameObject) Instantiate(slicePrefab);
		slice.transform.parent = transform;
		//Set size and position
		
		slice.transform.localPosition = getSlicePosition() + getPositionNoiseVector();
		slice.transform.localScale *= getSliceScaleMultiplier();
		lastSlice = slice;
	}
	
	private Vector3 getSlicePosition(){
		// The step is 1.1 × sliceOffset × scale, leftward for horizontal cuts and upward for
		// vertical ones, 0.44 at scale 0.5; it is added to the previous slice's position, noise
		// included.
		Vector3 initialPosition = new Vector3(1.1f * sliceOffset * getSliceScaleMultiplier(), 0, 0);
		//Vertical
		if (verticalCut) {
			initialPosition = new Vector3(0, -1.1f*sliceOffset * getSliceScaleMultiplier() , 0);
		}

		Vector3 position = -1 * initialPosition;
        if (lastSlice != null) {
        	position += lastSlice.transform.localPosition;	
        }
		return position;
	}
	
	private Vector3 getPositionNoiseVector() {
    	float noise = UnityEngine.Random.Range(-1 * positionNoise, positionNoise);
    	Vector3 noiseVector = new Vector3(0, noise, 0);
    	//Vertical direction
    	if (verticalCut) {
    		noiseVector = new Vector3(noise, 0, 0);
    	}
    	return noiseVector;
	}
	
	private float getSliceScaleMultiplier() {
		// 0.35 plus 0.05 per count, capped only above at 1: a count of 3 gives 0.5, 13 or more
		// gives 1, and -1 gives 0.30.
		float multiplier = minScaleMultipier + slicesGrowthNumber*baseScaleMultipier;
		if (multiplier > maxScaleMultiplier) {
			multiplier = maxScaleMultiplier;
		}
		return multiplier;
	}
}

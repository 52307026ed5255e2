/*
 * Spawns fruit splats while enabled. LateUpdate checks the flag set by setSplatsEnabled and spawns
 * at most one splat every 0.35 seconds from the prefab for the current fruit type. Each splat
 * appears at a random spawn point jittered sideways, is parented to this object and is told to
 * fall.
 */
using UnityEngine;

public class MixerSplatsBehaviour : MonoBehaviour {

    // Splats attributes
    public GameObject splatBlueberryPrefab;
    public GameObject splatKiwiPrefab;
    public GameObject apltStrawberryPrefab;
    public GameObject[] splatPointArray;
    private YogurtFruitBehaviour.YogurtFruitType fruitType;
    private bool splatsEnabled;
    private float lastSplatTime;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    // Runs at the end of every Update() and executed in order
    void LateUpdate()
    {
        if(splatsEnabled)
            produceSplats();
    }

    public void setSplatsEnabled(bool splatsEnabled, YogurtFruitBehaviour.YogurtFruitType fruitType)
    {
        this.splatsEnabled = splatsEnabled;
        this.fruitType = fruitType;
    }

    private void produceSplats()
    {
        float delta = Time.time - this.lastSplatTime;
        // lastSplatTime starts at 0, so the first enabled frame spawns at once if more than 0.35 s
        // of game time has passed; e.g. Time.time 10.2 with the last splat at 9.8 gives a delta of
        // 0.4, which spawns.
        if(delta > 0.35f)
        {
            lastSplatTime = Time.time;
            makeSplat();
        }
    }

    private void makeSplat()
    {
        Vector3 globalPosition = getRandomSplatPosition();

        GameObject splat = getSplatPrefab(fruitType);
        GameObject splatInstance = (GameObject)Instantiate(splat);
        splatInstance.transform.position = globalPosition;
        // Parenting to this object makes splats follow any later movement of the mixer's transform
        // while they fall.
        splatInstance.transform.parent = this.transform;
        splatInstance.GetComponent<SplatBehaviour>().moveSplat();
    }

    private GameObject getSplatPrefab(YogurtFruitBehaviour.YogurtFruitType fruitType)
    {
        // A fruit type outside the three listed cases returns null.
        GameObject splatPrefab = null;
        if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Blueberry)
        {
            splatPrefab = this.splatBlueberryPrefab;
        }
        else if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Kiwi)
        {
            splatPrefab = this.splatKiwiPrefab;
        }
        else if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Strawberry)
        {
            splatPrefab = this.apltStrawberryPrefab;
        }
        return splatPrefab;
    }

    private Vector3 getRandomSplatPosition()
    {
        // Random.Range with int arguments excludes the upper bound, so the index stays inside a
        // non-empty array.
        int randomPoint = Random.Range(0, splatPointArray.Length);
        // Only x is displaced, by up to 0.25 units either way; y and z come from the chosen point
        // unchanged.
        float randomHorizontalDisplacement = Random.Range(-0.25f, 0.25f);
        GameObject point = this.splatPointArray[randomPoint];
        Vector3 globalPosition = new Vector3(point.transform.position.x + randomHorizontalDisplacement,
            point.transform.position.y, point.transform.position.z);
        return globalPosition;
    }
}

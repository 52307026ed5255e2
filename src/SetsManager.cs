/*
 * Holds the shadow slots where cutlery can be placed and shows them once the table is ready, using
 * the Chinese variants on floor 2. A slot matches a drop when its name is "Shadow" plus the
 * cutlery name and it is not used yet. The drop point must also lie within its renderer bounds
 * widened by 0.5 on each side. Asking for a slot's position marks that slot as used.
 */
using UnityEngine;

public class SetsManager : MonoBehaviour {
	ShadowCutleryBehaviour [] items;
	bool usingChineseCutlery = false;


	void Start () {
		items = GetComponentsInChildren<ShadowCutleryBehaviour>();

		if(DataPersistence.getInstance().getLastFloorIndex() == 2) {
			usingChineseCutlery = true;
		}
	}
	
	void Update () {
	}

	public void DisplaySet()
	{
		for(int i = 0; i < items.Length; i++)
		{
			if(usingChineseCutlery)
			{
				items[i].DisplayChineseCutleryShadows();
			}
			else {
				items[i].DisplayCutleryShadow();
			}
		}
	}

	public Vector3 GetSelectedShadowCutleryPosition(int index)
	{
		items[index].SetIsUsed();
		return items[index].gameObject.transform.position;
	}

	public int CheckCutleryAgainstShadow(string cutleryName, Vector3 cutleryPosition)
	{
		int indexOfCheck = -1;
		for(int i = 0; i < items.Length; i++)
		{
			// The first free match wins, so two shadows with the same name are filled in the order
			// GetComponentsInChildren returned them.
			if(items[i].name == "Shadow"+cutleryName && CheckIfEmptyAndCorrect(i, cutleryPosition))
			{
				indexOfCheck = i;
				break;
			}
		}

		return indexOfCheck;
	}

	private bool CheckIfEmptyAndCorrect(int index, Vector3 position)
	{
		bool isEmptyAndCorrect = false;
		if(!items[index].GetIsUsed())
		{
			if(position.x > items[index].renderer.bounds.min.x-0.5f && position.x < items[index].renderer.bounds.max.x +0.5f &&
			   position.y > items[index].renderer.bounds.min.y-0.5f && position.y < items[index].renderer.bounds.max.y +0.5f)
			{
				isEmptyAndCorrect = true;
			}
		}
		return isEmptyAndCorrect;
	}
}

/*
 * Runs the plate-washing step. A panda hand carries the plate toward the basin, shakes near the
 * foam and lets go once the plate dips into it. The player then rubs bubbles onto the plate until
 * more than 20 exist, and rinses them off by holding the plate under the bubble stream. The clean
 * plate can then be dragged again. Its own code moves the state from Holding through InBasin,
 * AddingBubbles and WashingBubbles to GiveToPanda, and SetToInPandaHand sets the last state.
 */
using UnityEngine;
using System.Collections.Generic;

public class WashingPlateBehaviour : MonoBehaviour {
	
	private SoundBehavior soundBehavior;
	public GameObject bubblesPrefab;
	public bool isDragged;
	public bool InBasin { get; private set; }
	public bool IsClean { get; private set; }
	public bool IsUnderTap { get; private set; }
	private bool isDetached;
	private bool pandaPlacing;
	
	private GameObject foam;
	private GameObject bubbleStream;
	/// <summary>
	/// Bubbles in the order they were created; RemoveBubbles clears them in that same order using
	/// bubbleIndex.
	/// </summary>
	List<GameObject> bubbles = new List<GameObject>();
	/// <summary>
	/// Vector3.zero stands for not yet set; addBubbles fills it in with the plate's position on
	/// first use.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero;
	
	private WashingPlateState state;
	
	private int bubbleIndex;
	private int underFaucetCounter;
	
	// Use this for initialization
	void Start () {
		InBasin = false;
		IsClean = false;
		IsUnderTap = false;
		foam = GameObject.Find("Foam");
		bubbleStream = GameObject.Find("BubbleStream");
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
	}
		

	private enum WashingPlateState {
		Holding,
		InBasin,
		AddingBubbles,
		WashingBubbles,
		GiveToPanda,
		InPandaHand
	}
	// Update is called once per frame
	void Update () {
		
		// Handling depends on state. InBasin becomes AddingBubbles on the first dragged frame,
		// AddingBubbles rubs instead of moving, and only WashingBubbles and GiveToPanda let the
		// plate follow the pointer.
		if(isDragged)
		{
			switch(state)
			{
			case WashingPlateState.Holding:
				break;
			case WashingPlateState.InBasin:
				state = WashingPlateState.AddingBubbles;
				break;
			case WashingPlateState.AddingBubbles:
				addBubbles();
				if(Input.GetMouseButtonUp(0))
				{
					isDragged = false;
				}
				break;
			case WashingPlateState.WashingBubbles:
				if(Input.GetMouseButton(0))
				{
					doMove ();
				}
				else if(Input.GetMouseButtonUp(0))
				{
					isDragged = false;
				}
				break;
			case WashingPlateState.GiveToPanda:
				if(Input.GetMouseButton(0))
				{
					doMove ();
				}
				else if(Input.GetMouseButtonUp(0))
				{
					isDragged = false;
				}
				break;
			case WashingPlateState.InPandaHand:
				break;
			}				
		}
		
		
		// Runs whether or not the plate is being dragged, so rinsing goes on while the plate rests
		// under the stream.
		if(state == WashingPlateState.WashingBubbles)
		{
			RemoveBubbles();
		}
		else if(state == WashingPlateState.Holding)
		{
			CheckIfPandaHasDroppedOffPlate();
		}
	}
	
	void OnTouch( UnityInputDetectorTouch t ){
		isDragged = true;
	}
	
	
	void CheckIfPandaHasDroppedOffPlate()
	{
		// Plays the shake once, when the hand's x falls below the foam's right edge plus 0.85;
		// pandaPlacing stops it from replaying.
		if(transform.parent.transform.position.x < foam.renderer.bounds.max.x + 0.85f && !pandaPlacing)
		{
			transform.parent.GetComponent<Animation>().Play("PandaHandShakes");
			pandaPlacing = true;
		}
		
		// Releases the plate once its bottom edge drops below the top of the foam collider.
		if(gameObject.renderer.bounds.min.y < foam.collider.bounds.max.y && !InBasin)
		{
			detachFromPandaHand();
			InBasin = true;
			state = WashingPlateState.InBasin;
		}
	}
	
	void detachFromPandaHand()
	{
		if(!isDetached)
		{
			PandaHandBehaviour[] pandaHandList = (PandaHandBehaviour[])UnityEngine.Object.FindObjectsOfType(typeof(PandaHandBehaviour));
			
			foreach(PandaHandBehaviour pandaHand in pandaHandList){
				if(transform.parent == pandaHand.transform)
				{
					isDetached = true;
					transform.parent = pandaHand.transform.parent;
					pandaHand.hideHand(); 
					break;
				}
			}
		}	
	}
	
	void doMove()
	{
		Vector3 mousePoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// The plate may move up or down only while PlateTop, shifted by the same vertical step,
		// stays below the stream. With the stream at y 5, PlateTop at 3, the plate at 2 and the
		// pointer at 5, PlateTop would reach 6, so only x moves.
		if(bubbleStream.transform.position.y > transform.FindChild("PlateTop").transform.position.y + (mousePoint.y - transform.position.y))
		{
			transform.position = new Vector3(mousePoint.x, mousePoint.y, transform.position.z);
		}
		else{
			transform.position = new Vector3(mousePoint.x, transform.position.y, transform.position.z);
		}
	
		
		
		// Also marks the plate as in the basin when its pivot is inside the foam's x range and no
		// more than 0.5 above its top.
		if (!InBasin)
		{
			if(transform.position.x > foam.collider.bounds.min.x)
			{
				if(transform.position.x < foam.collider.bounds.max.x)
				{
					if(transform.position.y < foam.collider.bounds.max.y + 0.5f)
					{
						InBasin = true;
						state = WashingPlateState.InBasin;
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Requires the plate's parent to have a PandaHandBehaviour, which it enables and shows.
	/// </summary>
	public void AnimatePandaHand()
	{
		transform.parent.gameObject.GetComponent<PandaHandBehaviour>().enabled = true;
		transform.parent.gameObject.GetComponent<PandaHandBehaviour>().showHand();
	}
	
	
	public void SetToInPandaHand()
	{
		state = WashingPlateState.InPandaHand;
	}
	
	
	public bool assertPlateCovered()
	{
		bool plateIsCovered = false;
		
		// More than 20 means at least 21 bubbles.
		if(bubbles.Count > 20)
		{
			plateIsCovered = true;
		}
		
		return plateIsCovered;
	}
	
	
	private void addBubbles()
	{
		if(lastPosition == Vector3.zero)
		{
			lastPosition = transform.position;
		}
			
		Vector3 mousePoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// A bubble is tried only after the pointer has moved more than 0.1 units from the last
		// sample. lastPosition updates even when the spot is then rejected.
		if(Vector3.Distance(lastPosition, mousePoint) > 0.1f)
		{
			lastPosition = mousePoint;
			
			// z comes from the prefab, so bubbles are drawn at the prefab's depth.
			Vector3 position = new Vector3(mousePoint.x, mousePoint.y, bubblesPrefab.transform.position.z);
			
			if(isPositionValid(position))
			{
				if(!soundBehavior.isAudioPlaying())
				{
					soundBehavior.playClipByType(SoundBehavior.SoundEnum.S029RUBPLATE);
				}
				GameObject bubbleObject = (GameObject)Instantiate(bubblesPrefab, position,bubblesPrefab.transform.rotation);
				// As children of the plate, the bubbles move with it during rinsing.
				bubbleObject.transform.parent = transform;
				
				bubbles.Add(bubbleObject);	
			}		
		}

		// Checked on every rubbing frame. Switching to WashingBubbles also plays the plate's
		// animation 0.
		if(assertPlateCovered())
		{
			GetComponent<PackedSprite>().PlayAnim(0);
			state = WashingPlateState.WashingBubbles;
		}

	
	}
	


	private void RemoveBubbles()
	{
		// Rinsing counts only while PlateTop is within 4 units of the stream's x on either side;
		// IsUnderTap reports this.
		if(bubbleStream.transform.position.x - 4f < transform.FindChild("PlateTop").transform.position.x)
		{
			if (bubbleStream.transform.position.x + 4f > transform.FindChild("PlateTop").transform.position.x)
			{
				if(bubbleIndex < bubbles.Count)
				{
					// Removes one bubble every fifth frame. underFaucetCounter counts every frame
					// in this state, including frames away from the tap, so the gap after
					// returning may be shorter. Twenty-one bubbles take roughly 105 frames under
					// the tap.
					if(underFaucetCounter % 5 == 0)
					{
						bubbles[bubbleIndex].GetComponent<PlateBubbleBehaviour>().PlayBubblesDisappear();
						bubbleIndex++;
					}
				}
				else
				{
					// Reached only after every bubble has been removed; the plate can then be
					// dragged on.
					IsClean = true;
					state = WashingPlateState.GiveToPanda;
				}
				
				IsUnderTap = true;
			}
			else
			{
				IsUnderTap = false;
			}
		}
		else
		{
			IsUnderTap = false;
		}
		
		underFaucetCounter++;
	}
	
	bool isPositionValid(Vector3 position)
	{
		bool isValid = false;
		
		// A spot is valid if it lies inside the plate's SphereCollider bounds and is at least 0.9
		// from every existing bubble.
		if(GetComponent<SphereCollider>().bounds.Contains(position) && !isOverlapping(position)){
			isValid = true;
		}		
		
		return isValid;
	}
	
	bool isOverlapping(Vector3 position)
	{
		bool overlapping = false;
		
		foreach(GameObject bubble in bubbles)
		{
			if(Vector3.Distance(bubble.transform.position, position) < 0.9f)
			{
				overlapping = true;
				break;
			}
		}
		
		return overlapping;
	}
}

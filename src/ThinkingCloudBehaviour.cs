/*
 * Drives a guest's thinking cloud, a child object created by the client. On Start it reads the
 * parent client, plays the icon animation named after the client's game type, and moves to the
 * parent's cloudMarker. It also copies the client's touch listeners, so a tap on the cloud reaches
 * the same handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThinkingCloudBehaviour : MonoBehaviour {

	private RestaurantClientBehaviour restaurantClient;
	private PackedSprite iconSprite;
	
	void Start () {
		restaurantClient = transform.parent.GetComponent<RestaurantClientBehaviour>();
		iconSprite = transform.FindChild("ThinkingCloudIcon").GetComponent<PackedSprite>();
		
		setProperIcon();
		selfPosition();
		addListeners();
	}
	
	void Update () {
	}

	public void showCloud()
	{
		setVisible(true);
	}

	public void hideCloud()
	{
		setVisible(false);
	}

	/// <summary>
	/// Toggles every renderer under the cloud, the icon included.
	/// </summary>
	private void setVisible(bool isVisible)
	{
		Renderer[] allRenderers = GetComponentsInChildren<Renderer>();
		
		foreach (Renderer renderer in allRenderers)
		{
			renderer.enabled = isVisible;
		}
	}

	private void setProperIcon()
	{
		string animName = restaurantClient.gameType.ToString();
		iconSprite.PlayAnim(animName);
	}

	private void selfPosition()
	{
		Transform anchor = transform.parent.FindChild("cloudMarker");
		transform.localPosition = anchor.localPosition;
	}
	
	private void addListeners()
	{
		List<GameObject> listeners = restaurantClient.GetComponent<UnityInputDetectorBehaviour>().getExternalListeners();
		
		foreach (GameObject listenerGO in listeners)
		{
			GetComponent<UnityInputDetectorBehaviour>().addExternalListener(listenerGO);
		}
	}
}

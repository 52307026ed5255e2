/*
 * Holds a box of cookie children and reveals them by id, spawning a spark effect at each one it
 * reveals. It also reports which cookies are currently shown. The cookies are collected once in
 * Start, so lookups only see children that existed then.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxBehaviour : MonoBehaviour {

	public GameObject cookieSparks;
	private BoxCookieBehaviour[] boxCookies;

	void Start () {
		boxCookies = GetComponentsInChildren<BoxCookieBehaviour>();
	}
	
	void Update () {
	}

	/// <summary>
	/// Scans the children in order and returns the first one whose id matches, or null when none
	/// does, so callers must pass an id that a child cookie carries.
	/// </summary>
	private BoxCookieBehaviour getBoxCookieById(int cookieId) {
		BoxCookieBehaviour boxCookie = null;
		foreach(BoxCookieBehaviour cookie in boxCookies) {
			if(cookie.id == cookieId) {
				boxCookie = cookie;
				break;
			}
		}

		return boxCookie;
	}

	private void showCookie(int cookieId) {
		BoxCookieBehaviour boxCookie = getBoxCookieById(cookieId);

		boxCookie.setVisibility(true);
	}

	private void showCookieSparks(int cookieId) {
		Vector3 cookiePosition = getCookiePosition(cookieId);
		Instantiate(cookieSparks, cookiePosition, cookieSparks.transform.rotation);
	}

	private Vector3 getCookiePosition(int cookieId) {
		BoxCookieBehaviour boxCookie = getBoxCookieById(cookieId);

		// The point sits 2 units along negative z from the cookie; both the sparks and callers of
		// getCookiePositionById use it.
		Vector3 boxCookiePosition = boxCookie.transform.position + new Vector3(0, 0, -2f);
		return boxCookiePosition;
	}

	public Vector3 getCookiePositionById(int cookieId) {
		return getCookiePosition(cookieId);
	}

	public void showCookieById(int cookieId) {
		showCookie(cookieId);
		showCookieSparks(cookieId);
	}

	public List<BoxCookieBehaviour> getVisibleCookies() {
		List<BoxCookieBehaviour> cookieList = new List<BoxCookieBehaviour>(boxCookies);
		List<BoxCookieBehaviour> visibleCookies = cookieList.FindAll(cookie => cookie.isVisible());
		return visibleCookies;
	}
}

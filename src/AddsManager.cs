/*
 * Decides whether an ad is due. It answers true only when EatingManager reports exactly three
 * completed minigames and PlayerPrefs holds no record of an earlier ad. Answering true also stores
 * that record.
 */
using UnityEngine;

public class AddsManager  {

	private const string _wasAddShown = "wasAddShown";

	private AddsManager(){}
	
	private static AddsManager addsManager = null;
	public static AddsManager getInstance()
	{
		if (addsManager == null) {
			addsManager = new AddsManager();
		}

		return addsManager;
	}

	public bool assertTimeForAdd()
	{
		bool timeForAdd = false;

		int minigamesThisSession = EatingManager.minigamesCompleted;

		if (minigamesThisSession == 3 && !wasAddShown()) {
			timeForAdd = true;
			setAddShown (true);
		}

		return timeForAdd;
	}

	private void setAddShown(bool addShown)
	{
		PlayerPrefs.SetString (_wasAddShown, addShown.ToString ());
	}

	private bool wasAddShown()
	{
		// The flag is stored as bool.ToString text. A missing key defaults to bool.FalseString, so
		// bool.Parse always gets valid input.
		string wasAddShown = PlayerPrefs.GetString (_wasAddShown, bool.FalseString);

		bool parsedAddShown = bool.Parse (wasAddShown);

		return parsedAddShown;
	}
}

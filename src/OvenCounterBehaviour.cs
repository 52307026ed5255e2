/*
 * Counts the oven timer down from 6 seconds, once per second, and shows it as mm:ss in a child
 * TextMesh. OvenBehaviour polls getCounterState to advance its cooking states.
 */
using UnityEngine;

public class OvenCounterBehaviour : MonoBehaviour {
	
	private TextMesh textMesh;
	private int seconds = 6;
	
	// Use this for initialization
	void Start () {
		textMesh = GetComponentInChildren<TextMesh>();
		displayTime(seconds);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void startCounter(){
		// The first tick comes after 1 s, then one every second.
		InvokeRepeating("countDown", 1f, 1f);
	}
	
	public int getCounterState(){
		return seconds;
	}
	
	private void countDown(){
		// Decrements before comparing and cancels at 0, so the value never goes below 0.
		if (--seconds == 0){
			CancelInvoke("countDown");
		}
		displayTime(seconds);
	}
	
	private void displayTime(int timeInSeconds){
		string timeText = parseTimeToString(timeInSeconds);
		setCounterText(timeText);	
	}
	
	private string parseTimeToString(int timeInSeconds){
		// For example, 75 gives 1 and 15, shown as "01:15", and 6 shows as "00:06".
		int mins = timeInSeconds / 60;
		int secs = timeInSeconds % 60;
		
		string minsText = formatNumber(mins);
		string secsText = formatNumber(secs);
		
		string ovenTime = minsText + ":" + secsText;
		return ovenTime;
	}
	
	private string formatNumber(int number){
		string tensString = number.ToString();
		// Pads single digits to two characters.
		if (tensString.Length < 2){
			tensString = "0" + tensString;
		}
		return tensString;
	}
	
	private void setCounterText(string text){
		textMesh.text = text;
	}
}

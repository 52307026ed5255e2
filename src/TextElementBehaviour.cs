/*
 * On Start, clears the text of every TextMesh on this object and its children. Then, if a
 * SimpleFormatterUtil is on the same object, it has that component re-wrap the now empty text.
 */
using UnityEngine;

public class TextElementBehaviour : MonoBehaviour {
	
	public string textElementId;

	private SimpleFormatterUtil simpleFormatter;

	// Use this for initialization
	void Start () {
		simpleFormatter = this.GetComponent<SimpleFormatterUtil>();
		setText(string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void setText(string textToSet)
	{
		TextMesh[] texts = this.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh text in texts)
		{	
			text.text = textToSet;
		}
		tryToFormatText();
	}
	
	private void tryToFormatText()
	{
		if(simpleFormatter != null)
		{
			simpleFormatter.formatText();
		}
	}
}

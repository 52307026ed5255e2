/*
 * Word-wraps the text of every TextMesh on this object and its children, found in Awake, by
 * putting line breaks between space-separated words. formatText can be called again after the text
 * changes.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class SimpleFormatterUtil : MonoBehaviour {
	
	public int maxLineChars = 10;
	private TextMesh[] textObjects;
	private string[] words;
	private string result = string.Empty;
	private int charCount;
	
	// Use this for initialization
	void Awake () {
		textObjects = this.gameObject.GetComponentsInChildren<TextMesh>();
	}
	
	// Use this for initialization
	void Start () {
		formatText();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void formatText()
	{
		foreach(TextMesh text in textObjects)
		{
			formatSingleText(text);
		}
	}
	
	void formatSingleText (TextMesh textObject)
	{
		result = string.Empty;
		charCount = 0;
		words = textObject.text.Split(" "[0]);
		for (int i = 0; i < words.Length; i++) {
			string word = words[i].Trim();
			// Each word counts its length plus one for the space, and a word that pushes the count
			// past maxLineChars starts a new line. Example with 10: for "one two three" the count
			// goes 4, 8, 14, so "three" wraps.
			charCount += word.Length+1;
			if (i == 0) {
				result = words[0];
				textObject.text = result;
			} else if (i > 0) {
				if (charCount <= maxLineChars) {
					result = result + " " + word;
				} else {
					charCount = 0;
					result = result + "\n" + word;
				}
			}
		}
		textObject.text = result;
	}
}

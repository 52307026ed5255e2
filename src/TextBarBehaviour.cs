/*
 * A text field. A touch opens an email-style on-screen keyboard filled with the last saved text.
 * While the keyboard is visible, Update copies its text into the TextMesh and savedText. Once the
 * keyboard closes, polling stops and the last copied text stays.
 */
using UnityEngine;

public class TextBarBehaviour : MonoBehaviour {
	
	private TextMesh inputText;
	
	private TouchScreenKeyboard keyboard;

	private bool isKeyboardOpen;

	private string savedText;
	
	// Use this for initialization
	void Start () {
		this.inputText = GetComponentInChildren<TextMesh>();
		// Sets the color on the font's material, so other text that uses this font turns black
		// too.
		this.inputText.font.material.color = Color.black;
		this.savedText = string.Empty;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(this.isKeyboardOpen)
			this.UpdateTextBox();
	}

 	private void OnTouch(UnityInputDetectorTouch t)
	{
		this.TurnOnKeypad();
	}
	
	private void TurnOnKeypad()
	{
		// A keyboard that is already visible is not opened again.
		if(!TouchScreenKeyboard.visible)
		{
			this.keyboard = TouchScreenKeyboard.Open(this.savedText,TouchScreenKeyboardType.EmailAddress);
			this.isKeyboardOpen = true;
		}
	}
	
	private void UpdateTextBox()
	{
		if(TouchScreenKeyboard.visible)
		{
			this.inputText.text = this.keyboard.text;
			this.savedText = this.inputText.text;
		}
		else
		{
			this.isKeyboardOpen = false;
		}
	}
	
	public void GetText()
	{
		this.savedText = this.inputText.text;
	}
}

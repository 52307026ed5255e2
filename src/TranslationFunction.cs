/// <summary>
/// Turns a text id into the text to show.
/// </summary>
public delegate string TranslationFunction(string id);

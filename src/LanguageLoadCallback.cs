/// <summary>
/// Called by LanguageManager after a language has been loaded.
/// </summary>
public delegate void LanguageLoadCallback();

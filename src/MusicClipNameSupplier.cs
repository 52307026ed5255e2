/// <summary>
/// Gives the name of the music clip to play in a scene.
/// </summary>
public delegate string MusicClipNameSupplier(string sceneName);

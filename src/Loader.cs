using UnityEngine;

/// <summary>
/// Present in a scene while its loading is under way; the parents page counts loading as finished
/// once there is none.
/// </summary>
public class Loader : MonoBehaviour {
}

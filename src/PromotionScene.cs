using UnityEngine;

/// <summary>
/// Marks the cross-promotion scene ("Crosspromotion").
/// </summary>
public class PromotionScene : MonoBehaviour {
}

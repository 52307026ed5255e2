/*
 * Holds a seat id and a public flag for whether an animal is on it, with no logic of its own.
 */
using UnityEngine;

public class SitBehaviour : MonoBehaviour
{
	public int sitId;
	public bool hasAnimalOn;
}

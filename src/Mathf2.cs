using UnityEngine;

public class Mathf2
{
	//max is inclusive
	// NOTE - this function assumes that Random is implemented as uniformly distributed across the range
	public static int BetterRandomInt(int min, int max)
	{
		return min + Mathf.RoundToInt(Random.Range(0.0f, 100.0f)*(max - min)/100);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out items from a source list in random order without repeats, and refills from the source
/// when the pool runs out.
/// </summary>
public class RandomList<T> 
{
	private List<T> list;
	private List<T> source;
	
	public RandomList(List<T> _source)
	{
		// The source is kept by reference, so Reset picks up later changes to the caller's list.
		source = _source;
		list = new List<T>();
		Reset();
	}

	public void Reset()
	{
		list.Clear();
		list.AddRange(source);
	}

	

	public T GetAny()
	{
		// The max is inclusive, so every index can come up.
		int index = Mathf2.BetterRandomInt(0, list.Count - 1);
		T item = list[index];
		list.RemoveAt(index);
		if(list.Count == 0)
		{
			// For example, with three items, the fourth GetAny draws from a full pool again.
			Reset();
		}
		return item;
	}

	public List<T> GetSource()
	{
		return new List<T>(source);
	}

	public List<T> GetRemaining()
	{
		return new List<T>(list);
	}

	public void RemoveFromRemaining(T option)
	{
		// Refilled as GetAny does, so the pool is never left empty.
		list.Remove(option);
		if(list.Count == 0)
		{
			Reset();
		}
	}

	public void AddToRemaining(T option)
	{
		// No check is made against the source or for duplicates.
		list.Add(option);
	}
	
}

/*
 * A growable array of structs whose used length is count; data is exposed directly and may be
 * longer than count. Adds and writes go through SetValue, which grows the array and raises count.
 * Removals shift later items down so the order is kept.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ValuePool<T>
	where T : struct
{
	const int GROWTH_FACTOR = 2;

	public int count;
	public T[] data;

	private int capacity;

	public ValuePool(int capacity)
	{
		this.capacity = capacity;
		data = new T[capacity];
		count = 0;
	}

	public void Clear()
	{
		// Only count is reset, and old values stay in data until they are overwritten.
		count = 0;
	}

	public void Add(T newValue)
	{
		SetValue(count, ref newValue);
	}

	public void Add(ref T newValue)
	{
		SetValue(count, ref newValue);
	}

	public void SetValue(int index, ref T newValue)
	{
		// A capacity of 0 still grows, since index + 1 is at least 1.
		if (index >= capacity)
		{
			// Grows to at least index + 1, so SetValue(10) on capacity 4 gives max(11, 8) = 11
			// slots.
			int newCapacity = Mathf.Max(index + 1, capacity * GROWTH_FACTOR);
			Array.Resize(ref data, newCapacity);
			capacity = newCapacity;
		}

		data[index] = newValue;

		// Writing past count raises count, so any skipped slots keep whatever data already held.
		if (index + 1 > count)
			count = index + 1;
	}

	public int GetIndex(Func<T, bool> predicate)
	{
		for (int i = 0; i < count; i++)
			if (predicate(data[i]))
				return i;
		return -1;
	}

	public int GetIndex(T value)
	{
		for (int i = 0; i < count; i++)
			if (data[i].Equals(value))
				return i;
		return -1;
	}

	public void RemoveAt(int idx)
	{
		// Indexes at or past count are ignored.
		if (idx < count)
		{
			for (int i = idx; i < count - 1; i++)
				data[i] = data[i + 1];

			count--;
		}
	}

	public void Remove(Func<T, bool> predicate)
	{
		int index = GetIndex(predicate);
		if (index != -1)
			RemoveAt(index);
	}

	// Using data[] This may cause problems if we copy it.

	public void Sort_SLOW(IComparer<T> comparison)
	{
		CollectionUtils.Sort_SLOW(data, count, comparison);
	}

	// Using data[] This may cause problems if we copy it.

	public void Find2Highest(IComparer<T> comparison, T lowest, out int idxHighest, out int idxSecondHighest)
	{
		CollectionUtils.Find2Highest(data, count, comparison, lowest, out idxHighest, out idxSecondHighest);
	}

	public T this[int index]
	{
		get
		{
			// Only the array bounds are checked, not count.
			return data[index];
		}
	}

	public string ToDebugString()
	{
		return string.Format("{0}/{1}", count, capacity);
	}
}

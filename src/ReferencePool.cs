/*
 * Stores references contiguously in insertion order, growing by doubling only when allowGrowth is
 * set. Clear nulls the used slots so the objects can be garbage collected, then resets count.
 * Removal shifts later entries left to keep order, and Sort_SLOW hands the live range to
 * CollectionUtils.
 */
using System;

/// <summary>
/// A pool of references, memset'ed to null on Clear (to allow garbage collection). Useful for variable length queries.
/// </summary>
/// <typeparam name="T">anything that is a reference</typeparam>
public class ReferencePool<T> where T : class
{
    const int GROWTH_FACTOR = 2;

    bool allowGrowth;
    public int count;
    public T[] data;
    public int capacity;
    public ReferencePool(int capacity, bool allowGrowth)
    {
        this.capacity = capacity;
        data = new T[capacity];
        count = 0;
        this.allowGrowth = allowGrowth;
    }

    public void Clear()
    {
        for (int ci = 0; ci < count; ++ci)
        {
            data[ci] = null;
        }
        count = 0;
    }

    /// <summary>
    /// Not checked against count: slots past count read as null until the array ends.
    /// </summary>
    public T this[int idx]
    {
        get
        {
            return data[idx];
        }
    }

    public T Get(int idx)
    {
        return data[idx];
    }

    public int GetIndex(T value)
    {
        for (int ci = 0; ci < count; ++ci)
        {
            // With T constrained to class, == compares references, so an equal but distinct object
            // is not found.
            if(data[ci] == value)
            {
                return ci;
            }
        }
        return -1;
    }

    public void Add(T obj)
    {
        // When full and growth is disabled the object is dropped with no signal to the caller.
        if (count == capacity)
        {
            if (allowGrowth)
            {
                int newCapacity = capacity * GROWTH_FACTOR;
                Array.Resize(ref data, newCapacity);
                for (int ci = capacity; ci < newCapacity; ++ci)
                {
                    data[ci] = null;
                }
                capacity = newCapacity;
            }
            else
            {
                // Kind of a short circuit / error handling
                return;
            }
        }
        data[count++] = obj;
    }

    public void RemoveAt(int idx)
    {
        // Indexes at or past count are ignored.
        if(idx < count)
        {
            for (int ci = idx; ci < count - 1; ++ci)
            {
                data[ci] = data[ci + 1];
            }
            data[count - 1] = null;
            count--;
        }        
    }

    public void Remove(T value)
    {
        int idx = GetIndex(value);
        if(idx != -1)
        {
            RemoveAt(idx);
        }
    }

    public void Sort_SLOW(System.Collections.Generic.IComparer<T> comparison)
    {
        CollectionUtils.Sort_SLOW<T>(data, count, comparison);
    }

    public string ToDebugString()
    {
        return String.Format("{0}/{1}", count, capacity);
    }
}

/*
 * Holds string keys and values in fixed parallel arrays in insertion order, marked Serializable
 * with all fields public so their contents can be saved by Unity. Lookup is a linear scan
 * comparing strings by value. The arrays never grow, so callers check IsFull before adding;
 * removals shift later entries left and clear the vacated slot.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DictionaryNoAllocStringKey<T>
{
    public string[] keys;
    public T[] values;
    public int count;
    public int capacity;

    public DictionaryNoAllocStringKey(int capacity)
    {
        keys = new string[capacity];
        values = new T[capacity];
        this.capacity = capacity;
    }

    public int GetIndex(string key)
    {
        for (int ci = 0; ci < count; ++ci)
        {
            if (key == keys[ci])
            {
                return ci;
            }
        }
        return -1; // "not found"
    }

    public bool Contains(string key)
    {
        for (int ci = 0; ci < count; ++ci)
        {
            if (key == keys[ci])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false for an existing key and leaves its value untouched; unlike the int-keyed
    /// dictionary it never overwrites.
    /// </summary>
    public bool TryAdd(string key, T value)
    {
        if (Contains(key))
        {
            return false;
        }

        AddWithoutKeyConflictCheck(key, value);
        return true;
    }

    public void Remove(string key)
    {
        int idx = GetIndex(key);
        if (idx != -1)
        {
            for (int ci = idx; ci < count - 1; ++ci)
            {
                keys[ci] = keys[ci + 1];
                values[ci] = values[ci + 1];
            }
            keys[count - 1] = null;
            values[count - 1] = default;
            count--;
        }
    }

    public void RemoveAt(int idx)
    {
        for (int ci = idx; ci < count - 1; ++ci)
        {
            keys[ci] = keys[ci + 1];
            values[ci] = values[ci + 1];
        }
        keys[count - 1] = null;
        values[count - 1] = default;
        count--;
    }

    public void RemoveValueAll(T value)
    {
        // Walks backward so RemoveAt's left shift never moves an unvisited entry past the cursor.
        // Example: values {a, b, a} removing a checks index 2, then 0, leaving {b}.
        for (int ci = count - 1; ci >= 0; --ci)
        {
            if (values[ci].Equals(value))
            {
                RemoveAt(ci);
            }
        }
    }

    public T this[string key]
    {
        get
        {
            int index = GetIndex(key);
            return (index == -1) ? default : values[index];
        }
    }

    public bool IsFull()
    {
        return count == capacity;
    }

    public void Clear()
    {
        for (int ci = 0; ci < count; ++ci)
        {
            keys[ci] = null;
            values[ci] = default;
        }
        count = 0;
    }

    /// <summary>
    /// The one method here that allocates: a new List sized to count.
    /// </summary>
    public List<T> ToListValues()
    {
        List<T> ret = new List<T>(count);
        for (int ci = 0; ci < count; ++ci)
        {
            ret.Add(values[ci]);
        }
        return ret;
    }

    /// <summary>
    /// Writes at count with no bound check, so count must be below capacity.
    /// </summary>
    private void AddWithoutKeyConflictCheck(string key, T value)
    {
        keys[count] = key;
        values[count] = value;
        count++;
    }
}

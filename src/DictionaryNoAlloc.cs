/*
 * Maps int keys to values using two preallocated parallel arrays searched linearly, so lookups
 * cost O(count) but adding, removing and enumerating create no garbage. Entries fill slots 0 to
 * count-1 in insertion order, and Remove shifts later entries left to keep them contiguous.
 * Capacity is fixed at construction and additions beyond it are dropped. A single Enumerator is
 * created up front and handed to every foreach, guarded by enumeratorActive, which the
 * enumerator's Dispose clears through DisposeEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class DictionaryNoAlloc<T> : IEnumerable<KeyValuePair<int, T>>
{
    /// <summary>
    /// Public backing arrays; only the first count slots hold live entries.
    /// </summary>
    public int[] keys;
    public T[] values;
    public int count;
    int capacity;

    /// <summary>
    /// Shared by every enumeration, which is why only one may run at a time.
    /// </summary>
    Enumerator enumerator;
    bool enumeratorActive;

    public DictionaryNoAlloc(int capacity)
    {
        keys = new int[capacity];
        values = new T[capacity];
        this.capacity = capacity;
        enumerator = new Enumerator(this);
    }

    public int GetIndex(int key)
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

    public bool ContainsKey(int key)
    {
        return GetIndex(key) != -1;
    }

    /// <summary>
    /// Returns the slot used, or -1 when the key is new and the dictionary is full.
    /// </summary>
    public int TryAdd(int key, T value)
    {
        int index = GetIndex(key);
        if (index == -1)
        {
            // not in dictionary atm
            index = AddNoCheckKeyConflict(key, value);
        }
        else
        {
            // overwrite existing
            values[index] = value;
        }

        return index;
    }

    public void ResetValue(int key, T value)
    {
        int index = GetIndex(key);
        values[index] = value;
    }

    public void Remove(int key)
    {
        int idx = GetIndex(key);
        if (idx != -1)
        {
            // Shifting keeps insertion order for later enumeration.
            for (int ci = idx; ci < count-1; ++ci)
            {
                keys[ci] = keys[ci + 1];
                values[ci] = values[ci + 1];
            }
            values[count - 1] = default;
            count--;
        }
    }

    /// <summary>
    /// Accepts GetIndex's -1 and returns default for it, so GetIndex then GetValueAt costs one
    /// search.
    /// </summary>
    public T GetValueAt(int idx)
    {
        return idx == -1 ? default : values[idx];
    }

    public T GetValue(int key)
    {
        int index = GetIndex(key);
        return index == -1 ? default : values[index];
    }

    /// <summary>
    /// Setting a key that doesn't exist yet adds it (assuming there's room).
    /// </summary>
    public T this[int key]
    {
        get
        {
            int index = GetIndex(key);
            return (index == -1) ? default : values[index];
        }
        set
        {
            int index = GetIndex(key);
            if (index == -1)
            {
                // When full the add returns -1 and the assignment is silently lost.
                AddNoCheckKeyConflict(key, value);
            }
            else
            {
                values[index] = value;
            }
        }
    }

    public void Clear()
    {
        // Values are reset so held references can be collected; stale keys are hidden by count.
        for (int ci = 0; ci < count; ++ci)
        {
            values[ci] = default;
        }
        count = 0;
    }

    private int AddNoCheckKeyConflict(int key, T value)
    {
        if (count >= capacity)
        {
            return -1;
        }

        int index = count;
        keys[index] = key;
        values[index] = value;
        ++count;
        return index;
    }

    IEnumerator<KeyValuePair<int, T>> IEnumerable<KeyValuePair<int, T>>.GetEnumerator()
    {
        // A second foreach before the first is disposed throws; foreach calls Dispose even when
        // left early with break.
        if (enumeratorActive)
        {
            throw new Exception("Only one enumerator can be used at a time");
        }
        enumeratorActive = true;
        return enumerator;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        if (enumeratorActive)
        {
            throw new Exception("Only one enumerator can be used at a time");
        }
        enumeratorActive = true;
        return enumerator;
    }

    /// <summary>
    /// Called by the private enumerator when it's disposed.
    /// </summary>
    internal void DisposeEnumerator()
    {
        enumeratorActive = false;
    }

    class Enumerator : IEnumerator<KeyValuePair<int, T>>
    {
        DictionaryNoAlloc<T> parent;
        int idx = -1;

        public Enumerator(DictionaryNoAlloc<T> dict)
        {
            parent = dict;
        }
        
        public void Dispose()
        {
            // Resets idx so the shared instance starts from the beginning next time it is handed
            // out.
            idx = -1;
            parent.DisposeEnumerator();
        }

        public bool MoveNext()
        {
            // Reads parent.count on every step, so a removal during enumeration shifts entries
            // under the cursor.
            ++idx;
            return idx < parent.count;
        }

        public void Reset()
        {
            idx = -1;
        }

        public KeyValuePair<int, T> Current
        {
            get
            {
                // KeyValuePair is a struct, so this Current allocates nothing; the non-generic
                // Current below boxes it.
                return new KeyValuePair<int, T>(parent.keys[idx], parent.values[idx]);
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return new KeyValuePair<int, T>(parent.keys[idx], parent.values[idx]);
            }
        }
    }
}

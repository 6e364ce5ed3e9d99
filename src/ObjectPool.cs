/*
 * Keeps a growable array of preconstructed T instances and hands them out in order: Add returns
 * the next instance and advances count, while Clear only rewinds count. The same objects are
 * therefore reused and keep whatever data they held, so callers reset them after Add. Slots are
 * never emptied, so references returned earlier still point at pool members after Clear and
 * growth.
 */
using System;

/// <summary>
/// A pool of objects for serializing / deserializing that can grow in capacity as needed (classes must have a parameterless constructor). This also works for objects
/// that need MonoBehaviour destruction, because it's assumed you'll never delete allocated entires (i.e. you can all "new" or "Destroy" on the stored object
/// and it will work just fine).
/// </summary>
/// <typeparam name="T"></typeparam>
public class ObjectPool<T> where T : class, new()
{
    const int GROWTH_FACTOR = 2;

    public int count;
    public T[] data;
    int capacity;
    public ObjectPool(int capacity)
    {
        this.capacity = capacity;
        data = new T[capacity];
        for (int ci = 0; ci < capacity; ++ci)
        {
            data[ci] = new T();
        }
        count = 0;
    }

    public void Clear()
    {
        count = 0;
        // don't memclear, assume you keep whatever data is left in these indices while adding instead
    }

    public int FindIdx(T value)
    {
        for (int ci = 0; ci < count; ++ci)
        {
            if (data[ci].Equals(value))
            {
                return ci;
            }
        }
        return -1;
    }

    public T Add()
    {
        if (count == capacity)
        {
            // Doubling: capacity 4 becomes 8, Array.Resize keeps the existing four instances, and
            // only slots 4 to 7 get new ones.
            int newCapacity = Math.Max(capacity * GROWTH_FACTOR, 1);
            Array.Resize(ref data, newCapacity);
            for (int ci = capacity; ci < newCapacity; ++ci)
            {
                data[ci] = new T();
            }
            capacity = newCapacity;
        }

        // Return the allocated space, then increment the counter. Caller's responsibility to clear the data.
        return data[count++];
    }

    public string ToDebugString()
    {
        return String.Format("{0}/{1}", count, capacity);
    }
}

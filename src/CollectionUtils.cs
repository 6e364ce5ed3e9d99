/*
 * Sorting and selection helpers that act in place on the first count elements of a caller-supplied
 * array, creating no temporary collections. The median functions run the matching quadratic sort
 * and then read the middle slot, so they leave the array sorted. Elements at or beyond count are
 * never read or moved.
 */
using System.Collections.Generic;

public static class CollectionUtils
{
    /// <summary>
    /// Compares each slot with every later one and swaps when the later is smaller, so after pass
    /// ci the smallest remaining element sits at ci; O(count²) and not stable.
    /// </summary>
    public static void Sort_SLOW<T>(T[] data, int count, IComparer<T> comparison)
    {
        T temp;
        for (int ci = 0; ci < count - 1; ++ci)
        {
            for (int ci2 = ci + 1; ci2 < count; ++ci2)
            {
                if (comparison.Compare(data[ci], data[ci2]) > 0)
                {
                    temp = data[ci];
                    data[ci] = data[ci2];
                    data[ci2] = temp;
                }
            }
        }
    }

    public static void SortFloat_SLOW(float[] data, int count)
    {
        float temp;
        for (int ci = 0; ci < count - 1; ++ci)
        {
            // o0 mirrors data[ci] and is updated after each swap, so each comparison reads only
            // one array element.
            float o0 = data[ci];
            for (int ci2 = ci + 1; ci2 < count; ++ci2)
            {
                float o1 = data[ci2];
                if (o0 > o1)
                {
                    temp = o0;
                    data[ci] = o1;
                    data[ci2] = temp;
                    o0 = o1;
                }
            }
        }
    }

    /// <summary>
    /// lowest is a floor: only elements strictly greater than it are chosen, and an index stays -1
    /// if too few exist. Example: {3, 7, 5} with lowest 0 gives idxHighest 1, idxSecondHighest 2.
    /// </summary>
    public static void Find2Highest<T>(T[] data, int count, IComparer<T> comparison, T lowest, out int idxHighest, out int idxSecondHighest)
    {
        T highest = lowest;
        T secondHighest = lowest;
        idxHighest = -1;
        idxSecondHighest = -1;

        for (int ci = 0; ci < count; ++ci)
        {
            T elem = data[ci];

            if (comparison.Compare(elem, highest) > 0)
            {
                secondHighest = highest;
                idxSecondHighest = idxHighest;
                highest = elem;
                idxHighest = ci;
            }
            else if (comparison.Compare(elem, secondHighest) > 0)
            {
                secondHighest = elem;
                idxSecondHighest = ci;
            }
        }
    }

    public static T SortAndFindMedian<T>(T[] data, int count, IComparer<T> comparison)
    {
        T ret;
        if (count == 0)
        {
            ret = default;
        }
        else if (count < 2)
        {
            ret = data[0];
        }
        else
        {
            Sort_SLOW(data, count, comparison);
            // For even counts this is the upper of the two middle elements: count 4 reads data[2].
            ret = data[count / 2];
        }
        return ret;
    }

    public static float SortAndFindMedianFloat(float[] data, int count)
    {
        float ret = 0;
        if (count == 0)
        {
            ret = 0;
        }
        else if (count < 2)
        {
            ret = data[0];
        }
        else
        {
            SortFloat_SLOW(data, count);
            ret = data[count / 2];
        }
        return ret;
    }
}

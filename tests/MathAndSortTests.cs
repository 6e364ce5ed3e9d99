/*
 * Checks the library's MathUtils and CollectionUtils against hand-worked values, using the stub
 * Vector3, whose exact field-by-field Equals is what Assert.Equal compares. The geometry tests
 * cover hits as well as the parallel or wrong-way cases that return false. The number tests cover
 * wrapping, clamping, easing and rounding, and the sort tests check that only the first count
 * elements are touched.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MathAndSortTests
{
    [Fact]
    public void LineIntersections_FindThePointOrReportNone()
    {
        // The downward line from (0,5,2) meets the plane y = 1, given by normal (0,2,0) through
        // (9,1,9), at (0,1,2). The second line runs along x, parallel to that plane, so it reports
        // false and hit is zero.
        Assert.True(MathUtils.LinePlaneIntersection(out Vector3 hit, new Vector3(0f, 5f, 2f), new Vector3(0f, -1f, 0f), new Vector3(0f, 2f, 0f), new Vector3(9f, 1f, 9f)));
        Assert.Equal(new Vector3(0f, 1f, 2f), hit);
        Assert.False(MathUtils.LinePlaneIntersection(out hit, Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(0f, 1f, 0f), Vector3.zero));
        Assert.Equal(Vector3.zero, hit);

        Vector3 xy = Vector3.zero;
        // From z = 4, the direction lowers z by 2 per unit, reaching z = 0 after 2 units at
        // (3,2,0). A direction pointing away from the plane (z rising) fails when the last
        // argument is true but succeeds when it is false, and a direction with no z part never
        // meets the plane.
        Assert.True(MathUtils.LineXYPlaneIntersection(ref xy, new Vector3(1f, 2f, 4f), new Vector3(1f, 0f, -2f), true));
        Assert.Equal(new Vector3(3f, 2f, 0f), xy);
        Assert.False(MathUtils.LineXYPlaneIntersection(ref xy, new Vector3(1f, 2f, 4f), new Vector3(0f, 0f, 2f), true));
        Assert.True(MathUtils.LineXYPlaneIntersection(ref xy, new Vector3(1f, 2f, 4f), new Vector3(0f, 0f, 2f), false));
        Assert.Equal(new Vector3(1f, 2f, 0f), xy);
        Assert.False(MathUtils.LineXYPlaneIntersection(ref xy, Vector3.zero, new Vector3(1f, 1f, 0f), false));

        Vector3 xz = Vector3.zero;
        // The last argument, 1, puts the plane at y = 1, which is reached from y = 3 after 2 units
        // at (2,1,0). A rising direction is refused with the flag true, and a direction with no y
        // part is parallel.
        Assert.True(MathUtils.LineXZPlaneIntersection(ref xz, new Vector3(0f, 3f, 0f), new Vector3(1f, -1f, 0f), true, 1f));
        Assert.Equal(new Vector3(2f, 1f, 0f), xz);
        Assert.False(MathUtils.LineXZPlaneIntersection(ref xz, new Vector3(0f, 3f, 0f), new Vector3(1f, 1f, 0f), true));
        Assert.False(MathUtils.LineXZPlaneIntersection(ref xz, Vector3.zero, new Vector3(1f, 0f, 1f), false));

        // The offset (2,2,0) from (0,1,1) keeps only its part along x, (2,0,0), so the result is
        // (2,1,1) even though the direction (4,0,0) is not unit length.
        Assert.Equal(new Vector3(2f, 1f, 1f), MathUtils.ProjectPointOntoLine(new Vector3(2f, 3f, 1f), new Vector3(0f, 1f, 1f), new Vector3(4f, 0f, 0f)));
    }

    [Fact]
    public void VectorHelpers_ScaleSnapAndAbs()
    {
        // (3,4,0) has length 5, so it is scaled by 2.
        Assert.Equal(new Vector3(6f, 8f, 0f), MathUtils.SetVectorLength(new Vector3(3f, 4f, 0f), 10f));
        // Worked for grid 0.5: 1.375 / 0.5 = 2.75 rounds to 3, giving 1.5; 2.625 gives 5.25,
        // rounding to 5, so 2.5; -1.875 gives -3.75, rounding to -4, so -2. A grid of 0 leaves the
        // vector as it is, and IsRouglySnapped with grid 0 is true.
        Assert.Equal(new Vector3(1f, 3f, -2f), MathUtils.SnapVectorGridSize(new Vector3(1.25f, 2.75f, -1.75f), 1f));
        Assert.Equal(new Vector3(1.5f, 2.5f, -2f), MathUtils.SnapVectorGridSize(new Vector3(1.375f, 2.625f, -1.875f), 0.5f));
        Assert.Equal(new Vector3(1.375f, 2f, 3f), MathUtils.SnapVectorGridSize(new Vector3(1.375f, 2f, 3f), 0f));
        Vector3 snapped = new Vector3(1.5f, -2f, 0f);
        Vector3 loose = new Vector3(1.75f, -2f, 0f);
        Assert.True(MathUtils.IsRouglySnapped(ref snapped, 0.5f));
        Assert.False(MathUtils.IsRouglySnapped(ref loose, 0.5f));
        Assert.True(MathUtils.IsRouglySnapped(ref loose, 0f));
        Assert.Equal(new Vector3(1f, 2f, 0f), MathUtils.AbsVector(new Vector3(-1f, 2f, 0f)));
    }

    [Fact]
    public void NumberHelpers_WrapClampAndRound()
    {
        // The bounds may come in either order: 12 wraps into the range 0 to 10 as 2 whichever
        // bound is given first, and an empty range such as 3 to 3 gives its bound.
        Assert.Equal(9f, MathUtils.ModWrap(-1f, 0f, 10f));
        Assert.Equal(2f, MathUtils.ModWrap(12f, 10f, 0f));
        Assert.Equal(9, MathUtils.ModWrap(-1, 0, 10));
        Assert.Equal(4, MathUtils.ModWrap(14, 10, 0));
        Assert.Equal(3, MathUtils.ModWrap(5, 3, 3));
        Assert.Equal(new[] { 0, 5, 3 }, new[] { MathUtils.Clamp(-2, 0, 5), MathUtils.Clamp(8, 0, 5), MathUtils.Clamp(3, 0, 5) });
        Assert.Equal(new[] { 0f, 5f, 0f, 1f, 0.5f }, new[] { MathUtils.Clamp(-2f, 0f, 5f), MathUtils.Clamp(8f, 0f, 5f), MathUtils.Clamp01(-1f), MathUtils.Clamp01(2f), MathUtils.Clamp01(0.5f) });
        Assert.Equal(2f, MathUtils.Lerp(0.25f, 0f, 8f));
        // The midpoint 0.5 maps to itself.
        Assert.Equal(new[] { 0.5f, 0.1f }, new[] { MathUtils.EaseInOut01(0.5f, 9f), MathUtils.EaseInOut01(0.25f, 9f) });
        Assert.Equal(new[] { 7f, 7f, 2f, 3f }, new[] { MathUtils.Max(1f, 7f, 3f), MathUtils.Max(7f, 3f), MathUtils.Min(2f, 3f), MathUtils.Abs(-3f) });
        Assert.Equal(new[] { 7, 7, 2, 3 }, new[] { MathUtils.Max(1, 7, 3), MathUtils.Max(7, 3), MathUtils.Min(3, 2), MathUtils.Abs(-3) });
        // 2.5 rounds to 3, unlike the stub Mathf.RoundToInt, whose Math.Round sends halves to the
        // even neighbour, 2.
        Assert.Equal(new[] { 3, -1 }, new[] { MathUtils.RoundToInt(2.5f), MathUtils.RoundToInt(-1.7f) });
        // The outputs are fixed, so any change to this hash shows up here.
        Assert.Equal(new[] { 316017654, 1521615624, 2082792317 }, new[] { MathUtils.Int32Hash_badboy(1), MathUtils.Int32Hash_badboy(12345), MathUtils.Int32Hash_badboy(-7) });
        Assert.Equal(new[] { 2, 0, 1 }, new[] { MathUtils.GetVsyncCount(144f, 60), MathUtils.GetVsyncCount(60f, -1), MathUtils.GetVsyncCount(20f, 60) });
    }

    [Fact]
    public void Sorts_OrderTheFirstCountElementsOnly()
    {
        int[] ints = { 5, 3, 9, 1, 0 };
        // A count of 4 sorts only 5, 3, 9, 1 and leaves the fifth element (0, or -9 in the float
        // case) where it was, even though it is the smallest.
        CollectionUtils.Sort_SLOW(ints, 4, Comparer<int>.Default);
        Assert.Equal(new[] { 1, 3, 5, 9, 0 }, ints);
        float[] floats = { 2.5f, -1f, 2f, 0.5f, -9f };
        CollectionUtils.SortFloat_SLOW(floats, 4);
        Assert.Equal(new[] { -1f, 0.5f, 2f, 2.5f, -9f }, floats);
    }

    [Fact]
    public void Medians_TakeTheUpperMiddleForEvenCounts()
    {
        // Even counts take the upper middle: 1, 2, 3, 4 gives 3. A count of 1 reads only 8, an
        // empty array gives the default (null for string, 0 for float), and 9, 2, 1 sorts to 1, 2,
        // 9 and gives 2.
        Assert.Equal(3, CollectionUtils.SortAndFindMedian(new[] { 4, 1, 3, 2 }, 4, Comparer<int>.Default));
        Assert.Equal(8, CollectionUtils.SortAndFindMedian(new[] { 8, 1 }, 1, Comparer<int>.Default));
        Assert.Null(CollectionUtils.SortAndFindMedian(new string[0], 0, Comparer<string>.Default));
        Assert.Equal(2f, CollectionUtils.SortAndFindMedianFloat(new[] { 9f, 2f, 1f, 0f }, 3));
        Assert.Equal(6f, CollectionUtils.SortAndFindMedianFloat(new[] { 6f }, 1));
        Assert.Equal(0f, CollectionUtils.SortAndFindMedianFloat(new float[0], 0));
    }

    [Fact]
    public void Find2Highest_OnlyPicksAboveTheFloor()
    {
        int[] data = { 3, 7, 5, 9 };
        // A count of 3 leaves 9 out. Only values strictly above the floor qualify: floor 6 keeps 7
        // alone, so the second index is -1, and floor 7 leaves nothing.
        CollectionUtils.Find2Highest(data, 3, Comparer<int>.Default, 0, out int highest, out int second);
        Assert.Equal((1, 2), (highest, second));
        CollectionUtils.Find2Highest(data, 3, Comparer<int>.Default, 6, out highest, out second);
        Assert.Equal((1, -1), (highest, second));
        CollectionUtils.Find2Highest(data, 3, Comparer<int>.Default, 7, out highest, out second);
        Assert.Equal((-1, -1), (highest, second));
    }
}

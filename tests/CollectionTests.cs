/*
 * Pins the behaviour of the library's fixed-capacity collections and its enum name table through
 * their public calls. Each test builds a small collection, fills it up to or past capacity, and
 * asserts indexes, order, and what removing and clearing leave behind. The Entries helper turns a
 * DictionaryNoAlloc into a "key=value;" string by enumerating it, so the tests also use it to
 * check enumeration order and the one-enumerator rule.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class CollectionTests
{
    /// <summary>
    /// The values are out of declaration order and one is negative, so name lookups and the order
    /// of the key list are tested on more than 0, 1, 2.
    /// </summary>
    enum Fruit
    {
        Apple = 2,
        Pear = 5,
        Plum = -1
    }

    class Item
    {
        public int value;
    }

    static string Entries(DictionaryNoAlloc<string> dictionary)
    {
        string text = "";
        foreach (KeyValuePair<int, string> pair in dictionary)
        {
            text += pair.Key + "=" + pair.Value + ";";
        }
        return text;
    }

    [Fact]
    public void DictionaryNoAlloc_AddsOverwritesRemovesInOrder()
    {
        // With capacity 3, the first two TryAdd calls return slots 0 and 1 and the indexer fills
        // slot 2. After that, TryAdd reports -1, and an indexer set of a new key is dropped rather
        // than growing the dictionary.
        DictionaryNoAlloc<string> dictionary = new DictionaryNoAlloc<string>(3);
        Assert.Equal(0, dictionary.TryAdd(10, "a"));
        Assert.Equal(1, dictionary.TryAdd(20, "b"));
        dictionary[30] = "c";
        Assert.Equal(-1, dictionary.TryAdd(40, "full"));
        dictionary[50] = "lost";
        Assert.False(dictionary.ContainsKey(50));
        // Adding an existing key does not fail: it returns that key's slot, 1, and the value is
        // replaced, as the entry text below shows.
        Assert.Equal(1, dictionary.TryAdd(20, "B"));
        dictionary[30] = "C";
        dictionary.ResetValue(10, "A");
        Assert.Equal("10=A;20=B;30=C;", Entries(dictionary));
        Assert.Equal(new[] { "B", "C", null }, new[] { dictionary.GetValue(20), dictionary[30], dictionary.GetValue(99) });
        Assert.Equal("C", dictionary.GetValueAt(dictionary.GetIndex(30)));
        Assert.Null(dictionary.GetValueAt(dictionary.GetIndex(99)));

        // Removing key 10 and then re-adding it returns slot 2, so removal closes the gap and
        // keeps the other entries in order; removing an absent key changes nothing.
        dictionary.Remove(10);
        dictionary.Remove(99);
        Assert.Equal("20=B;30=C;", Entries(dictionary));
        Assert.Equal(2, dictionary.TryAdd(10, "again"));
        dictionary.Clear();
        Assert.Equal("", Entries(dictionary));
        Assert.False(dictionary.ContainsKey(20));
    }

    [Fact]
    public void DictionaryNoAlloc_AllowsOneEnumeratorAtATime()
    {
        DictionaryNoAlloc<string> dictionary = new DictionaryNoAlloc<string>(2);
        dictionary.TryAdd(1, "one");
        // While an enumeration is open, any second one, by foreach or by the non-generic
        // GetEnumerator, throws exactly System.Exception. Breaking out disposes the first, so the
        // enumeration after the loop succeeds.
        foreach (KeyValuePair<int, string> pair in dictionary)
        {
            Assert.Throws<Exception>(() => Entries(dictionary));
            Assert.Throws<Exception>(() => ((System.Collections.IEnumerable)dictionary).GetEnumerator());
            break;
        }
        Assert.Equal("1=one;", Entries(dictionary));
    }

    [Fact]
    public void DictionaryNoAllocStringKey_AddsOnceAndRemovesInOrder()
    {
        // TryAdd here returns a bool instead of a slot, and a duplicate key is refused without
        // changing its value, so "a" still reads 1.
        DictionaryNoAllocStringKey<int> dictionary = new DictionaryNoAllocStringKey<int>(4);
        Assert.True(dictionary.TryAdd("a", 1));
        Assert.False(dictionary.TryAdd("a", 9));
        dictionary.TryAdd("b", 2);
        dictionary.TryAdd("c", 1);
        dictionary.TryAdd("d", 4);
        Assert.True(dictionary.IsFull());
        // A missing key reads as default(int), 0, through the indexer.
        Assert.Equal(new[] { 1, 2, 0 }, new[] { dictionary["a"], dictionary.GetIndex("c"), dictionary["missing"] });
        Assert.True(dictionary.Contains("d"));

        // Both keys holding 1, "a" and "c", are removed, leaving 2 and 4 in their old order. After
        // "b" is also removed, the survivor "d" moves to slot 0 and slot 1 of keys is cleared to
        // null.
        dictionary.RemoveValueAll(1);
        Assert.Equal(new List<int> { 2, 4 }, dictionary.ToListValues());
        Assert.False(dictionary.Contains("a"));
        dictionary.Remove("b");
        dictionary.Remove("missing");
        Assert.Equal(new[] { "d", null }, new[] { dictionary.keys[0], dictionary.keys[1] });
        dictionary.TryAdd("e", 5);
        dictionary.RemoveAt(0);
        Assert.Equal(0, dictionary.GetIndex("e"));
        dictionary.Clear();
        Assert.Empty(dictionary.ToListValues());
        Assert.Equal(-1, dictionary.GetIndex("e"));
    }

    [Fact]
    public void EnumNames_MapsValuesToNames()
    {
        // Enum.GetNames orders members by their values read as unsigned numbers, so Plum's -1
        // comes last and names and keys line up as Apple 2, Pear 5, Plum -1. The value 3 is no
        // member and gives null.
        Assert.Equal(new[] { "Pear", "Plum", null }, new[] { EnumNames<Fruit>.GetName(5), EnumNames<Fruit>.GetName(-1), EnumNames<Fruit>.GetName(3) });
        Assert.Equal(Enum.GetNames(typeof(Fruit)), EnumNames<Fruit>.GetNamesReadOnly());
        Assert.Equal(new[] { 2, 5, -1 }, EnumNames<Fruit>.GetKeysReadOnly());
    }

    [Fact]
    public void ObjectPool_ReusesAndGrowsItsInstances()
    {
        // Starting at capacity 2, the third Add grows the pool to 4, shown as count/capacity
        // "3/4".
        ObjectPool<Item> pool = new ObjectPool<Item>(2);
        Item first = pool.Add();
        first.value = 7;
        Item second = pool.Add();
        Item third = pool.Add();
        Assert.Equal("3/4", pool.ToDebugString());
        Assert.Equal(new[] { 0, 2, -1 }, new[] { pool.FindIdx(first), pool.FindIdx(third), pool.FindIdx(new Item()) });
        // Clear only resets the count: later Adds hand back the same instances in their old order,
        // with fields such as value 7 left as they were.
        pool.Clear();
        Assert.Equal(-1, pool.FindIdx(first));
        Assert.Same(first, pool.Add());
        Assert.Equal(7, first.value);
        Assert.Same(second, pool.Add());
    }

    [Fact]
    public void ReferencePool_GrowsOrDropsAndKeepsOrder()
    {
        string[] words = { "d", "b", "c", "a" };
        // With growth off, adds past capacity 2 are dropped, so "c" and "a" never enter. With
        // growth on, capacity doubles from 2 to 4, then to 8 once "e" makes five.
        ReferencePool<string> fixedPool = new ReferencePool<string>(2, false);
        foreach (string word in words)
        {
            fixedPool.Add(word);
        }
        Assert.Equal("2/2", fixedPool.ToDebugString());
        Assert.Equal(-1, fixedPool.GetIndex("c"));

        ReferencePool<string> pool = new ReferencePool<string>(2, true);
        foreach (string word in words)
        {
            pool.Add(word);
        }
        pool.Add("e");
        Assert.Equal("5/8", pool.ToDebugString());
        pool.Sort_SLOW(StringComparer.Ordinal);
        Assert.Equal(new[] { "a", "b", "c", "d", "e" }, new[] { pool[0], pool.Get(1), pool[2], pool[3], pool[4] });
        pool.Remove("b");
        pool.Remove("missing");
        // Index 9 is past the count, so this removal does nothing. Removing index 0 then shifts
        // "c", "d" and "e" down and clears the freed slot.
        pool.RemoveAt(9);
        pool.RemoveAt(0);
        Assert.Equal(new[] { "c", "d", "e", null }, new[] { pool[0], pool[1], pool[2], pool[3] });
        Assert.Equal(1, pool.GetIndex("d"));
        // Clear empties the slots but keeps the capacity of 8.
        pool.Clear();
        Assert.Equal(new[] { null, "0/8" }, new[] { pool[0], pool.ToDebugString() });
    }

    [Fact]
    public void ValuePool_GrowsToTheIndexSetAndKeepsOrder()
    {
        ValuePool<int> pool = new ValuePool<int>(2);
        pool.Add(5);
        int value = 3;
        pool.Add(ref value);
        pool.Add(8);
        Assert.Equal("3/4", pool.ToDebugString());
        value = 4;
        // Setting index 9 grows both capacity and count to 10, and slots 3 to 8 keep the default
        // 0.
        pool.SetValue(9, ref value);
        Assert.Equal("10/10", pool.ToDebugString());
        Assert.Equal(new[] { 5, 3, 8, 0, 4 }, new[] { pool[0], pool[1], pool[2], pool[3], pool[9] });

        // With floor 0, index 2 (value 8) is the highest and index 0 (value 5) the second.
        pool.Find2Highest(Comparer<int>.Default, 0, out int highest, out int second);
        Assert.Equal((2, 0), (highest, second));
        // Only the first zero is removed: 10 values become 9, and removing the 4 makes 8. Sorting
        // then gives five zeros followed by 3, 5, 8. RemoveAt(20) is out of range and does
        // nothing.
        pool.Remove(v => v == 0);
        pool.RemoveAt(20);
        pool.RemoveAt(pool.GetIndex(4));
        Assert.Equal(-1, pool.GetIndex(v => v > 8));
        pool.Sort_SLOW(Comparer<int>.Default);
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 3, 5, 8 }, pool.data[..8]);
        Assert.Equal("8/10", pool.ToDebugString());
        pool.Clear();
        Assert.Equal(-1, pool.GetIndex(5));
    }
}

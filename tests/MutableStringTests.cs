/*
 * Tests the formatting and overflow behaviour of MutableString, a text buffer whose size is fixed
 * at construction; each Add call appends and returns a bool, and GetString reads back the whole
 * text. The first test chains every append method into one buffer and checks a single expected
 * string. It then resets the buffer with Set and covers the generic Add overloads and character
 * reads. The other tests cover the performance-counter printout, rounding carry in numbers, and
 * what a buffer keeps once an append returns false.
 */
using BitCode.Performance;
using UnityEngine;
using Xunit;

public class MutableStringTests
{
    /// <summary>
    /// A caller's counter, as a game hands one in.
    /// </summary>
    class Counter : IPerformanceCounter<double, double>
    {
        /// <summary>
        /// The counter test leaves Count at its default of zero for its first print, and the
        /// expected text for that print is "???".
        /// </summary>
        public int Count { get; set; }
        public double Current { get; set; }
        public double Average { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
    }

    [Fact]
    public void AddMethods_BuildTheText()
    {
        MutableString text = new MutableString(256);
        MutableString other = new MutableString(8);
        other.Set("<m>");
        GameObject live = new GameObject("Live");
        GameObject destroyed = new GameObject("Gone");
        // The destroyed object lets the test check that AddObject writes "[Destroyed]", separately
        // from "[null]" and a live object's "[Object ID n]".
        Object.Destroy(destroyed);

        Assert.True(text.AddString("ab\0ignored") && text.AddSubString("xyz", 1, 3) && text.AddStringFixed("abcdefg", 3)
            && text.AddStringFixed("ab", 4) && text.AddStringFixed("cd", 2) && text.AddStringPadded("toolong", 3) && text.AddMutableString(other)
            && text.AddChar('|') && text.AddCharRepeated('=', 2) && text.AddInt(-250) && text.AddInt(1) && text.AddLong(12345678901L)
            && text.AddHex(255) && text.AddIntZeroPad(1234, 2) && text.AddLongZeroPad(26, 4) && text.AddIntRightJustified(105, 4)
            && text.AddIntRightJustified(0, 3) && text.AddLongRightJustified(7, 3) && text.AddFloat(-3.14159f, 4, 2)
            && text.AddDouble(2.5, 1, 3) && text.AddVector2(new Vector2(1.5f, -2f)) && text.AddVector3(new Vector3(0f, 1f, 10.25f))
            && text.AddObject(null) && text.AddObject(destroyed) && text.AddObject(live));
        // Traced pieces: AddString stops at the embedded \0, so only "ab" is added;
        // AddSubString("xyz", 1, 3) gives "yz"; AddStringFixed cuts "abcdefg" to "abc" and pads
        // "ab" to "ab  "; AddStringPadded keeps all of "toolong" even though 3 is narrower.
        // Positive numbers get a leading space where a minus would go, as in " 1" and " 2.500".
        // AddHex(255) gives eight digits, "000000FF". AddFloat(-3.14159f, 4, 2) gives "-   3.14",
        // with the sign before a padded 4-wide integer part.
        Assert.Equal("abyzabcab  cdtoolong<m>|==-250 1 12345678901000000FF340026 105  0  7-   3.14 2.500"
            + "(    1.50, -   2.00)(    0.00,     1.00,    10.25)[null][Destroyed][Object ID " + live.GetInstanceID() + "]", text.GetString());

        Resolution resolution = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        text.Set("Res:");
        text += "!";
        // Each labelled Add writes its label and then the value in the padded number format. For
        // example, Add("f", 0.5f) gives "f    0.50" and Add("i", 3) gives "i 3".
        Assert.True(text.Add(" ") && text.Add("f", 0.5f) && text.Add("i", 3) && text.Add(" Res:", resolution) && text.Add("a", "b", "c") && text.Add("d", "e", "f", "g"));
        Assert.Equal("Res:! f    0.50i 3 Res: 1920 x 1080 @  60.00000abcdefg", text.GetString());
        Assert.Equal(54, text.length);
        Assert.Equal('R', text.GetChar(0));
        // Reading at an index equal to length returns '\0', which marks the end of the text.
        Assert.Equal('\0', text.GetChar(54));
        Assert.Equal('@', text.GetChar(256));
        text.Clear();
        Assert.Equal("", text.GetString());
    }

    [Fact]
    public void PerformanceCounter_PrintsCurrentAverageAndRange()
    {
        MutableString text = new MutableString(64);
        Counter counter = new Counter();
        // With Count still zero, the flags that request average and range do not change the
        // output, which is "???".
        Assert.True(text.Add("ms:", counter, true, true));
        counter.Count = 3;
        counter.Current = 16.5;
        counter.Average = 17.25;
        counter.Min = 8;
        counter.Max = 33.75;
        // The two-argument Add prints only Current. With both flags true it also adds ", ave" with
        // Average and then "(Min, Max)", all in the 4.2 padded format.
        Assert.True(text.Add(" ms:", counter) && text.Add(" ms:", counter, true, true));
        Assert.Equal("ms:??? ms:   16.50 ms:   16.50, ave   17.25 (    8.00,   33.75)", text.GetString());
    }

    [Fact]
    public void Numbers_CarryAndKeepEveryDigit()
    {
        MutableString text = new MutableString(64);
        // Rounding carries into the integer part: 2.999f to two places gives " 3.00" and 4.9999
        // gives " 5.00". AddHex(-1) prints the 32-bit pattern FFFFFFFF. A substring end of 9, past
        // the length of "abc", still adds "abc" and returns true.
        Assert.True(text.AddFloat(2.999f, 1, 2) && text.AddDouble(4.9999, 1, 2) && text.AddLong(999999999999L) && text.AddHex(-1) && text.AddSubString("abc", 0, 9));
        Assert.Equal(" 3.00 5.00 999999999999FFFFFFFFabc", text.GetString());
    }

    [Fact]
    public void Overflow_ReturnsFalseAndCutsTheText()
    {
        // A capacity of 6 means "abcdefgh" cannot fit. The expected text keeps "abcde" followed by
        // a '\0' character. Once the buffer is full, every further append returns false.
        MutableString text = new MutableString(6);
        Assert.False(text.AddString("abcdefgh"));
        Assert.Equal("abcde\0", text.GetString());
        Assert.False(text.AddChar('x'));
        Assert.False(text.AddInt(1));
        Assert.False(text.AddHex(1));

        text.Set("ab");
        Assert.False(text.AddFloat(1.5f, 4, 2));
        // After "ab", the float's padding fills the remaining four slots, but the digits never get
        // written.
        Assert.Equal("ab    ", text.GetString());

        MutableString source = new MutableString(16);
        source.Set("123456");
        text.Set("ab");
        Assert.True(text.AddMutableString(source));
        Assert.Equal("ab123", text.GetString());

        text.Set("abcd");
        Assert.False(text.AddStringPadded("efg", 5));
        Assert.Equal("abcde\0", text.GetString());
        text.Set("ab");
        // A multi-string Add fails partway: "cd" fits, "efg" is cut after "e", and "never" is not
        // written at all.
        Assert.False(text.Add("cd", "efg", "never"));
        Assert.Equal("abcde\0", text.GetString());
        text.Set("ab");
        Assert.False(text.AddIntZeroPad(1234, 5));
        // The zero-padded "01234" is cut to "0123" to fill the buffer, and the call returns false.
        Assert.Equal("ab0123", text.GetString());
        // A padded number wider than the whole capacity fails even on an empty buffer.
        Assert.False(new MutableString(4).AddFloat(0.5f, 4, 2));
        Assert.False(new MutableString(2).AddLongRightJustified(0, 3));
    }
}

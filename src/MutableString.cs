/*
 * Builds text in a preallocated char array, with idx as the write position and capacity as a hard
 * limit. Each Add method copies characters or computes digits in place through GetBase10Digit and
 * GetHexDigit, so appending strings, numbers, vectors and performance readouts creates no garbage;
 * only GetString allocates. Methods return false once text no longer fits, and composite adds
 * chain with && so the first failure stops the rest. Most finish with Terminate, which writes a
 * NUL after the content. Clear rewinds idx without erasing, and Set clears then appends.
 */
using BitCode.Performance;
using System;
using UnityEngine;

/// <summary>
/// A fixed-capacity string that works like a stringbuilder without allocating while appending.
/// </summary>
public class MutableString
{
    /// <summary>
    /// Only str[0..idx) is content; anything beyond is a terminator or stale text.
    /// </summary>
    char[] str;
    int idx;
    int capacity;
    string outputStr;


    public MutableString(int capacity)
    {
        outputStr = new String((char)0, capacity);
        str = new char[capacity];
        idx = 0;
        this.capacity = capacity;
    }

    public void Clear()
    {
        idx = 0;
    }

    public int length
    {
        get
        {
            return idx;
        }
    }

    public bool AddMutableString(MutableString mstr)
    {
        int lengthRemaining = mstr.length;
        // Caps the copy so one slot stays free for the terminator. Example: capacity 10, idx 5,
        // source length 6 copies 4 chars and ends at idx 9.
        if (idx + lengthRemaining >= (capacity-1))
        {
            lengthRemaining = capacity - idx-1;
        }

        for (int ci = 0; ci < lengthRemaining; ++ci)
        {
            str[idx++] = mstr.str[ci];
        }

        return Terminate();
    }

    /// <summary>
    /// Aims for exactly fixedLength chars: "abc" with 5 becomes "abc  ", "abcdefg" with 5 becomes
    /// "abcde".
    /// </summary>
    public bool AddStringFixed(string input, int fixedLength)
    {
        int len = input.Length;
        if (len == fixedLength)
        {
            return AddString(input);
        }
        else if (len > fixedLength)
        {
            return AddSubString(input, 0, fixedLength);
        }
        else
        {
            return AddStringPadded(input, fixedLength);
        }
    }

    public bool AddStringPadded(string input, int minLength)
    {
        int originalLength = input.Length;
        // Pads only when the whole input fit; the pad count is minLength minus the input length,
        // and none when that is negative.
        if (AddString(input))
        {
            int remainingLength = minLength - originalLength;
            for (int ci = 0; ci < remainingLength; ++ci)
            {
                if (!AddChar(' '))
                {
                    break;
                }
            }
        }
        return Terminate();
    }

    /// <summary>
    /// inputIdx starts at startIdx and copying ends when it reaches maxLength, the input's end or
    /// a NUL, so maxLength bounds the input index; with startIdx 0 it caps the chars copied.
    /// </summary>
    public bool AddSubString(string input, int startIdx, int maxLength)
    {
        int inputIdx = startIdx;
        while (idx < capacity)
        {
            if((inputIdx >= maxLength) || (inputIdx >= input.Length) || (input[inputIdx] == (char)0x0))
            {
                break;
            }
            str[idx++] = input[inputIdx++];
        }
        return Terminate();
    }

    public bool AddString(string input)
    {
        int inputIdx = 0;
        while(idx < capacity)
        {
            // Stops at the end of input or at an embedded NUL, and cuts the text when the buffer
            // fills, in which case Terminate reports false.
            if ((inputIdx >= input.Length) || (input[inputIdx] == (char)0x0))
            {
                break;
            }
            str[idx++] = input[inputIdx++];
        }
        return Terminate();
    }

    public bool AddObject(UnityEngine.Object obj)
    {
        // The object cast tests for a real null reference; the UnityEngine.Object comparison below
        // is also true for destroyed objects, which lets the two cases be told apart.
        if ((object)obj == null)
        {
            return AddString("[null]");
        }
        else if (obj == null)
        {
            return AddString("[Destroyed]");
        }
        else
        {
            return AddString("[Object ID") && AddInt(obj.GetInstanceID()) && AddString("]");
        }
    }

    /// <summary>
    /// Writes exactly eight uppercase hex digits, most significant first: 255 gives 000000FF.
    /// </summary>
    public bool AddHex(int number)
    {
        for(int ci = 0; ci < 8; ++ci)
        {
            if (idx < capacity)
            {
                str[idx++] = GetHexDigit(number, 7 - ci);
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Add a 64-bit signed base10 integer.
    /// </summary>
    public bool AddLong(long number)
    {
        // A sign slot is always written, a space for non-negative values, so number width stays
        // constant.
        if(!AddSign(number < 0))
        {
            return false;
        }
        if(number < 0)
        {
            number = -number;
        }

        // Covers number = 0 or 1
        int digits = 1;
        // Digit count from the base-10 log: 250 gives floor(2.398 + 1) = 3. Values 0 and 1 skip
        // the log, since log10 of 0 is not finite.
        if (number > 1)
        {
            digits = (int)Math.Floor(Math.Log10(number) + 1);
        }

        if (!AddLongZeroPad(number, digits))
        {
            return false;
        }
        return Terminate();
    }

    public bool AddInt(int number)
    {
        if (!AddSign(number < 0))
        {
            return false;
        }
        if (number < 0)
        {
            number = -number;
        }
        // Covers number = 0 or 1
        int digits = 1;
        if (number > 1)
        {
            digits = (int)Math.Floor(Math.Log10(number) + 1);
        }

        if(!AddIntZeroPad(number, digits))
        {
            return false;
        }
        return Terminate();
    }

    /// <summary>
    /// Prints the lowest digitCount digits with leading zeros shown as spaces: 42 with 5 gives "
    /// 42", and 12345 with 3 gives "345".
    /// </summary>
    public bool AddIntRightJustified(int number, int digitCount)
    {
        // Zero needs its own path because every digit would otherwise turn into a space: 0 with 4
        // gives "   0".
        if (number == 0)
        {
            if (!AddCharRepeated(' ', digitCount-1) || !AddChar('0'))
            {
                return false;
            }
        }
        else
        {
            bool addingSpaceNow = true;
            for (int ci = 0; ci < digitCount; ++ci)
            {
                if(idx >= capacity)
                {
                    return false;
                }
                char c = GetBase10Digit(number, digitCount-ci-1);
                if(c != '0')
                {
                    addingSpaceNow = false;
                }

                // Once a nonzero digit has appeared later zeros are kept, so 105 with 4 gives "
                // 105".
                if (addingSpaceNow)
                {
                    c = ' ';
                }
                str[idx++] = c;
            }
        }
        return Terminate();
    }

    public bool AddLongRightJustified(long number, int digitCount)
    {
        if (number == 0)
        {
            if (!AddCharRepeated(' ', digitCount - 1) || !AddChar('0'))
            {
                return false;
            }
        }
        else
        {
            bool addingSpaceNow = true;
            for (int ci = 0; ci < digitCount; ++ci)
            {
                if (idx >= capacity)
                {
                    return false;
                }
                char c = GetBase10Digit(number, digitCount - ci - 1);
                if (c != '0')
                {
                    addingSpaceNow = false;
                }

                if (addingSpaceNow)
                {
                    c = ' ';
                }
                str[idx++] = c;
            }
        }
        return Terminate();
    }

    /// <summary>
    /// Zero pad the int to the right, ex. AddIntZeroPad(26, 4) = 0026
    /// </summary>
    public bool AddIntZeroPad(int number, int digitCount)
    {
        // Each digit is taken modulo 10, so digits above digitCount are dropped: 1234 with 2 gives
        // "34".
        for (int ci = 0; ci < digitCount; ++ci)
        {
            if (idx >= capacity)
            {
                return false;
            }
            str[idx++] = GetBase10Digit(number, digitCount - ci - 1);
        }
        return Terminate();
    }

    /// <summary>
    /// Zero pad the long to the right, ex. AddLongZeroPad(26, 4) = 0026
    /// </summary>
    public bool AddLongZeroPad(long number, int digitCount)
    {
        for (int ci = 0; ci < digitCount; ++ci)
        {
            if (idx >= capacity)
            {
                return false;
            }
            str[idx++] = GetBase10Digit(number, digitCount - ci - 1);
        }
        return Terminate();
    }

    public bool AddCharRepeated(char c, int repeat)
    {
        for(int ci = 0; ci < repeat; ++ci)
        {
            if(!AddChar(c))
            {
                return false;
            }
        }
        return true;
    }

    public bool AddChar(char c)
    {
        if(idx >= capacity)
        {
            return false;
        }
        str[idx++] = c;
        return true;
    }

    public bool AddSign(bool isNegative)
    {
        if(idx >= capacity)
        {
            return false;
        }
        if(isNegative)
        {
            str[idx++] = '-';
        }
        else
        {
            str[idx++] = ' ';
        }
        return true;
    }

    public bool AddFloat(float f, int digitsInteger, int digitsFraction)
    {
        if(!AddSign(f < 0))
        {
            return false;
        }
        if(f < 0)
        {
            f = -f;
        }

        // Example: -3.14159 with 4 and 2 writes "-", then "   3", ".", and round(0.14159 × 100) =
        // 14, giving "-   3.14".
        int integerPart = (int)f;
        float floatPart = f - integerPart;
        // fractionScale is 10 to the power digitsFraction.
        int fractionScale = Mathf.CeilToInt(Mathf.Pow(10, digitsFraction));
        int fPart = Mathf.RoundToInt(floatPart * fractionScale);
        // A fraction that rounds up to fractionScale carries into the integer part: 2.999 with 2
        // gives 3.00.
        integerPart += fPart / fractionScale;
        fPart %= fractionScale;

        return AddIntRightJustified(integerPart, digitsInteger) && AddString(".") && AddIntZeroPad(fPart, digitsFraction);
    }

    public bool AddDouble(double d, int digitsInteger, int digitsFraction)
    {
        if (!AddSign(d < 0))
        {
            return false;
        }
        if (d < 0)
        {
            d = -d;
        }

        int integerPart = (int)d;
        // The fractional part is taken in float precision before scaling.
        float floatPart = (float)d - integerPart;
        int fractionScale = Mathf.CeilToInt(Mathf.Pow(10, digitsFraction));
        int fPart = Mathf.RoundToInt(floatPart * fractionScale);
        // Same carry into the integer part as in AddFloat.
        integerPart += fPart / fractionScale;
        fPart %= fractionScale;

        return AddIntRightJustified(integerPart, digitsInteger) && AddString(".") && AddIntZeroPad(fPart, digitsFraction);
    }

    #region Add overloads

    public bool AddVector2(Vector2 v)
    {
        // Each component gets a sign slot, four integer and two fraction digits: (1.5, -2) becomes
        // "(    1.50, -   2.00)".
        return AddString("(") && AddFloat(v.x, 4, 2) && AddString(", ") && AddFloat(v.y, 4, 2) && AddString(")");
    }

    public bool AddVector3(Vector3 v)
    {
        return AddString("(") && AddFloat(v.x, 4, 2) && AddString(", ") && AddFloat(v.y, 4, 2) && AddString(", ") && AddFloat(v.z, 4, 2) && AddString(")");
    }

    /// <summary>
    /// Appends into the left operand and returns that same instance, so no new object is made;
    /// AddString's result is discarded, so overflow goes unreported.
    /// </summary>
    public static MutableString operator +(MutableString mstr, string s)
    {
        mstr.AddString(s);
        return mstr;
    }

    public bool Set(string s0)
    {
        Clear();
        return AddString(s0);
    }

    public bool Add(string s0)
    {
        return AddString(s0);
    }

    public bool Add(string s0, float s1)
    {
        return AddString(s0) && AddFloat(s1, 4, 2);
    }

    public bool Add(string s0, int s1)
    {
        return AddString(s0) && AddInt(s1);
    }

    public bool Add(string s0, Resolution reso)
    {
        // For s0 "Res:" at 1920 by 1080 and 60 Hz this gives "Res: 1920 x 1080 @  60.00000", each
        // number led by its sign space.
        return AddString(s0) && AddInt(reso.width) && AddString(" x") && AddInt(reso.height) && AddString(" @") && AddFloat(reso.refreshRate, 3, 5);
    }

    public bool Add(string s0, string s1, string s2)
    {
        return AddString(s0) && AddString(s1) && AddString(s2);
    }

    public bool Add(string s0, string s1, string s2, string s3)
    {
        return AddString(s0) && AddString(s1) && AddString(s2) && AddString(s3);
    }

    public bool Add(string s0, IPerformanceCounter<double, double> performanceCounter, bool includeAverage = false, bool includeMinMax = false)
    {
        // An empty counter prints "???" rather than reading Current.
        if(performanceCounter.Count == 0)
        {
            return AddString(s0) && AddString("???");
        }
        else
        {
            bool ret = AddString(s0) && AddDouble(performanceCounter.Current, 4, 2);
            if (includeAverage)
            {
                // With &= each later segment is still appended after an earlier failure; only the
                // results are combined.
                ret &= AddString(", ave") && AddDouble(performanceCounter.Average, 4, 2);
            }
            if (includeMinMax)
            {
                ret &= AddString(" (") && AddDouble(performanceCounter.Min, 4, 2) && AddString(",") && AddDouble(performanceCounter.Max, 4, 2) && AddString(")");
            }
            return ret;
        }
    }
    #endregion

    public char GetChar(int i)
    {
        // Indexes below capacity but past length return leftover chars; anything at or past
        // capacity gives '@'.
        if(i < capacity)
        {
            return str[i];
        }
        return '@';
    }

    public string GetString()
    {
        // Allocates a new string on each call from the first length chars, excluding the
        // terminator.
        return new string(str, 0, length);
    }

    char GetHexDigit(int num, int n)
    {
        // Divides the bits, read unsigned, by 16 to the power n and keeps the low hex digit; 0x30
        // is '0' and 0x41 is 'A'.
        int div = (int)Mathf.Pow(16, n);
        uint digit = (uint)num / (uint)div;
        digit = digit % 16;
        if (digit < 10)
        {
            return (char)(0x30 + digit);
        }
        else
        {
            return (char)(0x41 + digit - 10);
        }
    }

    char GetBase10Digit(long num, int n)
    {
        long div = (long) Math.Pow(10, n);
        long digit = (num / div);
        digit %= 10;
        return (char)(0x30 + digit);
    }

    /// <summary>
    /// Same scheme in base 10: digit 1 of 250 is (250 / 10) % 10 = 5.
    /// </summary>
    char GetBase10Digit(int num, int n)
    {
        int div = (int)Mathf.Pow(10, n);
        int digit = (num / div);
        digit %= 10;
        return (char)(0x30 + digit);
    }

    bool Terminate()
    {
        // When idx has reached capacity there is no slot after the content, so the last slot is
        // set to NUL and false tells the caller the text was cut.
        if (idx < capacity)
        {
            str[idx] = (char)0x0;
            return true;
        }
        else
        {
            str[capacity - 1] = '\0';
            return false;
        }
    }
}

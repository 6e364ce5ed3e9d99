/*
 * Caches each enum type's names keyed by their int values, built once by the static constructor on
 * first use of EnumNames<T>. GetName returns null for a value with no name, and for duplicate
 * values the later name overwrites the earlier.
 */
using System;

public class EnumNames<T> where T : Enum
{
    private EnumNames() { }
    private static DictionaryNoAlloc<string> enumToNames;

    public static string GetName(int enumValue)
    {
        return enumToNames.GetValue(enumValue);
    }

    public static string[] GetNamesReadOnly()
    {
        // Returns the backing array itself, so writing into it changes every later lookup.
        return enumToNames.values;
    }

    public static int[] GetKeysReadOnly()
    {
        return enumToNames.keys;
    }

    static EnumNames()
    {
        int[] enumValues = (int[]) Enum.GetValues(typeof(T));
        string[] names = Enum.GetNames(typeof(T));
        int count = enumValues.Length;
        enumToNames = new DictionaryNoAlloc<string>(count);
        for (int ci = 0; ci < count; ++ci)
        {
            enumToNames.TryAdd(enumValues[ci], names[ci]);
        }
    }
}

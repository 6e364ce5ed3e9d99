/*
 * A running measurement that MutableString can print: how many samples it holds, the latest, their
 * average, and the lowest and highest. A caller of the library hands in its own counter.
 */
namespace BitCode.Performance
{
    public interface IPerformanceCounter<TValue, TAverage>
    {
        int Count { get; }
        TValue Current { get; }
        TAverage Average { get; }
        TValue Min { get; }
        TValue Max { get; }
    }
}

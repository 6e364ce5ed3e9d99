/*
 * A stand-in for Unity's engine: the namespace UnityEngine.Events, which src/ names in a using.
 */
namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

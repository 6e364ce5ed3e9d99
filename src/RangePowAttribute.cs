/*
 * Property attribute storing min, max and pow exactly as passed to its constructor.
 */
using UnityEngine;

public class RangePowAttribute : PropertyAttribute
{
    public float min;
    public float max;
    public float pow;

    public RangePowAttribute(float min, float max, float pow)
    {
        this.min = min;
        this.max = max;
        this.pow = pow;
    }
}

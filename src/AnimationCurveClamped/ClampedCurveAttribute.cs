/*
 * Declares a property attribute that stores a rectangular range as a Unity Rect, built either from
 * a size measured from the origin or from explicit minimum and maximum corners, plus an optional
 * screen height.
 */
using UnityEngine;
using UnityEngine.Events;

namespace AnimationCurveClamped
{
    public class ClampedCurveAttribute : PropertyAttribute
    {
        public Rect boundsRect;
        /// <summary>
        /// Stays at -1 unless one of the two constructors taking screenHeight sets it.
        /// </summary>
        public float screenHeight = -1f;
        public ClampedCurveAttribute()                                                                                                                  { boundsRect = new(0f, 0f, 1f, 1f); }
        public ClampedCurveAttribute(float x, float y)                                                                                                  { boundsRect = new(0f, 0f,       x,       y); }
        public ClampedCurveAttribute(float x, float y, float screenHeight)                                                                              { boundsRect = new(0f, 0f, x, y); this.screenHeight = screenHeight; }
        /// <summary>
        /// Converts corners to origin and size: (-1, 0, 2, 5) gives x -1, y 0, width 3, height 5.
        /// </summary>
        public ClampedCurveAttribute(float xMin, float yMin, float xMax, float yMax)                                                                    { boundsRect = new(xMin, yMin, xMax - xMin, yMax - yMin); }
        public ClampedCurveAttribute(float xMin, float yMin, float xMax, float yMax, float screenHeight)                                                { boundsRect = new(xMin, yMin, xMax - xMin, yMax - yMin); this.screenHeight = screenHeight; }
    }
}

/*
 * Property attribute naming a field and an optional value; Reverse is set by neither constructor,
 * only by assignment.
 */
using UnityEngine;

namespace Geometric
{
    public class VisibleIfAttribute : PropertyAttribute
    {
        public string Field;
        public object Value;
        public bool Reverse;

        public VisibleIfAttribute(string field, object value)
        {
            this.Field = field;
            this.Value = value;
        }

        public VisibleIfAttribute(string field)
            : this(field, null)
        {
        }
    }
}

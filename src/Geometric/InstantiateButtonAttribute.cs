/*
 * Property attribute with an optional root property name whose Match override accepts only
 * Component or GameObject instances and rejects null.
 */
using UnityEngine;

namespace Geometric
{
    public class InstantiateButtonAttribute : PropertyAttribute
    {
        public string RootProperty { get; set; }

        public InstantiateButtonAttribute() { }

        public InstantiateButtonAttribute(string rootProperty)
        {
            RootProperty = rootProperty;
        }

        public override bool Match(object obj)
        {
            return obj is Component || obj is GameObject;
        }
    }
}

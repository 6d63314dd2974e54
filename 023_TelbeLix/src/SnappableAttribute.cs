/*
 * Declares an empty marker attribute, usable at most once per class.
 */
using System;

namespace TelbeLix
{
    [AttributeUsage(
        AttributeTargets.Class,
        AllowMultiple = false)]
    internal class SnappableAttribute : Attribute
    {
        public SnappableAttribute()
        {
        }
    }
}

/*
 * Defines a small class hierarchy in which every class only carries one Int32 given to its
 * constructor; the subclasses add no members, so their runtime type is the only thing that tells
 * them apart.
 */
using System;

namespace Symbol.Marshaller
{
    public abstract class Accessor
    {
        protected Int32 m_i;
        public Accessor(Int32 i) { m_i = i; }
        /// <summary>
        /// Returns the stored constructor value unchanged; no class here overrides it.
        /// </summary>
        public virtual Int32 i { get { return m_i; } }
    }
    public class UintAccessor : Accessor
    {
        public UintAccessor(Int32 i) : base(i) { }
    }
    public class BoolAccessor : Accessor
    {
        public BoolAccessor(Int32 i) : base(i) { }
    }
    public class ObjectAccessor : Accessor
    {
        public ObjectAccessor(Int32 i) : base(i) { }
    }
    public class StringObjectAccessor : ObjectAccessor
    {
        public StringObjectAccessor(Int32 i) : base(i) { }
    }
    public class UintObjectAccessor : ObjectAccessor
    {
        public UintObjectAccessor(Int32 i) : base(i) { }
    }
    public class FloatObjectAccessor : ObjectAccessor
    {
        public FloatObjectAccessor(Int32 i) : base(i) { }
    }
}

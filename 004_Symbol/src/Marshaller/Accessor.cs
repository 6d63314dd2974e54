/*
 * Index keys for Accessable's indexers. Each key wraps one int, and its class alone chooses the
 * indexer: UintAccessor and BoolAccessor reach dword slots past m_nOffset, while ObjectAccessor
 * and its String, Uint and Float kinds reach object slots and cast them.
 */
namespace Symbol.Marshaller
{
	public abstract class Accessor 
	{
		protected int m_i;
		public Accessor(int i)
		{
			m_i = i;
		}		

		public virtual int i { get { return m_i; } }
	}

	public class UintAccessor:Accessor
	{
		public UintAccessor(int i) : base(i)
		{ }
	}

	public class BoolAccessor:Accessor
	{
		public BoolAccessor(int i) : base(i)
		{ }
	}

	public class ObjectAccessor:Accessor
	{
		public ObjectAccessor(int i) : base(i)
		{ }
	}

	// Object Accessor types (these are used with the Array keys)
	public class StringObjectAccessor:ObjectAccessor
	{
		public StringObjectAccessor(int i) : base(i)
		{ }
	}

	public class UintObjectAccessor:ObjectAccessor
	{
		public UintObjectAccessor(int i) : base(i)
		{ }
	}
	public class FloatObjectAccessor:ObjectAccessor
	{
		public FloatObjectAccessor(int i) : base(i)
		{ }
	}
}

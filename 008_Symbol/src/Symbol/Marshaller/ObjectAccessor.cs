namespace Symbol.Marshaller
{
	#region Accessor Classes
	/// <summary>
	/// Abstract class for a generic property accessor.
	/// </summary>
	abstract public class Accessor
	{
		/// <summary>
		/// The property index this accessor stands for; it is fixed at construction and exposed
		/// read-only through i.
		/// </summary>
		protected int m_i;

		public Accessor( int i )
		{
			m_i = i;
		}

		/// <summary>
		/// Virtual so subclasses can map the stored index to a different value when needed.
		/// </summary>
		public virtual int i
		{
			get
			{
				return m_i;
			}
		}
	}

	/// <summary>
	/// An accessor class to be used to set/get uint type property values.
	/// </summary>
	public class UintAccessor : Accessor
	{
		/// <summary>
		/// The subclasses add no behaviour; only the type tells the marshaller which value type the
		/// index refers to.
		/// </summary>
		public UintAccessor( int i ) : base( i )
		{
		}
	}

	/// <summary>
	/// An accessor class to be used to set/get bool type property values.
	/// </summary>
	public class BoolAccessor : Accessor
	{
		public BoolAccessor( int i ) : base( i )
		{
		}
	}

	/// <summary>
	/// An accessor class to be used to get configuration data objects.
	/// </summary>
	public class ObjectAccessor : Accessor
	{
		public ObjectAccessor( int i ) : base( i )
		{
		}
	}

	/// <summary>
	/// An accessor class to be used to get string type configuration data objects.
	/// </summary>
	public class StringObjectAccessor : ObjectAccessor
	{
		public StringObjectAccessor( int i ) : base( i )
		{
		}
	}

	/// <summary>
	/// An accessor class to be used to get uint type configuration data objects.
	/// </summary>
	public class UintObjectAccessor : ObjectAccessor
	{
		public UintObjectAccessor( int i ) : base( i )
		{
		}
	}

	/// <summary>
	/// An accessor class to be used to get float type configuration data objects.
	/// </summary>
	public class FloatObjectAccessor : ObjectAccessor
	{
		public FloatObjectAccessor( int i ) : base( i )
		{
		}
	}
	#endregion
}

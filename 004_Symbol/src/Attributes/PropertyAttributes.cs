using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Symbol.Attributes
{
    /// <summary>
    /// Use to specify a property name. Use with C# attribute flags. 
    /// If the property refers to an enum type as well as a help type,
    /// that you can arrange the names to correspond with the enum.
    /// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false) ]
	public class PropertyNameAttribute : System.Attribute
	{
        private string m_s;
        private string m_srb;
        private bool m_bOptional;

        /// <summary>
        /// Construct a C# attribute with a name.
        /// </summary>
        /// <param name="s">Name of property</param>
		public PropertyNameAttribute(string s)
		{
			m_s = s;
            m_bOptional = false;
            m_srb = null;
        }

        /// <summary>
        /// Construct a C# attribute with a name an boolean flag of optional
        /// </summary>
        /// <param name="s">Name of property</param>
        /// <param name="b">True if User can optionally collapse the property in the treeview.</param>
		public PropertyNameAttribute(string s, bool b)
		{
			m_s = s;
            m_bOptional = b;
            m_srb = null;
        }

        /// <summary>
        /// Construct a C# attribute with a name an a resource bundle string name.
        /// </summary>
        /// <param name="s">Name of property</param>
        /// <param name="srb">Loopup in the string resource bundle to locate the name of the property for the UI</param>
        public PropertyNameAttribute(string s, string srb)
        {
            m_s = s;
            m_srb = srb;
            m_bOptional = false;
        }

        /// <summary>
        ///  Construct a C# attribute with a name an optional boolean flag and a resource bundle string name.
        /// </summary>
        /// <param name="s">Name of property</param>
        /// <param name="b">True if User can optionally collapse the property in the treeview.</param>
        /// <param name="srb">Loopup in the string resource bundle to locate the name of the property for the UI</param>
        public PropertyNameAttribute(string s, string srb, bool b)
        {
            m_s = s;
            m_srb = srb;
            m_bOptional = b;
        }

		/// <summary>
		/// Access to String member
		/// </summary>
        public string s
        {
            get 
            {
                // When a resource name is given, the display name is looked up on every read;
                // otherwise the plain name is returned.
                if (m_srb != null)
                {
                    return Symbol.Resources.GetString(m_s, m_srb);
                }
                return m_s;
            }
        }

        /// <summary>
        /// Access to Optional member
        /// </summary>
        public bool IsOptional
        {
            get { return m_bOptional; }
        }
	}

    /// <summary>
    /// Use to specify a short helpful information about the property.
    /// This would be your own text.
    /// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false) ]
	public class HelpTextAttribute : System.Attribute
	{
        private string m_s;

        /// <summary>
        /// Construct a C# attribute with a book resource string.
        /// </summary>
        /// <param name="s">Resource String</param>
		public HelpTextAttribute(string s)
		{
			m_s = s;
		}
        /// <summary>
        /// Access to String member
        /// </summary>
		public string s { get { return m_s; } }
	}

    /// <summary>
	/// Describes the underlying .NET type for this property. Explicitly declare Type.
    /// If the property is an Enum, use typeof(myenum).
    /// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false) ]
	public class PropertyTypeAttribute : System.Attribute
	{
        private Type    m_t;
        private string  m_s;

        /// <summary>
        /// Type of C# attribute.
        /// </summary>
        /// <param name="t">Type Identifier</param>
        /// <param name="s">String of matching type</param>
		public PropertyTypeAttribute(Type t, string s)
		{
            m_t = t;
            m_s = s;
		}

        /// <summary>
        /// Access Type member
        /// 
        /// </summary>
        public Type t { get { return m_t; } }
        /// <summary>
        /// Access String member
        /// 
        /// </summary>
        public string s { get { return m_s; } }

        /// <summary>
        /// If enumeration type, return true
        /// 
        /// </summary>
        public bool IsEnum { get { return t.IsEnum; } }
        /// <summary>
        /// If a true uint, or CLSCompliant uint then true
        /// 
        /// </summary>
        public bool IsUint
		{
			get
			{
                // Enums count as both uint and int here, so either numeric path accepts them.
                if (t.IsEnum)
				{
					return true;
				}
                if (t.Equals(typeof(uint)))	// make sure is CLSCompliant at time of destination cast
				{
					return true;
				}
				return false;
			}
		}
        /// <summary>
        /// If a true int, or CLSCompliant int then true
        /// 
        /// </summary>
        public bool IsInt
        {
            get
            {
                if (t.IsEnum)
                {
                    return true;
                }
                if (t.Equals(typeof(int)))  // make sure is CLSCompliant at time of destination cast
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// If a boolean, return true
        /// </summary>
		public bool IsBool
		{
			get
			{
                if (t.Equals(typeof(bool)))
				{
					return true;
				}
				return false;
			}
		}
        /// <summary>
        /// If a string, return true
        /// 
        /// </summary>
		public bool IsString
		{
			get
			{
                return t.Equals(typeof(string));
			}
		}
        /// <summary>
        /// If a boolean-uint-enum-int-string, then return true
        /// </summary>
		public bool IsValue
		{
			get
			{
				// The non-short-circuit OR evaluates every check, so t must not be null.
				return IsUint | IsBool | IsString | IsInt;
			}
		}
	};

    /// <summary>
    /// True indicates that the property is read-only. The property's treeview leaf
    /// is not a postfix, meaning the property does NOT have a ":" appended to its name.
    /// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false) ]
	public class PropertyReadOnlyAttribute : System.Attribute
	{
        private bool m_bReadOnly = false;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="b">True/False for read-only</param>
		public PropertyReadOnlyAttribute(bool b)
		{
			m_bReadOnly = b;
		}

        /// <summary>
        /// 
        /// </summary>
        public bool IsReadOnly { get { return m_bReadOnly; } }
	}

    /// <summary>
    /// Use to specify a minimum and maximum value for when Itype=custom. When using the
    /// property with Itype=Range, then you need to specify the inc member of the
    /// attribute as well. The standard would be 1. So that when the user can select any
    /// value from min to max, with an increment of inc.
    /// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=false) ]
	public class PropertyRangeAttribute : System.Attribute
	{
		private int	m_min;
		private int	m_max;
		private int	m_inc;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="min">earliest iterator</param>
        /// <param name="max">highest iterator</param>
		public PropertyRangeAttribute(int min, int max)
		{
            m_min = min;	//! minimum
            m_max = max;	//! maximum
            // With this constructor the step is 1, so every integer from min to max is a
            // selectable value.
            m_inc = 1;              //! display increment
		}
        /// <summary>
        /// Initialize constructor for property range attribute class
        /// </summary>
        /// <param name="min">earliest iterator</param>
        /// <param name="max">highest iterator</param>
        /// <param name="inc">range between values</param>
        public PropertyRangeAttribute(int min, int max, int inc)
        {
            m_min = min;	//! minimum
            m_max = max;	//! maximum
            m_inc = inc;	//! display increment
        }

        /// <summary>
        /// Access Minimum member
        /// </summary>
        public int min { get { return m_min; } }

        /// <summary>
        /// Access Maximum member
        /// </summary>
		public int max { get { return m_max; } }

        /// <summary>
        /// Access inc member
        /// </summary>
        public int inc { get { return m_inc; } }
	}

    /// <summary>
    /// If the type of a property is a class, you need to specify the class type, its listed node 
    /// name label, and an index that lets the property base what (singletons) to use as data
    /// source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple=false) ]
	public class PropertyClassAttribute : System.Attribute
	{
        private Type    m_t;
        private string  m_s;
        private int     m_i;

        /// <summary>
        /// Construct private class type through type and strnig name, with an idefinable index value
        /// </summary>
        /// <param name="t">Type of the class</param>
        /// <param name="s">String name of instanciated class</param>
        /// <param name="i">Value of index for the class</param>
        public PropertyClassAttribute(Type t, string s, int i)
		{
            m_t = t;
            m_s = s;
			m_i = i;
		}

        /// <summary>
        /// Construct private class type through type and strnig name
        /// </summary>
        /// <param name="t">Type of the class</param>
        /// <param name="s">String name of instanciated class</param>
        public PropertyClassAttribute(Type t, string s)
        {
            m_t = t;
            m_s = s;
            m_i = 0;
        }

        /// <summary>
        /// Access Type member
        /// </summary>
        public Type t { get { return m_t; } }
        /// <summary>
        /// Access String member
        /// </summary>
        public string s { get { return m_s; } }
        /// <summary>
        /// Access Index member
        /// </summary>
        public int i { get { return m_i; } }
	}
  
    /// <summary>
    /// If the type of a property is an enum, then you need to specify the different values and
    /// labels of the enum. 
    /// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple=true) ]
	public class PropertyValueAttribute : System.Attribute, IComparable
	{
        private string m_s;
        private int    m_n;
        private object m_o;

        /// <summary>
        /// Create an attribute with the name and value pair
        /// </summary>
        /// <param name="s">Name of attribute</param>
        /// <param name="o">Value of the attribute</param>
		public PropertyValueAttribute(string s, object o)
		{
			m_s = s;
			m_o = o;

            // Values that cannot convert to Int32 leave n at 0, so several such entries compare as
            // equal and cannot be told apart by GetIndex.
            try
            {
                m_n = Convert.ToInt32(o);
            }
            catch
            {
                
            }
		}

        /// <summary>
        /// Access String member
        /// </summary>
		public string s { get { return m_s; } }


        /// <summary>
        /// Access Integer Value member
        /// </summary>
        public int n { get { return m_n; } }
        /// <summary>
        /// Access Object Value member
        /// </summary>
        public object o { get { return m_o; } }

		//IComparable implementation
		public int CompareTo(object o)
		{			
			// Throws InvalidCastException when compared with anything that is not a
			// PropertyValueAttribute. Ordering uses only n.
			PropertyValueAttribute comp = (PropertyValueAttribute)o;
			if(this.n < comp.n)
			{
				return(-1);
			}
			else if(this.n > comp.n)
			{
				return(1);
			}
			else
			{
				return(0);
			}
		}
	}

    /// <summary>
    /// This class derives from C# attributes to implement the Properties for the API.
    /// All Property attributes are placed on the C# property and are used to name the UI
    /// string names, used to extract the specific attribute from the system etc.
    /// </summary>
	public class PropertyAttribute
	{
        internal PropertyNameAttribute      m_Name;
        internal HelpTextAttribute          m_Help;
        internal PropertyTypeAttribute      m_Type;
        internal PropertyReadOnlyAttribute  m_ReadOnly;
        internal PropertyValueAttribute[]   m_ValueList;
        internal string[]                   m_ValueStringList;
        internal PropertyRangeAttribute     m_ValueRange;
        internal PropertyClassAttribute     m_SubClass;
        internal PropertyInfo               m_PropertyInfo;
        /// <summary>
        /// Owner is the default instance used by the parameterless Get/Set overloads.
        /// </summary>
        internal API                        m_owner;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="o">owner API</param>
        public PropertyAttribute(API o)
        {
            //! Initialize our members
            m_Name = null;			
            m_Help = null;
            m_Type = null;
            m_ReadOnly = null;
            m_ValueList = null;
            m_ValueStringList = null;
            m_ValueRange = null;
            m_SubClass = null;
            m_PropertyInfo = null;
            m_owner = o;
        }

        /// <summary>
        /// Access API member
        /// </summary>
        public API Owner
        {
            get { return m_owner; }
        }

        /// <summary>
        /// Access C# PropertyInfo member
        /// </summary>
        public PropertyInfo PropInfo
        {
            get { return m_PropertyInfo; }
        }

        /// <summary>
        /// Access name of C# Attribute
        /// </summary>
        public PropertyNameAttribute Name
        {
            get { return m_Name; }
        }
        /// <summary>
        /// Access Help member
        /// </summary>
        public HelpTextAttribute Help
        {
            get { return m_Help; }
        }
        /// <summary>
        /// Access type of C# attribute
        /// </summary>
        public PropertyTypeAttribute Type
        {
            get { return m_Type; }
        }
        /// <summary>
        /// Access Read-Only member
        /// </summary>
        public PropertyReadOnlyAttribute ReadOnly
        {
            get { return m_ReadOnly; }
        }
        /// <summary>
        /// Access Range of values the C# attribute will equal
        /// </summary>
        public PropertyRangeAttribute ValueRange
        {
            get { return m_ValueRange; }
        }
        /// <summary>
        /// Access SubClass member
        /// </summary>
        public PropertyClassAttribute SubClass
        {
            get { return m_SubClass; }
        }
        /// <summary>
        /// Access to array of PropertyValueAttribute objects
        /// </summary>
        public PropertyValueAttribute[] ValueList
        {
            get { return m_ValueList; }
        }

        /// <summary>
        /// Build the list of Strings that can be establish that the C# attribute equal
        /// </summary>
        public string[] ValueStrings
        {
            get
            {
                //! If null and not a value list, build it
                if((HasValueList==true) && (m_ValueStringList == null))
                {
                    m_ValueStringList = new string[ValueList.Length];
                    for(int i=0; i<ValueList.Length; i++)
                    {
                        m_ValueStringList[i] = ValueList[i].s;
                    }
                }
                return m_ValueStringList;
            }
        }

        /// <summary>
        /// Access uint member
        /// </summary>
		public bool IsUint
		{
			get
			{
                //! If type info is null, then return false
                if(m_Type == null)
				{
					return false;
				}
                return m_Type.IsUint;
			}
		}
        /// <summary>
        /// Access int member
        /// </summary>
        public bool IsInt
        {
            get
            {
                //! If type info is null, then return false
                if (m_Type == null)
                {
                    return false;
                }
                return m_Type.IsInt;
            }
        }
        /// <summary>
        /// Access enum member
        /// </summary>
		public bool IsEnum
		{
			get
			{
                //! If type info is null, then return false
                if(m_Type == null)
				{
					return false;
				}
                return m_Type.IsEnum;
			}
		}
        /// <summary>
        /// Access bool member
        /// </summary>
		public bool IsBool
		{
			get
			{
                //! If type info is null, then return false
                if(m_Type == null)
				{
					return false;
				}
                return m_Type.IsBool;
			}
		}
        /// <summary>
        /// Access string member
        /// </summary>
		public bool IsString
		{
			get
			{
                //! If type info is null, then return false
                if(m_Type == null)
				{
					return false;
				}
                return m_Type.IsString;
			}
		}
        /// <summary>
        /// Access IsReadOnly member
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                //! If read only info is null, then return false
                if (m_ReadOnly == null)
                {
                    return false;
                }
                return m_ReadOnly.IsReadOnly;
            }
        }
        /// <summary>
        /// Access iValue member
        /// </summary>
        public bool IsValue
        {
            get
            {
                //! If type info is null, then return false
                if (m_Type == null)
                {
                    return false;
                }
                return m_Type.IsValue;
            }
        }
        /// <summary>
        /// Access IsClasss member
        /// </summary>
		public bool IsClass
		{
			get
			{
                //! Check if we are type class by checking for C# attribute
                if(m_SubClass == null)
				{
					return false;
				}
                return true;
			}
		}
        /// <summary>
        /// Access HasHelp member
        /// </summary>
        public bool HasHelp
        {
            get
            {
                //! Check if we are type help by checking for C# attribute
                if (m_Help == null)
                {
                    return false;
                }
                return true;

            }
        }
        /// <summary>
        /// Access HasStringValues member
        /// </summary>
        public bool HasValueStrings
        {
            get
            {
                //! Check if we are type help string by checking for C# attribute list
                if (ValueStrings == null)
                {
                    return false;
                }
                return true;

            }
        }
        /// <summary>
        /// Access HasListValues
        /// </summary>
        public bool HasValueList
        {
            get
            {
                //! Check if we are type having a string list by checking for C# attribute
                if (ValueList == null)
                {
                    return false;
                }
                return true;

            }
        }

        /// <summary>
        /// Get a property value and return it.
        /// </summary>
        public int GetIndex()
        {
            return GetIndex(m_owner);
        }

        /// <summary>
        /// Get int, bool, or enum value of index for a type and return it.
        /// </summary>
        /// <param name="a">Property value to convert to index</param>
        public int GetIndex(API a)
        {
            // Only numeric and bool properties map to an index; others return -1.
            if( !(IsUint | IsBool| IsInt) )
			{
				return -1;
			}

            //! Get property value, or default to 0 if none exist
            int nTmpVal = GetInt(a);

            //! If value list, for enums do this
            if (m_ValueList != null)
            {
                // With a value list, the index is the position of the first entry whose n matches
                // the current value.
                for (int i = 0; i < m_ValueList.Length; i++)
                {
                    if (m_ValueList[i].n == nTmpVal)
                    {
                        return i;
                    }
                }

                // An unmatched value throws in debug mode; otherwise it falls back to the first
                // entry.
                if (Options.DebugMode == true)
                {
                    throw new Symbol.Exceptions.DebugModeUnsupportedEnumValue("GetIndex", nTmpVal);
                }

                return 0;
            }
 
            //! If value range, for custom types do this
            if (m_ValueRange != null)
            {
                // Maps a value to its step position, e.g. min 10, inc 5 and value 25 give index 3.
                // Integer division truncates off-step values, and inc must not be 0.
                nTmpVal = (nTmpVal - m_ValueRange.min) / m_ValueRange.inc;
            }

            return nTmpVal;
        }

        /// <summary>
        /// Get a C# property attribute value and return it.
        /// </summary>
        [CLSCompliant(false)]
        public uint GetUint()
        {
            return GetUint(m_owner);
        }

        /// <summary>
        /// Get a C# property attribute value and return it.
        /// </summary>
        /// <param name="a"></param>
        [CLSCompliant(false)]
        public uint GetUint( API a )
		{
            object oValue = null;
            try
            {
                //! Query the variable via reflection
                oValue = m_PropertyInfo.GetValue(a, null);
            }
            catch
            {
            }
            uint n = 0;	// default value
            if(oValue != null)
			{
                try
                {
                    //! Convert value to object and return
                    n = Convert.ToUInt32( oValue );
                }
                catch( Exception e )
                {
                    // A failed conversion shows a message box on the UI thread and still returns
                    // 0.
                    MessageBox.Show(e.ToString(), "GetUint");
                }
            }

            return (n);
		}

        /// <summary>
        /// Get a C# property attribute value and return it.
        /// </summary>
        public int GetInt()
        {
            return GetInt(m_owner);
        }

        /// <summary>
        /// Get a C# property attribute value and return it.
        /// </summary>
        /// <param name="a"></param>
        public int GetInt(API a)
        {
            object oValue = null;
            try
            {
                //! Query the variable via reflection
                oValue = m_PropertyInfo.GetValue(a, null);
            }
            catch
            {
            }
            int n = 0;	// default value
            if (oValue != null)
            {
                try
                {
                    //! Convert value to object and return
                    n = Convert.ToInt32(oValue);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "GetInt");
                }
            }

            return (n);
        }

        /// <summary>
        /// Get a C# property attribute value and return it.
        /// </summary>
        public bool GetBool()
        {
            return GetBool(m_owner);
        }

        /// <summary>
        /// Get a C# property attribute value and return it.
        /// </summary>
        /// <param name="a">API Object</param>
        public bool GetBool(API a)
		{
            object oValue = null;
            bool b = false;	// default value
            try
            {
                //! Query the variable via reflection
                oValue = m_PropertyInfo.GetValue(a, null);
            }
            catch
            {
            }
            if(oValue != null)
			{
                try
                {
                    //! Convert value to bool and return
                    b = (bool)oValue;
                }
                catch( Exception e )
                {
                    MessageBox.Show(e.ToString(), "GetBool");
                }
            }
            return b;
		}
        /// <summary>
        /// Get a C# property attribute value and return it
        /// </summary>
        public string GetString()
        {
            return GetString(m_owner);
        }

        /// <summary>
        /// Get a C# property attribute value and return it
        /// </summary>
        /// <param name="a">API Object</param>
        public string GetString( API a )
		{
            // Unlike the numeric getters, reflection errors here propagate to the caller.
            object oValue = m_PropertyInfo.GetValue(a, null);
            string s = null;	// default value
            if(oValue != null)
			{
				try
				{
                    //! Convert value to a string and return
                    s = Convert.ToString(oValue);
				}
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "GetString");
                }
			}
            return s;
		}
        /// <summary>
        /// Get a C# property attribute value and return it
        /// </summary>
        public API  GetSubClass()
        {
            return GetSubClass(m_owner);
        }
        /// <summary>
        /// Get a C# property attribute value and return it
        /// </summary>
        /// <param name="a">API Object</param>
        public API  GetSubClass(API a)
		{
            // Reflection errors here also propagate; only a failed cast to API is caught.
            object oValue = m_PropertyInfo.GetValue(a, null);
            API p = null;	// default value
            if(oValue != null)
			{
				try
				{
                    //! Convert object to class object and return
                    p = (API)oValue;
				}
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "subclass");
                }
			}
            return p;
		}

        /// <summary>
        /// Set a C# property attribute value and return it
        /// </summary>
        /// <param name="i">Set an index value</param>
        public void SetIndex( int i )
		{
            SetIndex(m_owner, i);
		}

        /// <summary>
        /// Set a C# property attribute value and return it
        /// </summary>
        /// <param name="a">API Object</param>
        /// <param name="i">Set an index value</param>
        public void SetIndex( API a, int i )
		{
			if( !(IsUint | IsBool | IsInt) )
			{
				return;
			}

            //! If a value list, we are working on enumerated types
            if (m_ValueList != null && m_ValueList[i].o!=null)
            {
                SetValue(a, m_ValueList[i].o);
                return;
            }
            //! If a value range, we are working on custom types
            int nTmpVal = i;

            if (m_ValueRange != null)
            {
                // This is the inverse of GetIndex, e.g. min 10, inc 5 and index 3 set 25.
                nTmpVal = ValueRange.min + i * ValueRange.inc;
            }

            if (m_PropertyInfo.PropertyType == typeof(bool))
            {
                SetValue(a, nTmpVal != 0);
            }
            else if (m_PropertyInfo.PropertyType == typeof(uint))
            {
                SetValue(a, (uint)nTmpVal);
            }
            else
            {
                SetValue(a, nTmpVal);
            }
		}

        /// <summary>
        /// Set a C# property attribute value and return it
        /// </summary>
        /// <param name="oValue">The new value to set a property to</param>
        public void SetValue(object oValue)
        {
            SetValue(m_owner, oValue);
        }

        /// <summary>
        /// Set a C# property attribute value and return it
        /// </summary>
        /// <param name="a">API Object</param>
        /// <param name="oValue">The new value to set a property to</param>
        public void SetValue( API a, object oValue )
		{
            // Exception handling
            try
            {
                // Any failure to set, such as a type mismatch or a throwing setter, is swallowed,
                // so callers cannot tell whether the value changed.
                m_PropertyInfo.SetValue(a, oValue, null);
                object oVal = m_PropertyInfo.GetValue(a, null);
            }
            catch
            {
            }
		}


        /// <summary>
        /// Private function to find the property given a name. This
        /// locates the C# property index and lets us work on it.
        /// </summary>
        /// <param name="list">List of attributes</param>
        /// <param name="s">String lable of property</param>
        /// <returns></returns>
        public static PropertyAttribute FindPropertyByString( PropertyAttribute[] list, string s )
        {
			foreach( PropertyAttribute p in list )
			{
                // Matches against the display name, which may come from resources, and requires
                // every entry to have a name attribute.
                if (p.Name.s == s)
				{
					return p;
				}
			}
			return null;
        }

        /// <summary>
        /// Private function that will search the set value list, and if defined
        /// get the attribute's string value.
        /// </summary>
        /// <param name="s">String lable of property</param>
        /// <returns></returns>
        public int FindValueIndexByString(string s)
        {
            // Go through the value list
            if (HasValueList == true)
            {
                foreach (PropertyValueAttribute p in ValueList)
                {
                    if (p.s == s)
                    {
                        // Returns the matching entry's numeric value, not its position in the
                        // list; -1 means no match or no value list.
                        return p.n;
                    }
                }
            }
            return -1;
        }
	}

}//End of namespace

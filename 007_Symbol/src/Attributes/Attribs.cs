/*
 * Declares attributes that describe how a property is shown and edited: its display name, help
 * text, value type, read-only flag, numeric range and step, nested class, and named values. Each
 * one is a plain holder. Its constructor sets it once and its getters read it back.
 * PropertyAttribute collects one instance of each kind for a single property. It uses the range
 * and the named values to convert between a stored value and a position in a choice list.
 */
using System;

namespace Symbol.Attributes
{
	// ******************************************************************
    [AttributeUsage(AttributeTargets.Property,AllowMultiple=false)]
	public class PropertyNameAttribute : Attribute
	{
        private string m_s=null;
        private string m_srb = null;
        /// <summary>
        /// Stays false unless a constructor's bool argument sets it; IsOptional exposes it.
        /// </summary>
        private bool m_bOptional=false;

        public PropertyNameAttribute(string s)  
        {
            m_s = s;
            m_bOptional = false;
            m_srb = null;
        }
        public PropertyNameAttribute(string s, bool b) 
        {
            m_s = s;
            m_bOptional = b;
            m_srb = null;
        }
        public PropertyNameAttribute(string s, string srb) 
        {
            m_s = s;
            m_srb = srb;
            m_bOptional = false;
       }
        public PropertyNameAttribute(string s,string srb, bool b) 
        {
            m_s = s;
            m_srb = srb;
            m_bOptional = b;
        }
        public string s
        {
            // When a resource key m_srb was supplied, the stored text and the key are passed to
            // Symbol.Resources.GetString and its result is returned, so the name can differ from
            // the constructor argument. Without a key the raw text is returned, and constructors
            // without a key leave m_srb null.
            get 
            {
                if (m_srb != null)
                {
                    return Symbol.Resources.GetString(m_s, m_srb );
                }
                else
                {
                    return m_s;
                }
            }
        }
        public bool IsOptional
        {
            get { return m_bOptional;}
        }
	}
	
	// ******************************************************************
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class HelpTextAttribute : Attribute
	{
        private string m_s=null;
        
        public HelpTextAttribute(string s) 
        {
            m_s = s;
        }
        public  string s
        {
            get {return m_s; }
        }
     }
    
	// ******************************************************************
    [AttributeUsage(AttributeTargets.Property,AllowMultiple=false)]
    public class PropertyTypeAttribute : Attribute
    {
        private Type m_t;
        private string m_s=null;
        
        public PropertyTypeAttribute(Type t, string s) 
        {
            m_t = t;
            m_s = s;
        }
        public Type t
        {
            get {return m_t; }
        }
        public string s
        {
            get {return m_s; }
        }
        
        public bool IsEnum
        {
            // A null Type makes this and the other Is checks throw NullReferenceException.
            get {return t.IsEnum; }
        }
        
        public bool IsUint
        {
            // Enums count as unsigned here and also as signed in IsInt, so an enum property passes
            // both checks and IsValue. Otherwise only an exact UInt32 matches, so UInt16 or byte
            // give false.
            get 
            {
                if (t.IsEnum) return true;
                if (t.Equals(typeof(UInt32))) return true;
                return false;
            }
        }

        public bool IsInt
        {
            get 
            {
                if (t.IsEnum) return true;
                if (t.Equals(typeof(Int32))) return true;
                return false;
            }
        }

        public bool IsBool
        {
            get 
            {
                if (t.Equals(typeof(bool))) return true;
                return false;
            }
        }

        public bool IsString
        {
            get 
            {
                return t.Equals(typeof(string)); 
            }
        }

        public bool IsValue
        {
            get 
            {
                // Uses the non-short-circuit | operator, so all four checks run. The result is
                // true for enums, uint, int, bool and string, and false for other types such as
                // float.
                return IsUint | IsBool | IsString |IsInt; 
            }
        }
     }

	// ******************************************************************
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PropertyReadOnlyAttribute : Attribute
	{
        private bool m_bReadOnly;
        
        public PropertyReadOnlyAttribute(bool b) 
        {
            m_bReadOnly = b;
        }
        public  bool IsReadOnly         {            get {return m_bReadOnly; }        }
     }
    
	// ******************************************************************
    [AttributeUsage(AttributeTargets.Property,AllowMultiple=false)]
    public class PropertyRangeAttribute : Attribute
	{
        private int m_min;
        private int m_max;
        /// <summary>
        /// Step between neighbouring positions, 1 from the two-argument constructor.
        /// PropertyAttribute maps a value to a position as (value - min) / inc, so min 10, inc 5
        /// and value 25 give position 3.
        /// </summary>
        private int m_inc;

        public PropertyRangeAttribute(int min, int max) 
        {
            m_min = min;
            m_max = max;
            m_inc = 1;
        }

        public PropertyRangeAttribute(int min, int max,int inc) 
        {
            m_min = min;
            m_max = max;
            m_inc = inc;
        }
        
        public int min        {            get {return m_min; }        }
        public int max        {            get {return m_max; }        }
        public int inc        {            get {return m_inc; }        }
	}
    
	// ******************************************************************
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public class PropertyClassAttribute : Attribute
	{
        /// <summary>
        /// Unlike the other attributes here, this one may also be placed on a class; the
        /// two-argument constructor leaves m_i at 0.
        /// </summary>
        private Type m_t;
        private string m_s=null;
        private int m_i=0;
        
        public PropertyClassAttribute(Type t, string s, int i) 
        {
            m_t = t;
            m_s = s;
            m_i = i;
        }
        public PropertyClassAttribute(Type t, string s) 
        {
            m_t = t;
            m_s = s;
            m_i = 0;
        }

        public Type t
        {
            get {return m_t; }
        }
        public string s
        {
            get {return m_s; }
        }
        public int i
        {
            get {return m_i; }
        }
    }
    
	// ******************************************************************
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class PropertyValueAttribute : Attribute, IComparable
	{
        private string m_s;
        /// <summary>
        /// Numeric form of o, used for ordering and for matching in PropertyAttribute.GetIndex. A
        /// null o converts to 0, and a failed conversion, such as a non-numeric string, is
        /// swallowed and also leaves 0.
        /// </summary>
        private int m_n;
        private object m_o;

        public PropertyValueAttribute(string s, object o) 
        {
            m_s = s;
            m_o = o;
            try
            {
                m_n = Convert.ToInt32(o);
            }
            catch
            {}
        }
        public string  s        {            get {return m_s; }        }
        public int n        {            get {return m_n; }        }
        public object o        {            get {return m_o; }        }
        /// <summary>
        /// Orders entries by n only, so sorting a value list gives ascending numeric order whatever
        /// the display text, and equal n compare as 0. An argument that is not a
        /// PropertyValueAttribute throws InvalidCastException at the cast.
        /// </summary>
        public int CompareTo(object o)
        {
            PropertyValueAttribute a = (PropertyValueAttribute)o;
            if (n < a.n) return -1;
            else if (n > a.n) return 1;
            return 0;
        }
     }

}

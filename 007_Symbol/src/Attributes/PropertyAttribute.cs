/*
 * Wraps one reflected property of an API object together with the descriptive attributes found on
 * it, and reads and writes the property by reflection. The getters convert the current value to
 * uint, int, bool, string or a nested API. GetIndex and SetIndex translate between the stored
 * value and a position in a choice list, using the named value list when there is one and
 * otherwise the min/inc range. Each accessor has an overload that takes an explicit API and one
 * that uses the owner given to the constructor. The attribute fields and m_PropertyInfo are
 * internal and are never assigned inside this class.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

namespace Symbol.Attributes
{
    public class PropertyAttribute
    {
        // Property level attribs
        internal PropertyNameAttribute m_Name = null;
        internal HelpTextAttribute m_Help = null;
        internal PropertyTypeAttribute m_Type = null;
        internal PropertyReadOnlyAttribute m_ReadOnly = null;
        /// <summary>
        /// When non-null, GetIndex and SetIndex treat positions as indexes into this array.
        /// </summary>
        internal PropertyValueAttribute[] m_ValueList = null;
        internal string[] m_ValueStringList = null;
        internal PropertyRangeAttribute m_ValueRange = null;
        internal PropertyClassAttribute m_SubClass = null;
        // Internal properties
        internal PropertyInfo m_PropertyInfo = null;
        internal API m_owner =  null;

        public PropertyAttribute(API o) { m_owner = o; }
        public API Owner{get {return m_owner;}}
        public PropertyInfo PropInfo{get {return m_PropertyInfo;}}
        public PropertyNameAttribute Name{get {return m_Name;}}
        public HelpTextAttribute Help{get {return m_Help;}}
        public PropertyTypeAttribute Type{get {return m_Type;}}
        public PropertyReadOnlyAttribute ReadOnly{get {return m_ReadOnly;}}
        public PropertyRangeAttribute ValueRange{get {return m_ValueRange;}}
        public PropertyClassAttribute SubClass{get {return m_SubClass;}}
        public PropertyValueAttribute[] ValueList{get {return m_ValueList;}}
        public string[] ValueStrings
        {
            get
            {
                // Built once on first read, copying each entry's display text in list order; later
                // changes to m_ValueList are not reflected. HasValueStrings reads this property
                // and so triggers the build.
                if (HasValueList && m_ValueStringList == null)
                {
                    m_ValueStringList = new string[ValueList.Length];
                    for (int i=0; i < ValueList.Length; i++)
                    {
                        m_ValueStringList[i] = ValueList[i].s;
                    }
                }
                return m_ValueStringList;
            }
        }
        public bool IsUint{get {if(m_Type == null) return false; return m_Type.IsUint;}}
        public bool IsInt {get {if(m_Type == null) return false; return m_Type.IsInt;}}
        public bool IsEnum {get {if(m_Type == null) return false; return m_Type.IsEnum;}}
        public bool IsBool {get {if(m_Type == null) return false; return m_Type.IsBool;}}
        public bool IsString {get {if(m_Type == null) return false; return m_Type.IsString;}}
        public bool IsReadOnly {get {if(m_ReadOnly == null) return false; return m_ReadOnly.IsReadOnly;}}
        public bool IsValue {get {if(m_Type == null) return false; return m_Type.IsValue;}}
        public bool IsClass {get {if(m_SubClass == null) return false; return true;}}

        public bool HasHelp{get {if(m_Help == null) return false;return true;}}
        public bool HasValueStrings{get {if(ValueStrings == null) return false; return true;}}
        public bool HasValueList{get {if(ValueList == null) return false;return true;}}
 
        public int GetIndex() { return GetIndex(m_owner); }
        public int GetIndex(API a)
        {
            // Returns -1 unless the type attribute says uint, int or bool; enums pass as both uint
            // and int.
            if (!IsUint && !IsBool && !IsInt)  return -1;
            int u = GetInt(a);
            // With a value list, the result is the first position whose n equals the value. An
            // unmatched value throws in debug mode and otherwise maps to 0. Without a list, a
            // range converts by integer division, so min 10, inc 5 and value 27 give 3; with
            // neither, the raw value is the position, and a bool reads as 1 or 0.
            if (m_ValueList != null)
            {    // Enum type
                for (int i=0; i < m_ValueList.Length; i++)
                {
                    if (m_ValueList[i].n == u) return i;
                }
                if (Options.DebugMode)
                    throw new Symbol.Exceptions.DebugModeUnsupportedEnumValue("GetIndex",u);
                return 0;
            }
            else
            {   // Other numeric type
                if (m_ValueRange != null)
                {    // Range specified for Uint (is not Enum)
                    u = (u - m_ValueRange.min) / m_ValueRange.inc;
                }
            }
            return u;
        }
        
        [CLSCompliant(false)]
        public uint GetUint() { return GetUint(m_owner); }
       [CLSCompliant(false)]
        public uint GetUint(API a)
        {
            
            object o = null;
            // A reflection failure, including a null m_PropertyInfo, is swallowed and leaves o
            // null, so the result is 0. Only a failed conversion reaches the message box, for
            // example a negative int, which Convert.ToUInt32 rejects.
            try{o = m_PropertyInfo.GetValue(a, null);}catch{}
            uint u = 0;
            if (o != null)
            {
                try
                {
                
                    u=Convert.ToUInt32(o);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "GetUint");
                }
            }
            return u;
            
        }

        public int GetInt() { return GetInt(m_owner); }
        public int GetInt(API a)
        {
            object o = null;
            try{o = m_PropertyInfo.GetValue(a, null);}catch{}
            int u = 0;
            if (o != null)
            {
                try
                {
                
                    // A uint above 2147483647 overflows here, shows a message box and returns 0.
                    u=Convert.ToInt32(o);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "GetInt");
                }
            }
            return u;
        }

        public bool GetBool() { return GetBool(m_owner); }
        public bool GetBool(API a)
        {
            object o = null;
            bool b = false;
            try{o = m_PropertyInfo.GetValue(a, null);}catch{}
            if (o != null)
            {
                // Unboxing needs the boxed value to be exactly bool: an int 1 shows a message box
                // and returns false.
                try { b = (bool)o;}
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "GetBool");
                }
            }
            return b;
        }
        
        public string GetString() { return GetString(m_owner); }
        public string GetString(API a)
        {
            // Unlike the numeric getters, exceptions from GetValue here reach the caller, and a
            // null value returns null rather than an empty string.
            object o = m_PropertyInfo.GetValue(a, null);
            string s = null;
            if (o != null)
            {
                try
                {
                
                    s=Convert.ToString(o);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "GetString");
                }
            }
            return s;
        }

        public API GetSubClass() { return GetSubClass(m_owner); }
        public API GetSubClass(API a)
        {
            object o = m_PropertyInfo.GetValue(a, null);
            API s=null;
            if (o != null)
            {
                try
                {
                
                    s =(API)o;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "subclass");
                }
            }
            return s;
        }

        public void SetIndex(int i) { SetIndex(m_owner, i); }
        public void SetIndex(API a, int i)
        {
            if (!IsUint && !IsBool && !IsInt)  return;
            // A value list entry with a non-null o is written exactly as stored. An index past the
            // list's end throws IndexOutOfRangeException.
            if (m_ValueList != null && m_ValueList[i].o != null)
            {   // Enumerated type specified
                SetValue(a, m_ValueList[i].o);
                return;
            }
            int n = i;
            // Otherwise the position becomes min + i*inc when a range exists, so min 10, inc 5 and
            // i 3 give 25. It is then converted to the property's declared type: bool as n != 0,
            // uint by cast, anything else as int.
            if (m_ValueRange != null)
            {
                n = ValueRange.min + (i*ValueRange.inc);
            }
            if (m_PropertyInfo.PropertyType == typeof(bool)) SetValue(a, n != 0);
            else if (m_PropertyInfo.PropertyType == typeof(uint)) SetValue(a, (uint)n);
            else SetValue(a, n);
        }

        public void SetValue(object oValue) { SetValue(m_owner, oValue); }
        public void SetValue(API a, object oValue)
        {
            // Exceptions from both the write and the read-back are swallowed, so the caller gets
            // no report of a rejected value.
            try
            {
                m_PropertyInfo.SetValue(a, oValue, null);
                m_PropertyInfo.GetValue(a,null);  // Just to cause exception check
            }
            catch{}
        }
        
        public static PropertyAttribute FindPropertyByString(PropertyAttribute[] list, string s)
        {
            foreach (PropertyAttribute p in list)
            {
                // Matches on Name.s, which may be the resource-resolved text, with ordinal
                // equality. The first match wins, null means no match, and an entry without a name
                // attribute throws NullReferenceException.
                if (p.Name.s == s) return p;
            }
            return null;
        }

        public int FindValueIndexByString(string s)
        {
            if (HasValueList)
            {
                foreach (PropertyValueAttribute p in ValueList)
                {
                    // Returns the matching entry's numeric n, not its array position; -1 both when
                    // nothing matches and when there is no list.
                    if (p.s == s) return p.n;
                }
            }
            return -1;
        }

    }
    
}

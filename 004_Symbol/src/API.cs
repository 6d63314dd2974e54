using System;
using System.Collections;
using System.Reflection;

using Symbol.Attributes;

namespace Symbol
{
    /// <summary>
    /// Base for objects whose described properties are listed for the management console and whose
    /// state can be saved and restored through Changes.
    /// </summary>
    public abstract class API
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="API"/> class.
        /// </summary>
        public API()
        {
            // The snapshot helper is created once per instance and holds this object, so Changes
            // always returns the same helper.
            m_Changes = new InfoChanges(this);
        }

        /// <summary>
        /// Get indicator of whether this class is supported or not on this platform.
        /// </summary>
        public virtual bool IsSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Class used to manage object's change snapshots.
        /// </summary>
        public class InfoChanges
        {
            /// <summary>
            /// The owning object whose protected Save and Restore this helper forwards to.
            /// </summary>
            private API m_a;

            /// <summary>
            /// Initializes a new instance of the <see cref="InfoChanges"/> class.
            /// </summary>
            /// <param name="a">The <see cref="API"/> object instance.</param>
            public InfoChanges(API a)
            {
                m_a = a;
            }

            /// <summary>
            /// Save all object's read/write properties value including any sub-class properties.
            /// Sub-class implementation is fully recursive; therefore, nested sub-class
            /// will have their properties saved as well.
            /// </summary>
            /// <returns>Generic <see cref="object"/> that containing the snapshot of the object information.</returns>
            public object Save()
            {
                // Save always recurses into sub-classes; use SaveEx to save only primitive
                // properties.
                return m_a.Save(true);
            }

            /// <summary>
            /// Save all object's read/write properties value including any sub-class
            /// properties.  Sub-class implementation is fully recursive; therefore,
            /// nested sub-class will have their properties saved as well.
            /// </summary>
            /// <param name="bRecurseIntoSubClasses">
            /// Indicator of whether to recurse into subclasses or not to save their properties:
            ///		V		Recurse into sub-classes and save all their data as well.
            ///		F		Do not recurse into sub-classes; just save primitive properties.
            /// </param>
            /// <returns>Generic <see cref="object"/> that containing the snapshot of the object information.</returns>
            public object SaveEx(bool bRecurseIntoSubClasses)
            {
                return m_a.Save(bRecurseIntoSubClasses);
            }

            /// <summary>
            /// Restore all object's previously saved information.
            /// </summary>
            /// <param name="SaveInfo">Saved object information obtained by calling the Save method.</param>
            public void Restore(object SaveInfo)
            {
                // The snapshot is passed through unchecked, so it must come from Save or SaveEx on
                // an object of the same kind.
                m_a.Restore(SaveInfo);
            }
        }

        /// <summary>
        /// Gets the API text of this object.
        /// </summary>
        /// <value>String represent the name of this API object.</value>
        public abstract string Text { get; }

        /// <summary>
        /// Abstract and protected routine to save this object's data.
        /// Sub-class implementation should override this method and
        /// return its protected data, as an obj.
        /// </summary>
        /// <param name="bRecurseIntoSubClasses">Indicator to whether recurse inside <see cref="PropertyClassAttribute"/> or not.</param>
        /// <returns>Generic <see cref="object"/>that represents the object data.</returns>
        protected abstract object Save(bool bRecurseIntoSubClasses);

        /// <summary>
        /// Abstract and protected routine to restore this object's data.
        /// Sub-class implementation should override this method and
        /// accept an obj of data and set its protected data.
        /// </summary>
        /// <param name="SaveInfo">Generic <see cref="object"/> that represents the serialized saved object data.</param>
        protected abstract void Restore(object SaveInfo);

        /// <summary>
        /// Property for the class used to manage object's change snapshots.
        /// </summary>
        public InfoChanges Changes
        {
            get
            {
                return m_Changes;
            }
        }

        /// <summary>
        /// Shared value list for properties whose edit type is marked as bool and that declare no
        /// range or explicit values.
        /// </summary>
        private static PropertyValueAttribute[] m_BoolValueList = {
                                                                  new PropertyValueAttribute("False", false),
                                                                  new PropertyValueAttribute("True",  true)
                                                                  };

        // Internal implementation variables
        private InfoChanges m_Changes;
        /// <summary>
        /// Cached result of the last GetProperties call, valid only for the optional flag in
        /// m_bLastAllowOptional.
        /// </summary>
        private PropertyAttribute[] m_LastPropertyInfo;
        private bool m_bLastAllowOptional;

        /// <summary>
        /// Get an array of <see cref="PropertyAttribute"/>, the description of all the properties of this object.
        /// The method will not show optional properties. 
        /// </summary>
        /// <returns>Array of <see cref="PropertyAttribute"/> objects describing all this object properties.</returns>
        public virtual PropertyAttribute[] GetProperties()
        {
            return GetProperties(false);
        }

        /// <summary>
        /// Get an array of <see cref="PropertyAttribute"/>, the description of all the properties of this object.
        /// </summary>
        /// <param name="bAllowOptionalProperties">Exclude all optional properties from the list:
        ///		True		Include optional properties in the list.
        ///		False		Do not include optional properties in the list.
        /// </param>
        /// <returns>Array of <see cref="PropertyAttribute"/> objects describing all properties.</returns>
        public virtual PropertyAttribute[] GetProperties(bool bAllowOptionalProperties)
        {
            // The cache is reused only when the optional flag matches the last call; a different
            // flag drops the cache and rebuilds the list.
            if (bAllowOptionalProperties == m_bLastAllowOptional)
            {
                // A null cache means nothing was built yet or the last build found no properties,
                // so the list is rebuilt.
                if (m_LastPropertyInfo != null)
                {
                    return m_LastPropertyInfo;
                }
            }
            else
            {
                m_LastPropertyInfo = null;
            }
            Type t = this.GetType();

            ArrayList PropertyList = new ArrayList();
            PropertyInfo[] PropInfo;
            PropertyNameAttribute[] PropName;
            PropertyAttribute Prop;
            PropertyClassAttribute[] PropClass;
            HelpTextAttribute[] PropHelp;
            PropertyTypeAttribute[] PropEditType;
            PropertyReadOnlyAttribute[] PropReadOnly;
            PropertyRangeAttribute[] PropRange;

            // Only public instance properties are scanned, and only those with a
            // PropertyNameAttribute are listed.
            PropInfo = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            int i;
            int j = 0;

            for (i = 0; i < PropInfo.Length; i++)
            {
                PropName = (PropertyNameAttribute[])PropInfo[i].GetCustomAttributes(typeof(PropertyNameAttribute), true);

                // Optional properties are left out unless the caller asks for them.
                if ((PropName.Length > 0) && ((bAllowOptionalProperties == true) || (PropName[0].IsOptional == false)))
                {
                    Prop = new PropertyAttribute(this);

                    Prop.m_PropertyInfo = PropInfo[i];
                    Prop.m_Name = PropName[0];

                    PropClass = (PropertyClassAttribute[])PropInfo[i].GetCustomAttributes(typeof(PropertyClassAttribute), true);
                    if (PropClass.Length > 0)
                    {
                        Prop.m_SubClass = PropClass[0];
                    }

                    PropHelp = (HelpTextAttribute[])PropInfo[i].GetCustomAttributes(typeof(HelpTextAttribute), true);
                    if (PropHelp.Length > 0)
                    {
                        Prop.m_Help = PropHelp[0];
                    }

                    PropEditType = (PropertyTypeAttribute[])PropInfo[i].GetCustomAttributes(typeof(PropertyTypeAttribute), true);
                    if (PropEditType.Length > 0)
                    {
                        Prop.m_Type = PropEditType[0];
                    }

                    PropReadOnly = (PropertyReadOnlyAttribute[])PropInfo[i].GetCustomAttributes(typeof(PropertyReadOnlyAttribute), true);
                    if (PropReadOnly.Length > 0)
                    {
                        Prop.m_ReadOnly = PropReadOnly[0];
                    }

                    // A range attribute takes precedence over explicit value attributes and the
                    // bool list.
                    PropRange = (PropertyRangeAttribute[])PropInfo[i].GetCustomAttributes(typeof(PropertyRangeAttribute), true);
                    if (PropRange.Length > 0)
                    {
                        int max, min, inc, size;

                        Prop.m_ValueRange = PropRange[0];
                        max = Prop.m_ValueRange.max;
                        min = Prop.m_ValueRange.min;
                        inc = Prop.m_ValueRange.inc;
                        // Count of steps from min to max inclusive; for example min 0, max 10, inc
                        // 2 gives 10 / 2 + 1 = 6 entries (0, 2, 4, 6, 8, 10). An inc of zero
                        // throws DivideByZeroException.
                        size = (max - min) / inc + 1;
                        Prop.m_ValueList = new PropertyValueAttribute[size];

                        for (int m = 0; m < size; m++)
                        {
                            // Each entry shows the number as its text and stores the same number
                            // as a boxed int.
                            Prop.m_ValueList[m] = new PropertyValueAttribute(min.ToString(), (object)min);
                            min += inc;
                        }
                    }
                    else
                    {
                        PropertyValueAttribute[] PropValue = (PropertyValueAttribute[])PropInfo[i].GetCustomAttributes(typeof(PropertyValueAttribute), true);
                        if (PropValue.Length > 0)
                        {
                            Prop.m_ValueList = PropValue;
                            // Explicit values are sorted in place, so the listed order follows
                            // their comparison order rather than declaration order.
                            Array.Sort(Prop.m_ValueList);
                        }
                        else
                        {
                            // Bool values are offered only when the property also declares a
                            // PropertyTypeAttribute marked as bool.
                            if (PropEditType.Length > 0)
                            {
                                if (PropEditType[0].IsBool == true)
                                    Prop.m_ValueList = m_BoolValueList;
                            }
                        }
                    }

                    PropertyList.Add(Prop);
                    j++;
                }
            }

            // When no property qualifies the method returns null, not an empty array, and leaves
            // the cache empty.
            if (PropertyList.Count > 0)
            {
                m_LastPropertyInfo = (PropertyAttribute[])PropertyList.ToArray(typeof (PropertyAttribute));

                // The flag is recorded only when the list is non-empty, so the next call with the
                // same flag can reuse it.
                m_bLastAllowOptional = bAllowOptionalProperties;
                return m_LastPropertyInfo;
            }
            else
            {
                m_LastPropertyInfo = null;
                return null;
            }
        }

        /// <summary>
        /// Protected and virtual method to look up and retrieve a property class attached to the type
        /// <paramref name="tParent"/> having the type specified by the parameter <paramref name="tChild"/>.
        /// </summary>
        /// <param name="tParent">.NET class <see cref="Type"/> whose public properties are searched.</param>
        /// <param name="tChild">.NET class <see cref="Type"/> to search and return, among the list of properties attached to <paramref name="tParent"/>.</param>
        /// <returns><see cref="PropertyClassAttribute"/> object containing information about the requested sub-class, if found; null otherwise.</returns>
        protected internal virtual PropertyClassAttribute GetPropertyClass(Type tParent, Type tChild)
        {
            // Returns the first sub-class attribute on any public instance property of tParent
            // whose type matches tChild.
            PropertyInfo[] PropInfo = tParent.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            PropertyClassAttribute[] PropClass;

            foreach (PropertyInfo Prop in PropInfo)
            {
                PropClass = (PropertyClassAttribute[])Prop.GetCustomAttributes(typeof(PropertyClassAttribute), true);
                foreach (PropertyClassAttribute prop in PropClass)
                {
                    if (prop.t.Equals(tChild) == true)
                        return prop;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the value of the i-th property carrying a PropertyNameAttribute, counting
        /// optional ones too, or null when i is out of range.
        /// </summary>
        private Object GetObject(int i)
        {
            int n = 0;
            Type t = this.GetType();

            PropertyInfo[] PropInfo = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            PropertyNameAttribute[] PropName;
            foreach (PropertyInfo Prop in PropInfo)
            {
                PropName = (PropertyNameAttribute[])Prop.GetCustomAttributes(typeof(PropertyNameAttribute), true);

                if (PropName.Length > 0)
                {
                    // The counter only advances on named properties, so unnamed properties do not
                    // shift the index.
                    if (n == i)
                    {
                        return Prop.GetValue(this, null);
                    }
                    n++;
                }
            }
            return null;
        }
    }
}

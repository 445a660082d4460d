/*
 * Maps enum members to labels and tags read from EnumDescriptionAttribute, and maps labels back to
 * members. GetDescription, GetTag and GetEnumAttribute look up the field named by the value's
 * ToString and pick the attribute whose Index equals the requested index, falling back to the
 * member name. The list builders walk Enum.GetValues and pair each value with its label for
 * binding, and GetEnumValue unwraps those pairs. GetValue and IsTypeOf match a label against each
 * field's attribute or name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace QuareLia.ComponentModel
{
    public static class EnumExtentions
    {
        #region MyCombobox Binding
        /// <summary>
        /// Obtiene valor seleccionado MyComboBox[BINDING]
        /// </summary>
        public static Enum GetEnumValue(this object objEnumBindedComboBoxSelectedValue)
        {
            // Works only on the KeyValuePair<Enum, string> items built by GetItemsFromEnumValues
            // and ToList; any other object throws InvalidCastException.
            return ((KeyValuePair<Enum, string>)objEnumBindedComboBoxSelectedValue).Key;
        }
        #endregion MyCombobox

        public static string GetDescription(this Enum value, int index = 0)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            string strDescription = value.ToString();
            // GetField finds the field by the name from ToString, so a value with no named field,
            // such as a combined flag value, gives null here and the name is returned as the label.
            System.Reflection.FieldInfo field = value.GetType().GetField(strDescription);
            if (field == null)
                return strDescription;
            // When a field carries attributes with Index 0 and 1, GetDescription(1) returns the
            // second one's Description and GetDescription(2) returns the member name.
            EnumDescriptionAttribute[] attributes = (EnumDescriptionAttribute[])field.GetCustomAttributes(typeof(EnumDescriptionAttribute), false);
            if ((attributes != null) && (attributes.Length > 0))
            {
                // Matches on the attribute's Index property, as GetTag and GetEnumAttribute do, so a
                // missing index falls back to the name instead of throwing.
                EnumDescriptionAttribute attribute = attributes.FirstOrDefault(item => item.Index == index);
                if (attribute != null)
                    strDescription = attribute.Description;
            }
            return strDescription;
        }

        public static object GetTag(this Enum value, int index = 0)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // Starts as the member name, as a string, and is replaced by the matching attribute's
            // Tag, which may be any object, including null.
            object strTag = value.ToString();
            System.Reflection.FieldInfo field = value.GetType().GetField(strTag.ToString());
            if (field == null)
                return strTag;
            EnumDescriptionAttribute[] attributes = (EnumDescriptionAttribute[])field.GetCustomAttributes(typeof(EnumDescriptionAttribute), false);
            if ((attributes != null) && (attributes.Length > 0))
            {
                EnumDescriptionAttribute attribute = attributes.FirstOrDefault(item => item.Index == index);
                if (attribute != null)
                    strTag = attribute.Tag;
            }
            return strTag;
        }
        


        public static EnumDescriptionAttribute GetEnumAttribute(this Enum value, int index = 0)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // The fallback uses the member name as Description and null as the second argument, so
            // a missing index still gives an attribute, not null.
            EnumDescriptionAttribute returnAttribute = new EnumDescriptionAttribute(value.ToString(), null);
            EnumDescriptionAttribute[] attributes = (EnumDescriptionAttribute[])value.GetType().GetField(returnAttribute.Description).GetCustomAttributes(typeof(EnumDescriptionAttribute), false);
            if ((attributes != null) && (attributes.Length > 0))
            {
                EnumDescriptionAttribute attribute = attributes.FirstOrDefault(item => item.Index == index);
                if (attribute != null)
                    returnAttribute = attribute;
            }
            return returnAttribute;
        }
        /// <summary>
        /// Compares the text case-sensitively with the Description of a field's attribute, or with
        /// the field name when the field has none. A field that has the attribute is never matched
        /// by its name. The first match in GetFields order wins. With no match the result is
        /// default(T), the enum's zero value, which looks like a real match on a zero member;
        /// IsTypeOf tells the cases apart.
        /// </summary>
        public static T GetValue<T>(this string description, int index = 0)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new InvalidOperationException();

            foreach (var field in type.GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(field,
                typeof(EnumDescriptionAttribute)) as EnumDescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }
            return default(T);
        }
        /// <summary>
        /// Runs the same matching as GetValue but only reports whether any field matched.
        /// </summary>
        public static bool IsTypeOf<T>(this string description, int index = 0)
        {
            var type = typeof(T);
            if (!type.IsEnum) throw new InvalidOperationException();

            foreach (var field in type.GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(field,
                typeof(EnumDescriptionAttribute)) as EnumDescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return true;
                }
                else
                {
                    if (field.Name == description)
                        return true;
                }
            }
            return false;
        }

        public static IList ToList(this Type type, int index = 0)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            // Enum.GetValues throws ArgumentException for a non-enum type and returns values
            // sorted by their underlying values.
            System.Array enumValues = Enum.GetValues(type);
            return GetItemsFromEnumValues(enumValues, index);
        }

        public static IList GetItemsFromEnumValues(this System.Array enumValues, int index = 0)
        {
            var list = new ArrayList();
            // Each element is cast to Enum, so an array of non-enum values throws
            // InvalidCastException.
            foreach (Enum value in enumValues)
            {
                list.Add(new KeyValuePair<Enum, string>(value, value.GetDescription(index)));
            }
            return list;
        }

        public static List<KeyValuePair<string, string>> ToStringList(this Type type, int index = 0)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            var list = new List<KeyValuePair<string, string>>();
            foreach (Enum value in System.Enum.GetValues(type))
            {
                // Key is the ToString name and value the label for the index; a member named Fast
                // with no attribute gives ("Fast", "Fast").
                list.Add(new KeyValuePair<string, string>(value.ToString(), value.GetDescription(index)));
            }
            return list;
        }
        

        public static List<string> ToStringDescriptionList(this Type type, int index = 0)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            var list = new List<string>();
            foreach (Enum value in System.Enum.GetValues(type))
            {
                list.Add(value.GetDescription(index));
            }
            return list;
        }

        public static List<object> ToStringGroupList(this Type type, int index = 0)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            var list = new List<object>();
            foreach (Enum value in System.Enum.GetValues(type))
            {
                // Entries are member names as strings where no attribute has the index, and the
                // attributes' Tag values elsewhere.
                list.Add(value.GetTag(index));
            }
            return list;
        }
        public static int Count(this Type type)
        {
            // Counts every value Enum.GetValues returns and throws ArgumentException for a
            // non-enum type.
            return System.Enum.GetValues(type).Length;
        }
    }
}

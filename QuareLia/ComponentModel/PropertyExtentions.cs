/*
 * Reads PropertyDescriptionAttribute metadata from public properties, found by property name, by
 * the attribute's Description, through a property lambda, or for all properties at once. Each
 * lookup takes the first such attribute on a property and writes the property name into Name. When
 * a sender object is given, it also writes that object's current property value into Value. Enum
 * and generic types are turned away with InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;


namespace QuareLia.ComponentModel
{
    /// <summary>
    /// AllowMultiple permits several on one property, yet each lookup here uses only the first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple =true)]
    public class PropertyDescriptionAttribute : Attribute
    {       
        /// <summary>
        /// Name and Value are not set by the constructor; the lookup methods fill them from the
        /// property and the sender.
        /// </summary>
        public string Name { get; set; }
        public string Description { get; set; }
        public object Value { get; set; }
        public string IndexBy { get; set; }
        public string ReferenceCol { get; set; }
        public PropertyDescriptionAttribute(string description = "", string indexBy = "",string referenceCol = "") 
        {
            Description = description;
            IndexBy = indexBy;
            ReferenceCol = referenceCol;
        }
    }
    public static class PropertyExtentions
    {
        /// <summary>
        /// Casts the object to T (throws InvalidCastException when it is not a T).
        /// </summary>
        public static T To<T>(this object obj)
        {
            return (T)obj;
        }

        static PropertyDescriptionAttribute GetPropertyAttributes(this PropertyInfo property,object sender = null)
        {
            PropertyDescriptionAttribute[] attributes = (PropertyDescriptionAttribute[])property.GetCustomAttributes(typeof(PropertyDescriptionAttribute), false);
            PropertyDescriptionAttribute attribute = null;
            if (attributes.Count() > 0) 
            {                
                attribute = attributes.First();
                attribute.Name = property.Name;
                // The value is read through the getter; a sender of another type throws
                // TargetException, and a getter exception comes wrapped in
                // TargetInvocationException.
                attribute.Value = sender == null ? null : property.GetValue(sender);
            }
            return attribute;
        }
        static PropertyDescriptionAttribute GetPropertyAttributes(this PropertyInfo[] propertyInfos,string name, object sender = null, bool byAttributeDescription = false)
        {
            for (int i = 0; i < propertyInfos.Length; i++)
            {                
                // In description mode a property matches only when its first attribute's
                // Description equals name, and properties without the attribute are skipped.
                // Otherwise the property name must match exactly. The first match is returned, or
                // null if none.
                if (byAttributeDescription)
                {
                    PropertyDescriptionAttribute[] attributes = (PropertyDescriptionAttribute[])propertyInfos[i].GetCustomAttributes(typeof(PropertyDescriptionAttribute), false);
                    if (attributes != null && attributes.Count() > 0)
                    {
                        var attribute = attributes.First();
                        if (attribute.Description == name)
                        {
                            attribute.Name = propertyInfos[i].Name;
                            attribute.Value = sender == null ? null : propertyInfos[i].GetValue(sender);
                            return attribute;
                        }
                    }
                }
                else
                {
                    if (propertyInfos[i].Name == name)
                        return GetPropertyAttributes(propertyInfos[i], sender);
                }
            }
            return null;            
        }

        public static PropertyDescriptionAttribute GetAttributesOfPropertyByType(this Type type,string name, object sender = null, bool byAttributeDescription = false)
        {
            if(type.IsEnum) throw new InvalidOperationException();            
            if (type.IsGenericType) throw new InvalidOperationException();
            // Only public properties from GetProperties take part.
            return type.GetProperties().GetPropertyAttributes(name,sender,byAttributeDescription);
        }
        public static PropertyDescriptionAttribute GetAttributesOfPropertyByDescription(this object sender,string description)
        {
            // The searched type comes from the object, so a null sender returns null.
            if (sender == null) return null; 
            return sender.GetType().GetAttributesOfPropertyByType(description,sender,true);
        }
        public static PropertyDescriptionAttribute GetAttributesOfPropertyByName(this object sender,string name)
        {
            return sender.GetType().GetAttributesOfPropertyByType(name,sender);
        }

        /// <summary>
        /// One entry per public property carrying the attribute, each holding the sender's current
        /// value; properties without it are left out.
        /// </summary>
        public static List<PropertyDescriptionAttribute> GetAttributesOfAllProperties(this object sender)
        {
            Type type = sender.GetType();
            if (type.IsEnum) throw new InvalidOperationException();
            if (type.IsGenericType) throw new InvalidOperationException();
            PropertyInfo[] properties = type.GetProperties();
            var attributes = new List<PropertyDescriptionAttribute>();
            foreach (PropertyInfo property in properties)
            {
                PropertyDescriptionAttribute attribute = GetPropertyAttributes(property,sender);
                if (attribute != null)
                    attributes.Add(attribute);
            }
            return attributes;
        }

        /// <summary>
        /// Expects a body naming a property, such as () =&gt; item.Price with item passed as
        /// sender. The value is read from sender, not from the lambda's object. A body that is not
        /// a member access returns null, and a field member throws InvalidCastException.
        /// </summary>
        public static PropertyDescriptionAttribute GetAttributes<TValue>(this object sender, Expression<Func<TValue>> exp)     
        {                   
            if (exp.Body is MemberExpression && exp.Body is MemberExpression)
                return ((PropertyInfo)(exp.Body as MemberExpression).Member).GetPropertyAttributes(sender);
            return null;
        }
    }
}

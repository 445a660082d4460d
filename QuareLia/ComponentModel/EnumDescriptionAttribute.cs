/*
 * Attribute for enum fields that carries a description string and an optional tag object, both set
 * in the constructor and exposed read-only.
 */
using System;
namespace QuareLia.ComponentModel
{
    /// <summary>
    /// AllowMultiple lets one enum field carry several of these attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class EnumDescriptionAttribute : Attribute
    {
        private string description;
        public string Description { get { return description; } }

        private object tag;
        public object Tag { get { return tag; } }

        private int index;
        public int Index { get { return index; } }

        public EnumDescriptionAttribute(string description, object tag = null)
        {
            this.description = description;
            this.tag = tag;
        }
    }
}

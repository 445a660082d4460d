using System;
using ZedGraph;
using QuareLia.DataManager;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// A class containing a reference to an enumeration value
    /// </summary>
    public class RefEnum : Reference, ICloneable, IDisposable
    {
        /// <summary>
        /// Returns a new instance of <see cref="RefEnum"/>
        /// </summary>
        public RefEnum()
            : base()
        {
            // Type and TagName are fixed here; LoadXml accepts only RefEnum elements.
            Type = RioReferenceTypes.Enum;
            TagName = "RefEnum";
        }

        /// <summary>
        /// A nondestructive copy constructor creating a new copy of <see cref="RefEnum"/>
        /// </summary>
        /// <param name="other">The instance to copy into the new one</param>
        public RefEnum(RefEnum other)
            : base(other)
        {
            //nothing new for now
        }

        ~RefEnum()
        {
        }

        /// <summary>
        /// Returns a new copy of itself
        /// </summary>
        /// <returns>Cloned, unmodified copy of itself in <see cref="Object"/> type</returns>
        public override Object Clone()
        {
            // Returns a RefEnum so that cloned reference lists keep the concrete type.
            return new RefEnum(this);
        }
    }
}

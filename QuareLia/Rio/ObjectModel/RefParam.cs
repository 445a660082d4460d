using System;
using QuareLia.DataManager;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// A class containing a reference to a parameter
    /// </summary>
    public class RefParam : Reference, ICloneable, IDisposable
    {
        /// <summary>
        /// Returns a new instance of <see cref="RefParam"/>
        /// </summary>
        public RefParam()
            : base()
        {
            // Type and TagName are fixed here; LoadXml accepts only RefParam elements.
            Type = RioReferenceTypes.Param;
            TagName = "RefParam";
        }

        /// <summary>
        /// A nondestructive copy constructor creating a new copy of <see cref="RefParam"/>
        /// </summary>
        /// <param name="other">The instance to copy into the new one</param>
        public RefParam(RefParam other)
            : base(other)
        {
            //nothing new for now
        }

        ~RefParam()
        {
        }

        /// <summary>
        /// Returns a new copy of itself
        /// </summary>
        /// <returns>Cloned, unmodified copy of itself in <see cref="Object"/> type</returns>
        public override Object Clone()
        {
            // Returns a RefParam so that cloned reference lists keep the concrete type.
            return new RefParam(this);
        }
    }
}

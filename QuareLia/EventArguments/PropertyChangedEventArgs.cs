/*
 * Event data carrying a value, its name, or both; the three constructors fill one or both
 * properties, and any property not passed stays null. Both remain settable after construction.
 */
namespace QuareLia.EventArguments
{
    using System;

    public class PropertyChangedEventArgs : EventArgs
    {
        #region Constructor

        public PropertyChangedEventArgs(object property)
        {
            Property = property;
        }

        public PropertyChangedEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public PropertyChangedEventArgs(object property, string propertyName)
        {
            Property = property;
            PropertyName = propertyName;
        }

        #endregion
        #region Public Properties

        public object Property { get; set; }

        public string PropertyName { get; set; }

        #endregion
    }
}

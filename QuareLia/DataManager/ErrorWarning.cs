/*
 * Stores one error or warning record (severity, description, tag, target name and target location)
 * and formats it as a tab-separated line; the copy constructor backs Clone.
 */
using System;

using QuareLia.Interfaces;


namespace QuareLia.DataManager
{
    public class ErrorWarning : ICloneable, IDisposable
    {
        /// <summary>
        /// Callers name the arguments type (the description), element (the tag), textfield, path
        /// and errorwarningtype; without the last one the entry is a warning.
        /// </summary>
        public ErrorWarning(string type, string element, string textfield, string path,
                            ErrorWarningTypes errorwarningtype = ErrorWarningTypes.Warning)
        {
            Type = errorwarningtype;
            Description = type;
            Tag = element;
            TargetName = textfield;
            TargetLocation = path;
        }

        /// <summary>
        /// Copies all five properties, so reassigning a property on the clone leaves the source
        /// unchanged.
        /// </summary>
        public ErrorWarning(ErrorWarning other)
        {
            Type = other.Type;
            Description = other.Description;
            Tag = other.Tag;
            TargetName = other.TargetName;
            TargetLocation = other.TargetLocation;
        }

        ~ErrorWarning()
        {
        }

        public string Description { get; set; }

        public string Tag { get; set; }

        public string TargetName { get; set; }

        public string TargetLocation { get; set; }

        public ErrorWarningTypes Type { get; set; }

        #region ICloneable

        public object Clone()
        {
            return new ErrorWarning(this);
        }

        #endregion ICloneable

        public override string ToString()
        {
            // Example: the unknown-child warning from LoadXml prints Warning, a tab,
            // DistanceTestPointElement, a tab, -Unknown element:, a tab, the element name, then
            // "at" and its path.
            return string.Format("{0}\t{1}\t-{2}:\t{3} at {4}", Type, Tag, Description, TargetName, TargetLocation);
        }

        public void Dispose()
        {
        }
    }
}

/*
 * Groups a voltage and a current output configuration and passes each operation on to both: reset,
 * updating the derived channels, XML save and load, and error handling. Channels gives a single
 * list of the software channels, voltage first and then current, built on first use and cached.
 * ActiveChanelsForSendToDevice adds the two masks; the current part starts at bit
 * AnalogVoltageOutputCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// This class contains the analog output configuration for AmPro device
    /// </summary>
    public class
        AnalogOutputHardwareConfiguration : IDisposable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
    {
        /// <summary>
        /// Cache for Channels. It is filled once and holds the same channel objects as the two
        /// configurations. It is not rebuilt when Voltage or Current is replaced, and a copy starts
        /// with it null.
        /// </summary>
        private List<AnalogOutputChannel> channels;

        #region "Constructors"

        /// <summary>
        /// Create an object
        /// </summary>
        public AnalogOutputHardwareConfiguration()
        {
            ErrorWarnings = new List<ErrorWarning>();

            Voltage = new AnalogVoltageOutputConfiguration();
            Current = new AnalogCurrentOutputConfiguration();
        }
        /// <summary>
        /// Create and initialize object from other object
        /// </summary>
        /// <param name="other">Other object to create from.</param>
        public AnalogOutputHardwareConfiguration(AnalogOutputHardwareConfiguration other)
            : this()
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);

            // The this() call has already built fresh configurations; these clones replace them so
            // the copy shares no channels with the source.
            Voltage = other.Voltage.Clone();
            Current = other.Current.Clone();
        }
        /// <summary>
        /// Deleting object
        /// </summary>
        ~AnalogOutputHardwareConfiguration()
        {
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Error warning list
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// All channels
        /// </summary>
        public List<AnalogOutputChannel> Channels
        {
            get
            {
                if (channels == null)
                {
                    // Voltage entries come first, so the first current channel's index equals the
                    // number of voltage software channels. The update methods change these channel
                    // objects in place, so the cached list sees their new values.
                    channels = Voltage.ChannelsForSoftware.Concat(Current.ChannelsForSoftware).ToList();
                }

                return channels;
            }
        }

        /// <summary>
        /// Analog voltage output
        /// </summary>
        public AnalogVoltageOutputConfiguration Voltage { get; set; }

        /// <summary>
        /// Analog current output
        /// </summary>
        public AnalogCurrentOutputConfiguration Current { get; set; }

        /// <summary>
        /// Active Channel for Send To Device
        /// </summary>
        public int ActiveChanelsForSendToDevice
        {
            // The two masks are added together. In the current configuration's mask, its channels
            // start at bit AnalogVoltageOutputCount.
            get { return Voltage.ActiveChanelsForSendToDevice + Current.ActiveChanelsForSendToDevice; }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Resets the analog output channel.
        /// </summary>
        internal void ResetAnalogOutputChannel()
        {
            // On the current side this resets only the output type and the DTBL channels. Call
            // UpdateSoftwareHardwawreChannel afterwards to refresh the derived lists.
            Voltage.ResetChannel();
            Current.ResetChannel();
        }

        internal AnalogOutputHardwareConfiguration Clone()
        {
            return new AnalogOutputHardwareConfiguration(this);
        }

        /// <summary>
        /// Update Software Hardwawre Channel
        /// </summary>
        public void UpdateSoftwareHardwawreChannel()
        {
            // On the current side, both update steps read only the DTBL channels and the output
            // type, so they can run in either order.
            Voltage.UpdateSoftwareChannel();
            Voltage.UpdateHardwawreChannel();

            Current.UpdateSoftwareChannel();
            Current.UpdateHardwawreChannel();
        }

        /// <summary>
        /// This method disposing object.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                ErrorWarnings = null;

                // After disposal every reference is null, and further calls throw until new
                // configurations are assigned.
                Voltage.Dispose();
                Voltage = null;

                Current.Dispose();
                Current = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <param name="forReport">if set to <c>true</c> [for report].</param>
        /// <returns>XML Element</returns>
        public XElement GetXml(bool forReport = false)
        {
            XElement root = new XElement(XName.Get("AnalogOutputConfiguration"));

            // The child element names are the ones LoadXml dispatches on, so saved output loads
            // back into the matching configuration.
            root.Add(Voltage.GetXml());
            root.Add(Current.GetXml());

            return root;
        }

        /// <summary>
        /// Update to object
        /// </summary>
        /// <param name="xElement">Element to update to</param>
        public void LoadXml(XElement xElement)
        {
            const string thisName = "AnalogOutputConfiguration";

            try
            {
                if (xElement.Name == thisName)
                {
                    // A child node that is not an element makes the cast throw, and the catch
                    // below ends the load.
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "AnalogVoltageOutputConfiguration":
                                Voltage.LoadXml(node);
                                break;

                            case "AnalogCurrentOutputConfiguration":
                                Current.LoadXml(node);
                                break;

                            default:
                                // Unknown children add a warning and loading goes on. Problems
                                // inside the voltage or current elements are stored in those
                                // objects' own lists.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", thisName, node.Name.LocalName, node.GetPath("/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", thisName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath("/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Values loaded before the failure are kept; the failure adds a single warning
                // here.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", thisName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath("/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clear current errors
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

            Voltage.ClearErrors();

            Current.ClearErrors();
        }

        /// <summary>
        /// Get error list
        /// </summary>
        /// <returns></returns>
        public List<ErrorWarning> GetErrors()
        {
            // Merges this object's warnings with those from the voltage and current configurations
            // into a new list, in that order.
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);

            result.AddRange(Voltage.GetErrors());
            result.AddRange(Current.GetErrors());

            return result;
        }
        #endregion
    }
}

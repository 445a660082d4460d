/*
 * Holds the configuration for a fixed number of analog current outputs as three parallel channel
 * lists. The DTBL channels are the only ones saved to and loaded from XML; the software and
 * hardware channels are derived from them. UpdateSoftwareChannel rebuilds the software list by
 * finding the DTBL channel whose target number matches each output. UpdateHardwawreChannel spreads
 * the DTBL channels over the hardware outputs according to AnalogCurrentOutputType, and
 * ActiveChanelsForSendToDevice turns the active hardware channels into a bit mask. LoadXml records
 * problems as ErrorWarning entries instead of throwing them, and GetErrors gathers these together
 * with the DTBL channels' own entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using QuareLia.ComponentModel;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Analog current output
    /// </summary>
    public class AnalogCurrentOutputConfiguration : IDisposable
    {
        #region "Constructor"

        /// <summary>
        /// Create an object
        /// </summary>
        public AnalogCurrentOutputConfiguration()
        {
            ErrorWarnings = new List<ErrorWarning>();

            channelsForSoftware = new List<AnalogOutputChannel>();
            channelsForHardware = new List<AnalogOutputChannel>();
            channelsForDTBL = new List<AnalogOutputChannel>();

            // Every channel starts with an AnalogOutputI target. AnalogOutputChannel.LoadXml
            // parses target names with Target.GetType(), so a null Target would send that load
            // into its catch, and Active would throw.
            for (int i=0; i<Constants.AnalogCurrentOutputCount; i++)
            {
                channelsForSoftware.Add(new AnalogOutputChannel());
                channelsForSoftware[i].Target = AnalogOutputI.Not_Used;

                channelsForHardware.Add(new AnalogOutputChannel());
                channelsForHardware[i].Target = AnalogOutputI.Not_Used;

                channelsForDTBL.Add(new AnalogOutputChannel());
                channelsForDTBL[i].Target = AnalogOutputI.Not_Used;
            }
        }

        /// <summary>
        /// Create and initialize an object from the other object
        /// </summary>
        /// <param name="other">Source object</param>
        public AnalogCurrentOutputConfiguration(AnalogCurrentOutputConfiguration other) : this()
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            AnalogCurrentOutputType = other.AnalogCurrentOutputType;

            // The this() call has already built fresh lists of the right length. This loop
            // replaces each entry with a clone, so the copy shares no channel objects with the
            // source.
            for (int i =0; i<Constants.AnalogCurrentOutputCount; i++)
            {
                channelsForSoftware[i] = other.ChannelsForSoftware[i].Clone();
                channelsForHardware[i] = other.channelsForHardware[i].Clone();
                channelsForDTBL[i] = other.channelsForDTBL[i].Clone();
            }
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        ~AnalogCurrentOutputConfiguration()
        {
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Analog outputs
        /// </summary>
        private List<AnalogOutputChannel> channelsForSoftware { get; set; }

        /// <summary>
        /// Analog outputs
        /// </summary>
        private List<AnalogOutputChannel> channelsForHardware { get; set; }

        /// <summary>
        /// Analog outputs
        /// </summary>
        private List<AnalogOutputChannel> channelsForDTBL { get; set; }

        /// <summary>
        /// Error warning list
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Analog channels
        /// </summary>
        public ReadOnlyCollection<AnalogOutputChannel> ChannelsForSoftware
        {
            // AsReadOnly wraps the list without copying it. Callers cannot add or remove entries,
            // but the channel objects stay writable, and that is how the update and reset methods
            // change them.
            get { return channelsForSoftware.AsReadOnly(); }
        }

        /// <summary>
        /// Analog channels
        /// </summary>
        public ReadOnlyCollection<AnalogOutputChannel> ChannelsForHardware
        {
            get { return channelsForHardware.AsReadOnly(); }
        }

        /// <summary>
        /// Analog channels
        /// </summary>
        public ReadOnlyCollection<AnalogOutputChannel> ChannelsForDTBL
        {
            get { return channelsForDTBL.AsReadOnly(); }
        }

        /// <summary>
        /// Analog current output type
        /// </summary>
        public AnalogCurrentOutputTypes AnalogCurrentOutputType { get; set; }

        /// <summary>
        /// Active Channel for Send To Device
        /// </summary>
        public int ActiveChanelsForSendToDevice
        {
            get
            {
                int result = 0;

                // The loop runs over the software count but indexes the hardware list; the
                // constructor gives both lists the same length. Hardware channel i sets bit i +
                // AnalogVoltageOutputCount, so the current outputs sit above the voltage bits. For
                // a voltage count of N, with channels 0 and 2 active, the result is 2^N + 2^(N+2).
                for (int i = 0; i < ChannelsForSoftware.Count; i++)
                {
                    result += ChannelsForHardware[i].Active ? (int)Math.Pow(2, (i + Constants.AnalogVoltageOutputCount)) : 0;
                }

                return result;
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Resets the channel.
        /// </summary>
        public void ResetChannel()
        {
            // Only the output type and the DTBL channels are reset here. The software and hardware
            // lists keep their old values until the update methods run again.
            AnalogCurrentOutputType = AnalogCurrentOutputTypes._5_NotUsed;

            for (int i=0; i<ChannelsForDTBL.Count; i++)
            {
                ChannelsForDTBL[i].Target = AnalogOutputI.Not_Used;
                ChannelsForDTBL[i].Label = AnalogOutputI.Not_Used.GetDescription();
                ChannelsForDTBL[i].ShowActual = false;
                ChannelsForDTBL[i].ShowActual = false;
            }
        }

        /// <summary>
        /// Create a copy of the current output
        /// </summary>
        /// <returns></returns>
        public AnalogCurrentOutputConfiguration Clone()
        {
            return new AnalogCurrentOutputConfiguration(this);
        }

        /// <summary>
        /// Update Software Channel
        /// </summary>
        public void UpdateSoftwareChannel()
        {
            // These work lists are fixed at six entries, one for each current output index from 0
            // to 5 that the loops and the hardware mapping address.
            List<bool> active   = new List<bool>() { false, false, false, false, false, false } ;
            List<bool> actual   = new List<bool>() { false, false, false, false, false, false } ;
            List<string> labels = new List<string>() { Constants.NotUsedString, Constants.NotUsedString, Constants.NotUsedString, Constants.NotUsedString, Constants.NotUsedString, Constants.NotUsedString } ;
            
            for (int index = 0; index < Constants.AnalogCurrentOutputCount; index++)
            {
                // The inner loop stops at the first DTBL channel whose target converts to index +
                // 1. For example, if DTBL channel 4 has a target worth 2, then for index 1 the
                // loop ends at i = 4 and takes that channel's label and ShowActual. If no channel
                // matches, the label left over is the last DTBL channel's.
                for (int i = 0; i < Constants.AnalogCurrentOutputCount && !active[index]; i++)
                {
                    active[index] = (int)(AnalogOutputI)channelsForDTBL[i].Target == index +1;
                    labels[index] = channelsForDTBL[i].Label;
                    actual[index] = channelsForDTBL[i].ShowActual;
                }
            }

            for (int i = 0; i < Constants.AnalogCurrentOutputCount; i++)
            {
                if (active[i])
                {
                    // A software channel's target comes from its position, not from the DTBL
                    // entry, so software channel i always gets the AnalogOutputI value i + 1 when
                    // active.
                    ChannelsForSoftware[i].Target = (AnalogOutputI) (i + 1);
                    ChannelsForSoftware[i].Label = labels[i];
                    ChannelsForSoftware[i].ShowActual = actual[i];
                }
                else
                {
                    ChannelsForSoftware[i].Target = AnalogOutputI.Not_Used;
                    ChannelsForSoftware[i].Label = labels[i];
                    ChannelsForSoftware[i].ShowActual = false;
                }
            }
        }

        /// <summary>
        /// Update Hardware Channel
        /// </summary>
        public void UpdateHardwawreChannel()
        {
            List<bool> active = new List<bool>() { false, false, false, false, false, false };
            List<bool> actual = new List<bool>() { false, false, false, false, false, false };

            // Each case decides which hardware outputs each DTBL channel drives. _5_NotUsed, and
            // any type without a case, leaves every flag false, so all hardware channels become
            // Not_Used.
            switch (AnalogCurrentOutputType)
            {
                // Six separate outputs: each hardware channel copies the active state and
                // ShowActual of the DTBL channel at the same index.
                case AnalogCurrentOutputTypes._0_6x32A_100VA:
                    for (int i = 0; i < Constants.AnalogCurrentOutputCount; i++)
                    {
                        active[i] = ChannelsForDTBL[i].Active;
                        actual[i] = ChannelsForDTBL[i].ShowActual;
                    }
                    break;

                // Three channels, each driving two outputs. DTBL channel i drives hardware outputs
                // i and i + 3, so an active DTBL 1 sets hardware 1 and 4.
                case AnalogCurrentOutputTypes._1_3x64A_200VA:
                    for (int i = 0; i < Constants.AnalogCurrentOutputCount/2; i++)
                    {
                        if (ChannelsForDTBL[i].Active)
                        {
                            active[i] = active[i + 3] = true;
                            actual[i] = actual[i + 3] = ChannelsForDTBL[i].ShowActual;
                        }
                    }

                    break;

                // DTBL 0 drives hardware 0 and 1, and DTBL 1 drives hardware 3 and 4. Hardware
                // outputs 2 and 5 stay unused.
                case AnalogCurrentOutputTypes._2_2x32A_200VA:
                    if (ChannelsForDTBL[0].Active)
                    {
                        active[0] = active[1] = true;
                        actual[0] = actual[1] = ChannelsForDTBL[0].ShowActual;
                    }

                    if (ChannelsForDTBL[1].Active)
                    {
                        active[3] = active[4] = true;
                        actual[3] = actual[4] = ChannelsForDTBL[1].ShowActual;
                    }

                    break;

                // A single channel: DTBL 0 drives hardware outputs 0, 1, 3 and 4, and outputs 2
                // and 5 stay unused.
                case AnalogCurrentOutputTypes._3_1x32A_400VA:
                    if (ChannelsForDTBL[0].Active)
                    {
                        active[0] = active[1] = active[3] = active[4] = true;
                        actual[0] = actual[1] = actual[3] = actual[4] = ChannelsForDTBL[0].ShowActual;
                    }

                    break;

                // A single channel on all six outputs: DTBL 0 drives every hardware output.
                case AnalogCurrentOutputTypes._4_1x128A_400VA:
                    if (ChannelsForDTBL[0].Active)
                    {
                        active[0] = active[1] = active[2] = active[3] = active[4] = active[5] = true;
                        actual[0] = actual[1] = actual[2] = actual[3] = actual[4] = actual[5] = ChannelsForDTBL[0].ShowActual;
                    }

                    break;
            }

            // Only Target and ShowActual are written to the hardware channels; their labels are
            // left unchanged.
            for (int i = 0; i < Constants.AnalogCurrentOutputCount; i++)
            {
                if (active[i])
                {
                    ChannelsForHardware[i].Target = (AnalogOutputI) (i + 1);
                    ChannelsForHardware[i].ShowActual = actual[i];
                }
                else
                {
                    ChannelsForHardware[i].Target = AnalogOutputI.Not_Used;
                    ChannelsForHardware[i].ShowActual = false;
                }
            }
        }

        /// <summary>
        /// Disposing Object
        /// </summary>
        public void Dispose()
        {
            // After this runs, the lists and the warning list are null, so any later member that
            // touches them throws. Exceptions raised here are swallowed.
            try
            {
                ErrorWarnings.Clear();
                ErrorWarnings = null;

                Utilities.DisposeClear(channelsForSoftware);
                channelsForSoftware = null;

                Utilities.DisposeClear(channelsForHardware);
                channelsForHardware = null;

                Utilities.DisposeClear(channelsForDTBL);
                channelsForDTBL = null;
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
            XElement root = new XElement(XName.Get("AnalogCurrentOutputConfiguration"));

            // The type is written by its enum name, which LoadXml maps or parses back.
            root.Add(new XElement(XName.Get("AnalogCurrentOutputType"), AnalogCurrentOutputType));

            // Only the DTBL channels are written. The software and hardware lists are not stored
            // and are rebuilt from the DTBL channels by the update methods.
            root.Add(new XElement(XName.Get("Channels"), ChannelsForDTBL.Select(channel => channel.GetXml())));

            return root;
        }

        /// <summary>
        /// Load from XML
        /// </summary>
        /// <param name="xElement">XML object to load from</param>
        public void LoadXml(XElement xElement)
        {
            const string thisName = "AnalogCurrentOutputConfiguration";

            try
            {
                // The string converts to an XName with no namespace, so an element in any
                // namespace fails this test and only a warning is added.
                if (xElement.Name == thisName)
                {
                    // The casts expect every child node to be an element. A comment or text node
                    // throws here and ends the load in the catch.
                    for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case "AnalogCurrentOutputType":
                                // Older type names are mapped onto current members. Any other name
                                // goes to Enum.Parse, which throws on an unknown name; the catch
                                // then ends the load with a warning.
                                switch (node.Value)
                                {
                                    case "_0_6x32A_350VA":
                                    case "_2_3x32A_350VA":
                                    case "_3_3x32A_350VA":
                                        AnalogCurrentOutputType = AnalogCurrentOutputTypes._0_6x32A_100VA;
                                        break;

                                    case "_1_3x64A_700VA":
                                        AnalogCurrentOutputType = AnalogCurrentOutputTypes._1_3x64A_200VA;
                                        break;
                                    case "_4_NotUsed":
                                        AnalogCurrentOutputType = AnalogCurrentOutputTypes._5_NotUsed;
                                        break;

                                    default:
                                        AnalogCurrentOutputType =
                                            (AnalogCurrentOutputTypes)Enum.Parse(typeof(AnalogCurrentOutputTypes), node.Value);
                                        break;
                                }
                                break;

                            case "Channels":
                                // Channels are matched by position. Extra elements beyond the DTBL
                                // count throw when indexed, and the channels loaded before that
                                // stay loaded. Fewer elements leave the remaining channels
                                // unchanged.
                                List<XElement> channels = node.Elements().ToList();

                                for (int i = 0; i < channels.Count; i++)
                                {
                                    ChannelsForDTBL[i].LoadXml(channels[i]);
                                }
                                break;

                            default:
                                // Unknown children only add a warning, and the loop goes on with
                                // the next node.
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
                // Any exception, including one from a null xElement, stops the load at that point
                // and adds one warning; values already applied are kept.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", thisName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath("/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clear errors
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

            // Only the DTBL channels' errors are cleared, because only those channels are loaded
            // from XML.
            for (int i = 0; i < ChannelsForDTBL.Count; i++)
            {
                ChannelsForDTBL[i].ClearErrors();
            }
        }

        /// <summary>
        /// Get errors list
        /// </summary>
        /// <returns></returns>
        public List<ErrorWarning> GetErrors()
        {
            // The result is a new list, so callers can change it without affecting the stored
            // warnings. It holds this object's warnings followed by those of each DTBL channel in
            // order.
            List<ErrorWarning> result = new List<ErrorWarning>(ErrorWarnings);

            for (int i = 0; i < ChannelsForDTBL.Count; i++)
            {
                result.AddRange(ChannelsForDTBL[i].GetErrors());
            }

            return result;
        }
        #endregion
    }
}

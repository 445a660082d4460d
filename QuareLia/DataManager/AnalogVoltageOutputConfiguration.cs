/*
 * Holds one analog voltage output setup as three channel lists, each of
 * Constants.AnalogVoltageOutputCount entries. The DTBL list is the one that is edited, saved and
 * loaded. UpdateSoftwareChannel and UpdateHardwawreChannel derive the software and hardware lists
 * from it, and the hardware mapping also depends on AnalogVoltageOutputType, so those two lists
 * match the DTBL list and type only as of the last update call. ActiveChanelsForSendToDevice packs
 * the hardware list into a bitmask. GetErrors merges ErrorWarnings with the DTBL channels' own
 * errors.
 */
using System;
using System.Collections.Generic;
using QuareLia;
using System.Linq;
using System.Xml.Linq;
using QuareLia.ComponentModel;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public class AnalogVoltageOutputConfiguration : IDisposable
    {
        #region constractors
        /// <summary>
        /// Fills all three lists with the same number of fresh Not_Used channels, so every index
        /// below Constants.AnalogVoltageOutputCount is valid in each list from construction on.
        /// </summary>
        public AnalogVoltageOutputConfiguration()
        {
            ErrorWarnings = new List<ErrorWarning>();
                
            channelsForSoftware = new List<AnalogOutputChannel>();
            channelsForHardware = new List<AnalogOutputChannel>();
            channelsForDTBL = new List<AnalogOutputChannel>();

            for (int i = 0; i < Constants.AnalogVoltageOutputCount; i++)
            {
                channelsForSoftware.Add(new AnalogOutputChannel());
                channelsForSoftware[i].Target = AnalogOutputV.Not_Used;
                
                channelsForHardware.Add(new AnalogOutputChannel());
                channelsForHardware[i].Target = AnalogOutputV.Not_Used;

                channelsForDTBL.Add(new AnalogOutputChannel());
                channelsForDTBL[i].Target = AnalogOutputV.Not_Used;
            }  
        }

        /// <summary>
        /// The default constructor runs first so the lists already have their full length; each
        /// slot is then replaced by a clone, so the other instance must hold at least
        /// Constants.AnalogVoltageOutputCount channels per list.
        /// </summary>
        public AnalogVoltageOutputConfiguration(AnalogVoltageOutputConfiguration other):this()
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            AnalogVoltageOutputType = other.AnalogVoltageOutputType;

            for (int i = 0; i < Constants.AnalogVoltageOutputCount; i++)
            {
                channelsForSoftware[i] = other.channelsForSoftware[i].Clone();
                channelsForHardware[i] = other.channelsForHardware[i].Clone();
                channelsForDTBL[i] = other.channelsForDTBL[i].Clone();
            }
        }

        ~AnalogVoltageOutputConfiguration()
        {
        }
        #endregion

        private List<AnalogOutputChannel> channelsForSoftware { get; set; }
        private List<AnalogOutputChannel> channelsForHardware { get; set; }
        private List<AnalogOutputChannel> channelsForDTBL { get; set; }
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// AsReadOnly blocks adding or replacing slots, but it hands out the channel objects
        /// themselves, so setting Target, Label or ShowActual through these views changes this
        /// configuration.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<AnalogOutputChannel> ChannelsForSoftware { get { return channelsForSoftware.AsReadOnly(); } }
        public System.Collections.ObjectModel.ReadOnlyCollection<AnalogOutputChannel> ChannelsForHardware { get { return channelsForHardware.AsReadOnly(); } }
        public System.Collections.ObjectModel.ReadOnlyCollection<AnalogOutputChannel> ChannelsForDTBL { get { return channelsForDTBL.AsReadOnly(); } }

        public AnalogVoltageOutputTypes AnalogVoltageOutputType { get; set; }

        /// <summary>
        /// Bit i is set when hardware channel i is Active, so output 1 is bit 0 and output 6 is bit
        /// 5. For example, with hardware channels 0 and 5 active the value is 1 + 32 = 33. The loop
        /// bound comes from the software list, which has the same length as the hardware list.
        /// </summary>
        public int ActiveChanelsForSendToDevice //1==0b000001 , 2==0b000010 , 3==0b000011 , 4==0b000100 , Output 1-6
        {
            get
            {
                int s = 0;
                for (int i = 0; i < ChannelsForSoftware.Count; i++)
                {
                    s += (int)(ChannelsForHardware[i].Active ? Math.Pow(2, i) : 0);
                }

                return s;
            }
        }

        /// <summary>
        /// Only the type and the DTBL channels are reset; the software and hardware lists keep
        /// their values until an update method runs.
        /// </summary>
        internal void ResetChannel()
        {
            AnalogVoltageOutputType = AnalogVoltageOutputTypes._6_NotUsed;

            for (int i = 0; i < ChannelsForDTBL.Count; i++)
            {
                ChannelsForDTBL[i].Target = AnalogOutputV.Not_Used;
                ChannelsForDTBL[i].Label = AnalogOutputV.Not_Used.GetDescription();
                ChannelsForDTBL[i].ShowActual = false;
            }
        }

        public AnalogVoltageOutputConfiguration Clone()
        {
            return new AnalogVoltageOutputConfiguration(this);
        }

        /// <summary>
        /// Inverts the DTBL mapping: software output i (0-based) takes the DTBL channel whose
        /// Target has the numeric value i + 1. The fixed six-entry scratch lists require
        /// Constants.AnalogVoltageOutputCount to be at most six.
        /// </summary>
        public void UpdateSoftwareChannel()
        {
            List<bool> states = new List<bool>() { false, false, false, false, false, false };
            List<bool> showAct = new List<bool>() { false, false, false, false, false, false };
            List<string> labels = new List<string>() { Constants.NotUsedString, Constants.NotUsedString, Constants.NotUsedString, Constants.NotUsedString, Constants.NotUsedString, Constants.NotUsedString };

            for (int i = 0; i < Constants.AnalogVoltageOutputCount; i++)
            {
                // The scan stops after the first match, so the lower DTBL index wins. For example,
                // if DTBL[2] and DTBL[4] both target value 1, software output 0 takes DTBL[2]'s
                // label and ShowActual.
                for (int targetChannel = 0; targetChannel < Constants.AnalogVoltageOutputCount && states[i] == false; targetChannel++)
                {
                    states[i] = (int)(AnalogOutputV)ChannelsForDTBL[targetChannel].Target == i + 1;
                    labels[i] = ChannelsForDTBL[targetChannel].Label;
                    showAct[i] = ChannelsForDTBL[targetChannel].ShowActual;
                }
            }


            for (int i = 0; i < Constants.AnalogVoltageOutputCount; i++)
            {
                if (states[i])
                {
                    ChannelsForSoftware[i].Target = (AnalogOutputV)(i + 1);
                    ChannelsForSoftware[i].Label = labels[i];
                    ChannelsForSoftware[i].ShowActual = showAct[i];
                }
                else
                {
                    ChannelsForSoftware[i].Target = AnalogOutputV.Not_Used;
                    ChannelsForSoftware[i].Label = labels[i];
                    ChannelsForSoftware[i].ShowActual = false;
                }
            }
        }

        /// <summary>
        /// Routes DTBL channels onto physical outputs by AnalogVoltageOutputType, reading Active
        /// rather than Target. Any type without a case here, such as _6_NotUsed, leaves every state
        /// false, so all hardware channels become Not_Used. Hardware labels are never written.
        /// </summary>
        public void UpdateHardwawreChannel()
        {
            List<bool> states = new List<bool>() { false, false, false, false, false, false };
            List<bool> showAct = new List<bool>() { false, false, false, false, false, false };

            AnalogVoltageOutputTypes type = AnalogVoltageOutputType;

            switch (type)
            {
                case AnalogVoltageOutputTypes._0_4x150V_60VA:
                    {
                        //1->1
                        //2->2
                        //3->3
                        //4->6
                        for (int i = 0; i < Constants.AnalogVoltageOutputCount - 3; i++)
                        {
                            // With six outputs this loop copies DTBL channels 0 to 2 one to one.
                            // DTBL channel 3 then goes to index 5, leaving indices 3 and 4 unused.
                            states[i] = ChannelsForDTBL[i].Active;
                            showAct[i] = ChannelsForDTBL[i].ShowActual;
                        }

                        //4->6
                        states[5] = ChannelsForDTBL[3].Active;
                        showAct[5] = ChannelsForDTBL[3].ShowActual;
                    }

                    break;

                case AnalogVoltageOutputTypes._1_1x150V_120VA:
                    {
                        //1->1,6
                        if (ChannelsForDTBL[0].Active)
                        {
                            // In the single-channel types only DTBL channel 0 counts, and every
                            // output it drives shares its ShowActual.
                            states[0] = states[5] = true;
                            showAct[0] = showAct[5] = ChannelsForDTBL[0].ShowActual;
                        }
                    }

                    break;

                case AnalogVoltageOutputTypes._2_1x300V_120VA:
                    {
                        //1->1,2
                        if (ChannelsForDTBL[0].Active)
                        {
                            states[0] = states[1] = true;
                            showAct[0] = showAct[1] = ChannelsForDTBL[0].ShowActual;
                        }
                    }

                    break;

                case AnalogVoltageOutputTypes._3_1x450V_200VA:
                    {
                        //1->1,2,6
                        if (ChannelsForDTBL[0].Active)
                        {
                            states[0] = states[1] = states[5] = true;
                            showAct[0] = showAct[1] = showAct[5] = ChannelsForDTBL[0].ShowActual;
                        }
                    }

                    break;
            }


            // Output i gets Target i + 1, the same numbering UpdateSoftwareChannel uses. For
            // example, for _1_1x150V_120VA with DTBL channel 0 active, indices 0 and 5 become
            // targets 1 and 6.
            for (int i = 0; i < Constants.AnalogVoltageOutputCount; i++)
            {
                if (states[i])
                {
                    ChannelsForHardware[i].Target = (AnalogOutputV)(i + 1);
                    ChannelsForHardware[i].ShowActual = showAct[i];
                }
                else
                {
                    ChannelsForHardware[i].Target = AnalogOutputV.Not_Used;
                    ChannelsForHardware[i].ShowActual = false;
                }
            }
        }

        #region implement IDispose
        /// <summary>
        /// The catch swallows any exception, so a second call fails at the first Clear on a null
        /// list and changes nothing. Afterwards the read-only views throw, because AsReadOnly is
        /// called on null.
        /// </summary>
        public void Dispose()
        {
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
            catch { }
        }
        #endregion  

        /// <summary>
        /// Writes only the type and the DTBL channels; the software and hardware lists are derived
        /// from these by the update methods.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xml = new XElement(XName.Get("AnalogVoltageOutputConfiguration"));

            xml.Add(new XElement(XName.Get("AnalogVoltageOutputType"), this.AnalogVoltageOutputType));
            xml.Add(new XElement(XName.Get("ChannelsForDTBL"), ChannelsForDTBL.Select(channel => channel.GetXml(false))));

            return xml;
        }

        public void LoadXml(XElement xElement)
        {
            String logString = "AnalogVoltageOutputConfiguration";

            try
            {
                // A root with any other name only adds an Invalid element warning and loads
                // nothing.
                if (xElement.Name == logString)
                {
                    for (XElement element = xElement.FirstNode as XElement; element != null; element = element.NextNode as XElement)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "AnalogVoltageOutputType":
                                switch (element.Value)
                                {
                                    // These two names map to _0_4x150V_60VA and _6_NotUsed. Any
                                    // other text goes to Enum.Parse, which throws on an unknown
                                    // name; the outer catch then records Invalid element and skips
                                    // the remaining children.
                                    case "_0_4x200V_40VA":
                                        this.AnalogVoltageOutputType = AnalogVoltageOutputTypes._0_4x150V_60VA;
                                        break;

                                    case "_1_NotUsed":
                                        this.AnalogVoltageOutputType = AnalogVoltageOutputTypes._6_NotUsed;
                                        break;

                                    default:
                                        this.AnalogVoltageOutputType = (AnalogVoltageOutputTypes)Enum.Parse(typeof(AnalogVoltageOutputTypes), element.Value);
                                        break;
                                }

                                break;

                            // Children load into DTBL channels by position. If there are fewer
                            // children, the later channels are left unchanged. An extra child
                            // throws on its index, and the catch records Invalid element after the
                            // earlier channels have already loaded.
                            case "Channels":
                            case "ChannelsForDTBL":
                                {
                                    var xChannels = element.Elements().ToList();

                                    for (int i = 0; i < xChannels.Count(); i++)
                                    {
                                        this.ChannelsForDTBL[i].LoadXml(xChannels[i]);
                                    }
                                }

                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", logString, element.Name.LocalName, element.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", logString, (String)xElement == null ? "" : xElement.Name.LocalName, (String)xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement ends up here because reading its Name throws. Converting a null
                // XElement to string gives null, so the warning gets an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", logString, (String)xElement == null ? "" : xElement.Name.LocalName, (String)xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            for (int i = 0; i < ChannelsForDTBL.Count; i++)
            {
                ChannelsForDTBL[i].ClearErrors();
            }
        }

        /// <summary>
        /// Returns a new list, so changing it leaves ErrorWarnings untouched. It holds this
        /// object's warnings first, then each DTBL channel's errors in index order.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> res = new List<ErrorWarning>(ErrorWarnings);

            for (int i = 0; i < ChannelsForDTBL.Count; i++)
            {
                res.AddRange(ChannelsForDTBL[i].GetErrors());
            }

            return res;
        }
        }
    }

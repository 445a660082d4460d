/*
 * Holds the two stages of a differential element, each a pickup current and a pickup time, as four
 * RioParameterBlock children read and written through typed properties. The constructor creates
 * the parameters, sets defaults and attaches them in a fixed order that the copy constructor reads
 * back by index. GetRio writes the stage values as indented text, LoadRio fills them from an
 * element tree with one child per setting, and LoadParameters hands single parameter elements to
 * the matching parameter.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using QuareLia.Rio.ObjectModel;
using QuareLia.Arithmetic;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    public class Differential : RioBlock, IDisposable
    {
        
        #region Constructors
        #region Constructors /Initialize
        /// <summary>
        /// Creates the higher stage (IDIFFGG, TDIFFGG) and the lower stage (IDIFFG, TDIFFG) with
        /// currents in In and times in s, each limited to 0 up to 1e16. The typed setters in the
        /// defaults region need the parameters to exist, so they come after creation.
        /// </summary>
        public Differential(bool forReport)
            : base(forReport, "DIFF",
                               "Diff",
                               "Diff sub-block",
                               RIOBlockTypes.DIFF_DIFF,
                               XRioVersions.Universal)
        {
            #region Create Parameters
            //Parameters
            IDiffGGParameter = new RioParameterBlock(forReport, "IDIFFGG",
                                                 "Idiff>>",
                                                 "Higher differential current",
                                                 RioDataTypes.Real,
                                                 0, 10000000000000000,
                                                 true,
                                                Multipliers.NoMultiplier,
                                                 "In",
                                                 2, 4,
                                                 XRioVersions.Universal);
            // This extra setup is applied only to the two current parameters, not to the two
            // times.
            IDiffGGParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);


            TDiffGGParameter = new RioParameterBlock(forReport, "TDIFFGG",
                                                 "tdiff>>",
                                                 "Higher differential pick up time",
                                                 RioDataTypes.Real,
                                                 0, 10000000000000000,
                                                 true,
                                                 Multipliers.NoMultiplier,
                                                 "s",
                                                 2, 4,
                                                 XRioVersions.Universal);

            IDiffGParameter = new RioParameterBlock(forReport, "IDIFFG",
                                                 "Idiff>",
                                                 "Differential current",
                                                 RioDataTypes.Real,
                                                 0, 10000000000000000,
                                                 true,
                                                 Multipliers.NoMultiplier,
                                                 "In",
                                                 2, 4,
                                                 XRioVersions.Universal);
            IDiffGParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);

            TDiffGParameter = new RioParameterBlock(forReport, "TDIFFG",
                                                 "tdiff>",
                                                 "Differential pick up time",
                                                 RioDataTypes.Real,
                                                 0, 10000000000000000,
                                                 true,
                                                 Multipliers.NoMultiplier,
                                                 "s",
                                                 2, 4,
                                                 XRioVersions.Universal);
            #endregion

            #region Default Values
            // Defaults: the higher stage at 2 In after 0.030 s, the lower stage at 0.3 In after
            // 0.030 s.
            IDiffGG = 2;
            TDiffGG = 0.030;
            IDiffG = 0.3;
            TDiffG = 0.030;
            #endregion

            #region Add Children
            // The order of these calls fixes ChildParameters positions 0 to 3 as IDIFFGG, TDIFFGG,
            // IDIFFG, TDIFFG, which the copy constructor depends on.
            AddChild(IDiffGGParameter, false);
            AddChild(TDiffGGParameter, false);
            AddChild(IDiffGParameter, false);
            AddChild(TDiffGParameter, false);
            #endregion
        }

        /// <summary>
        /// After base(other), the four typed references are bound to this object's own
        /// ChildParameters by position, so reordering the AddChild calls above would bind them to
        /// the wrong settings.
        /// </summary>
        public Differential(Differential other)
            : base(other)
        {
            IDiffGGParameter = (RioParameterBlock)ChildParameters[0];
            TDiffGGParameter = (RioParameterBlock)ChildParameters[1];
            IDiffGParameter = (RioParameterBlock)ChildParameters[2];
            TDiffGParameter = (RioParameterBlock)ChildParameters[3];
        }

        #region Destructors

        ~Differential()
        {
        }
        #endregion
        #endregion
        #endregion


        #region Parameters
        public RioParameterBlock IDiffGGParameter { get; set; }

        public RioParameterBlock TDiffGGParameter { get; set; }

        public RioParameterBlock IDiffGParameter { get; set; }

        public RioParameterBlock TDiffGParameter { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Each typed property works on the Content inside its parameter's data, so there is no
        /// separate copy to keep in step.
        /// </summary>
        public double IDiffGG
        {
            get { return (IDiffGGParameter.Data.Value as Content).Value; }
            set { (IDiffGGParameter.Data.Value as Content).Value = value; }
        }

        public double TDiffGG
        {
            get { return (TDiffGGParameter.Data.Value as Content).Value; }
            set { (TDiffGGParameter.Data.Value as Content).Value = value; }
        }

        public double IDiffG
        {
            get { return (IDiffGParameter.Data.Value as Content).Value; }
            set { (IDiffGParameter.Data.Value as Content).Value = value; }
        }

        public double TDiffG
        {
            get { return (TDiffGParameter.Data.Value as Content).Value; }
            set { (TDiffGParameter.Data.Value as Content).Value = value; }
        }

        #endregion

        #region LomXml
        /// <summary>
        /// Routes one parameter element by local name to that parameter's LoadXml; any other name
        /// adds a warning and is skipped rather than thrown.
        /// </summary>
        public override void LoadParameters(XElement element)
        {

            switch (element.Name.LocalName)
            {
                case "IDIFFGG":
                    IDiffGGParameter.LoadXml(element);
                    break;
                case "TDIFFGG":
                    TDiffGGParameter.LoadXml(element);
                    break;
                case "IDIFFG":
                    IDiffGParameter.LoadXml(element);
                    break;
                case "TDIFFG":
                    TDiffGParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                                        TagName,
                                                        element.Name.LocalName,
                                                        Utilities.GetPath(element, "/"),
                                                        ErrorWarningTypes.Warning));
                    break;
            }
        }
        #endregion

        #region ICloneable implementation
        /// <summary>
        /// Clone uses the copy constructor, so the copy's typed properties point at the copy's own
        /// parameters.
        /// </summary>
        public override Object Clone()
        {
            return new Differential(this);
        }
        #endregion


        #region 	Rio
        /// <summary>
        /// Writes the block as indented text, one setting per line, with CRLF endings. The keys
        /// here are IDIFF&gt;&gt; and IDIFF&gt; while LoadRio reads IDIFFGG and IDIFFG, so the text
        /// is only read back after the parser has renamed the tags. Numbers use the invariant
        /// culture's format.
        /// </summary>
        public string GetRio()
        {
            string data = "";
            data = data + "\t\t\tBEGIN DIFF\r\n";
            // With the defaults the first two value lines read IDIFF>> 2 and TDIFF>> 0.03; the
            // invariant culture keeps the decimal separator a dot.
            data = data + "\t\t\t\tIDIFF>> " + IDiffGG.ToString(CultureInfo.InvariantCulture) + "\r\n";
            data = data + "\t\t\t\tTDIFF>> " + TDiffGG.ToString(CultureInfo.InvariantCulture) + "\r\n";
            data = data + "\t\t\t\tIDIFF> " + IDiffG.ToString(CultureInfo.InvariantCulture) + "\r\n";
            data = data + "\t\t\t\tTDIFF> " + TDiffG.ToString(CultureInfo.InvariantCulture) + "\r\n";
            data = data + "\t\t\tEND DIFF\r\n";
            return data;
        }

        /// <summary>
        /// Reads only an element named exactly DIFF; any other name changes nothing and adds no
        /// warning. Child tags may come in any order, a tag left out keeps its current value, a
        /// repeated tag leaves the last value read, and the walk stops at the first child node that
        /// is not an element.
        /// </summary>
        public void LoadRio(XElement xElement)
        {
            #region LoadXml
            try
            {
                if (xElement.Name == "DIFF")
                {
                    for (XElement tempXElement = xElement.FirstNode as XElement;
                                 tempXElement != null;
                                 tempXElement = tempXElement.NextNode as XElement)
                    {
                        switch (tempXElement.Name.LocalName)
                        {
                            case "IDIFFG":
                                IDiffG = Utilities.ParseDouble(tempXElement, TagName, ErrorWarnings);
                                break;

                            case "TDIFFG":
                                TDiffG = Utilities.ParseDouble(tempXElement, TagName, ErrorWarnings);
                                break;

                            case "IDIFFGG":
                                IDiffGG = Utilities.ParseDouble(tempXElement, TagName, ErrorWarnings);
                                break;

                            case "TDIFFGG":
                                TDiffGG = Utilities.ParseDouble(tempXElement, TagName, ErrorWarnings);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                                    TagName,
                                                    tempXElement.Name.LocalName,
                                                    Utilities.GetPath(tempXElement, "/"),
                                                    ErrorWarningTypes.Warning));
                                break;
                        }

                    }

                }
            }
            catch
            {
                // A null xElement reaches here through the Name access, hence the empty-string
                // fallbacks; values set before the exception stay.
                ErrorWarnings.Add(new ErrorWarning("Invalid element",
                                       TagName,
                                       xElement == null ? "" : xElement.Name.LocalName,
                                       xElement == null ? "" : Utilities.GetPath(xElement, "/"),
                                       ErrorWarningTypes.Warning));
                #endregion
            }

        }
        #endregion

    }
}

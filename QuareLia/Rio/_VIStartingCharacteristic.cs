using System;
using QuareLia.Arithmetic;

namespace QuareLia.Rio
{
   /// <summary>
   /// The VI Starting Characteristic Block
   /// </summary>
   public class _VIStartingCharacteristic : ObjectModel.RioBlock, System.ICloneable, System.IDisposable
   {
      #region Constructors and destructors
      /// <summary>
      /// Voltage-dependent overcurrent starting characteristic with two pick-up currents and their
      /// voltage thresholds for line-neutral and line-line faults.
      /// </summary>
      public _VIStartingCharacteristic(bool forReport)
         : base(forReport, "CHARVIS", "Characteristic", "VI Starting characteristic", QuareLia.Rio.ObjectModel.RIOBlockTypes.VISTARTING_CHAR, ObjectModel.XRioVersions.Universal)
      {
         // Create the parameter to hold the IG data and call it "IG"
         IGParameter = new QuareLia.Rio.ObjectModel.RioParameterBlock(
            forReport,
             "IG",
             "I > ",
             "First pick-up current",
             QuareLia.Rio.ObjectModel.RioDataTypes.Real,
             0.05,
             DataManager.Constants.RioInfinity,
             true,
             Multipliers.NoMultiplier,
             "A",
             2,
             4,
             ObjectModel.XRioVersions.Universal);

         // Create the parameter to hold the IGG data and call it "IGG"
         IGGParameter = new QuareLia.Rio.ObjectModel.RioParameterBlock(
             forReport,
             "IGG",
             "I >> ",
             "Second pick-up current",
             QuareLia.Rio.ObjectModel.RioDataTypes.Real,
             0.05,
             DataManager.Constants.RioInfinity,
             true,
             Multipliers.NoMultiplier,
             "A",
             2,
             4,
             ObjectModel.XRioVersions.Universal);

         // Create the parameter to hold the VLN(IG) data and call it "VLNIG"
         VLNIGParameter = new QuareLia.Rio.ObjectModel.RioParameterBlock(
               forReport,
             "VLNIG",
             "VLN(I >)",
             "Voltage to I> for line - neutral faults",
             QuareLia.Rio.ObjectModel.RioDataTypes.Real,
             0,
             DataManager.Constants.RioInfinity,
             true,
             Multipliers.NoMultiplier,
             "V",
             2,
             4,
             ObjectModel.XRioVersions.Universal);

         // Create the parameter to hold the VLN(IGG) data and call it "VLNIGG"
         VLNIGGParameter = new QuareLia.Rio.ObjectModel.RioParameterBlock(
             forReport,
             "VLNIGG",
             "VLN(I >>)",
             "Voltage to I >> for line - neutral faults",
             QuareLia.Rio.ObjectModel.RioDataTypes.Real,
             0,
             DataManager.Constants.RioInfinity,
             true,
             Multipliers.NoMultiplier,
             "V",
             2,
             4,
             ObjectModel.XRioVersions.Universal);

         // Create the parameter to hold the VLL(IG) data and call it "VLLIG"
         VLLIGParameter = new QuareLia.Rio.ObjectModel.RioParameterBlock(
             forReport,
             "VLLIG",
             "VLL(I >)",
             "Voltage to I > for line - line faults",
             QuareLia.Rio.ObjectModel.RioDataTypes.Real,
             0,
             DataManager.Constants.RioInfinity,
             true,
             Multipliers.NoMultiplier,
             "V",
             2,
             4,
             ObjectModel.XRioVersions.Universal);

         // Create the parameter to hold the VLL(IGG) data and call it "VLLIGG"
         VLLIGGParameter = new QuareLia.Rio.ObjectModel.RioParameterBlock(
             forReport,
             "VLLIGG",
             "VLL(I >>)",
             "Voltage to I >> for line - line faults",
             QuareLia.Rio.ObjectModel.RioDataTypes.Real,
             0,
             DataManager.Constants.RioInfinity,
             true,
             Multipliers.NoMultiplier,
             "V",
             2,
             4,
             ObjectModel.XRioVersions.Universal);

         // Default values
         IG = 0.2;
         // Default pick-up currents of 0.2 A and 1.8 A are above the 0.05 A minimum of both
         // current parameters.
         IGG = 1.8;
         // Default line-neutral thresholds are 48 V for both stages, and the line-line thresholds
         // below are 80 V; voltage parameters accept 0 and above.
         VLNIG = 48.0;
         VLNIGG = 48.0;
         VLLIG = 80.0;
         VLLIGG = 80.0;

         // Parameters
         AddChild(IGParameter, false);
         AddChild(IGGParameter, false);
         AddChild(VLNIGParameter, false);
         AddChild(VLNIGGParameter, false);
         AddChild(VLLIGParameter, false);
         AddChild(VLLIGGParameter, false);
      }

      // A copy constructor that creates a copy of the other instance
      public _VIStartingCharacteristic(_VIStartingCharacteristic other)
        : base(other)
      {
         // These properties are rebound to the copied children by position, so the copy never
         // edits the source's parameters.
         IGParameter = (ChildParameters[0] as QuareLia.Rio.ObjectModel.RioParameterBlock);
         IGGParameter = (ChildParameters[1] as QuareLia.Rio.ObjectModel.RioParameterBlock);
         VLNIGParameter = (ChildParameters[2] as QuareLia.Rio.ObjectModel.RioParameterBlock);
         VLNIGGParameter = (ChildParameters[3] as QuareLia.Rio.ObjectModel.RioParameterBlock);
         VLLIGParameter = (ChildParameters[4] as QuareLia.Rio.ObjectModel.RioParameterBlock);
         VLLIGGParameter = (ChildParameters[5] as QuareLia.Rio.ObjectModel.RioParameterBlock);
      }

      ~_VIStartingCharacteristic()
      {
      }
      #endregion

      #region Properties
      /// <summary>
      /// The IG parameter
      /// </summary>
      public QuareLia.Rio.ObjectModel.RioParameterBlock IGParameter { get; set; }

      /// <summary>
      /// The IGG parameter
      /// </summary>
      public QuareLia.Rio.ObjectModel.RioParameterBlock IGGParameter { get; set; }

      /// <summary>
      /// The VLNIG parameter
      /// </summary>
      public QuareLia.Rio.ObjectModel.RioParameterBlock VLNIGParameter { get; set; }

      /// <summary>
      /// The VLNIGG parameter
      /// </summary>
      public QuareLia.Rio.ObjectModel.RioParameterBlock VLNIGGParameter { get; set; }

      /// <summary>
      /// The VLLIG parameter
      /// </summary>
      public QuareLia.Rio.ObjectModel.RioParameterBlock VLLIGParameter { get; set; }

      /// <summary>
      /// The VLLIGG parameter
      /// </summary>
      public QuareLia.Rio.ObjectModel.RioParameterBlock VLLIGGParameter { get; set; }

      /// <summary>
      /// Property to get and set the value in the IG parameter
      /// </summary>
      public double IG
      {
         get
         {
            // The getter and setter act on the parameter's stored Content, so IG always reflects
            // the loaded XML value.
            return (IGParameter.Data.Value as QuareLia.Arithmetic.Content).Value;
         }

         set
         {
            (IGParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value;
         }
      }

      /// <summary>
      /// Property to get and set the value in the IGG parameter
      /// </summary>
      public double IGG
      {
         get
         {
            return (IGGParameter.Data.Value as QuareLia.Arithmetic.Content).Value;
         }

         set
         {
            (IGGParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value;
         }
      }

      /// <summary>
      /// Property to get and set the value in the VLNIG parameter
      /// </summary>
      public double VLNIG
      {
         get
         {
            return (VLNIGParameter.Data.Value as QuareLia.Arithmetic.Content).Value;
         }

         set
         {
            (VLNIGParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value;
         }
      }

      /// <summary>
      /// Property to get and set the value in the VLNIGG parameter
      /// </summary>
      public double VLNIGG
      {
         get
         {
            return (VLNIGGParameter.Data.Value as QuareLia.Arithmetic.Content).Value;
         }

         set
         {
            (VLNIGGParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value;
         }
      }

      /// <summary>
      /// Property to get and set the value in the VLLIG parameter
      /// </summary>
      public double VLLIG
      {
         get
         {
            return (VLLIGParameter.Data.Value as QuareLia.Arithmetic.Content).Value;
         }

         set
         {
            (VLLIGParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value;
         }
      }

      /// <summary>
      /// Property to get and set the value in the VLLIGG parameter
      /// </summary>
      public double VLLIGG
      {
         get
         {
            return (VLLIGGParameter.Data.Value as QuareLia.Arithmetic.Content).Value;
         }

         set
         {
            (VLLIGGParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value;
         }
      }
      #endregion

      #region Overriden functions

      /// <summary>
      /// Implementation from ObjectModel._RioBlock abstract class
      /// Called when an XML file should be loaded (Got the name of the instance from Load())
      /// </summary>
      /// <param name="element">XML Block from RIO file</param>
      public override void LoadParameters(System.Xml.Linq.XElement element)
      {
         switch (element.Name.LocalName)
         {
            // Each case must use the same tag as that parameter's constructor; any other element
            // name adds only a warning and the values stay at their defaults.
            case "IG": IGParameter.LoadXml(element); break;
            case "IGG": IGGParameter.LoadXml(element); break;
            case "VLNIG": VLNIGParameter.LoadXml(element); break;
            case "VLNIGG": VLNIGGParameter.LoadXml(element); break;
            case "VLLIG": VLLIGParameter.LoadXml(element); break;
            case "VLLIGG": VLLIGGParameter.LoadXml(element); break;

            // Unknown elements are recorded as warnings and do not stop the load.
            default: ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, element.Name.LocalName, element.GetPath(), ErrorWarningTypes.Warning)); break;
         }
      }

      /// <summary>
      /// Implementation from abstract ObjectModel._RIOBlock
      /// </summary>
      /// <returns>The updated cloned RIOBlock</returns>
      public override object Clone()
      {
         // Cloning goes through the copy constructor, so the clone's parameter properties point at
         // its own children.
         return new _VIStartingCharacteristic(this);
      }
      #endregion
   }
}

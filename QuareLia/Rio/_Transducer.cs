/*
 * Models a transducer block as five parameter children (output type, angle reference, error
 * reference, settling time, CT star point) plus a list of TransducerFunction child blocks. The
 * typed properties read and write straight through each parameter's enumeration or content data,
 * so the parameters must exist before any property is touched. Both constructors add or rebind the
 * parameters in one fixed child order, and the copy constructor depends on that order. Each change
 * of the output parameter is forwarded to every enabled function, and loading XML refreshes the
 * stored "Old" snapshots.
 */
namespace QuareLia.Rio
{
   public class _Transducer : ObjectModel.RioBlock, System.ICloneable, System.IDisposable
   {
      // Constructors and destructors
      public _Transducer(bool forReport)
         : base(forReport, "TRANSDUCER", "Transducer", "Transducer function block", ObjectModel.RIOBlockTypes.TRANSDUCER, ObjectModel.XRioVersions.Universal)
      {
         // EnumList is filled from TransducerOutputTypes so that the parameter's integer Value
         // lines up with the enum members that the Output property casts back.
         OutputParameter = new ObjectModel.RioParameterBlock(forReport, "TRDCR_OUT", "Output", "Transducer output", ObjectModel.RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "", 2, 4, ObjectModel.XRioVersions.Universal);
         (OutputParameter.Data as ObjectModel._Enumeration).EnumList = ComponentModel.EnumExtentions.ToStringList(typeof(TransducerOutputTypes), 0);

         AngleCalculationParameter = new ObjectModel.RioParameterBlock(forReport, "ANGLE_REF", "Angle Calculation", "Angle reference", ObjectModel.RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "", 2, 4, ObjectModel.XRioVersions.Universal);
         (AngleCalculationParameter.Data as ObjectModel._Enumeration).EnumList = ComponentModel.EnumExtentions.ToStringList(typeof(TransducerAngleCalculationTypes), 0);

         ErrorReferenceParameter = new ObjectModel.RioParameterBlock(forReport, "ERROR_REF", "Error Ref.", "Fullscale error reference", ObjectModel.RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "", 2, 4, ObjectModel.XRioVersions.Universal);
         (ErrorReferenceParameter.Data as ObjectModel._Enumeration).EnumList = ComponentModel.EnumExtentions.ToStringList(typeof(TransducerErrorReferenceTypes), 0);

         // Unlike the four enumerations, settling time is a Real limited to the range 0 to 838, in
         // seconds.
         SettlingTimeParameter = new ObjectModel.RioParameterBlock(forReport, "SETTLING", "Settling time", "Time before a test point is executed", ObjectModel.RioDataTypes.Real, 0, 838, true, Arithmetic.Multipliers.NoMultiplier, "s", 2, 4, ObjectModel.XRioVersions.Universal);

         CTStarPointParameter = new ObjectModel.RioParameterBlock(forReport, "CTSTARPOINT", "CT Star Point", "The grounding of the current transformator star point", ObjectModel.RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Arithmetic.Multipliers.NoMultiplier, "", 2, 4, ObjectModel.XRioVersions.Universal);
         (CTStarPointParameter.Data as ObjectModel._Enumeration).EnumList = ComponentModel.EnumExtentions.ToStringList(typeof(CTStarPointTypes_Towards), 0);

         // Default values
         Output = TransducerOutputTypes.CURRENT;
         // These setters write into the Data objects of the parameters created above, so they must
         // run after those constructors or they would dereference null.
         AngleCalculation = TransducerAngleCalculationTypes.CURRENT;
         ErrorReference = TransducerErrorReferenceTypes.ZERO_MAX;
         SettlingTime = 1;
         CTStarPoint = CTStarPointTypes_Towards.LINE;

         // Old values
         AngleCalculationOld = AngleCalculation;
         // Snapshots of the defaults. LoadParameters resets them after every loaded element, and
         // the copy constructor copies them.
         OutputOld = Output;

         // Parameters
         AddChild(OutputParameter, false);
         // The order of these AddChild calls, starting with OutputParameter above, fixes the
         // ChildParameters indices 0 to 4 that the copy constructor reads back.
         AddChild(AngleCalculationParameter, false);
         AddChild(ErrorReferenceParameter, false);
         AddChild(SettlingTimeParameter, false);
         AddChild(CTStarPointParameter, false);

         // Add a default function
         AddFunction(TransducerFunctionTypes.ACT_PWR);

         // Events
         OutputParameter.ValueChanged += OutputParameter_ValueChanged;
      }

      /// <summary>
      /// After base(other), the parameter properties are rebound by index to this instance's
      /// ChildParameters, and the handler is attached to the new OutputParameter. The clone
      /// therefore reacts to its own output changes and not to those of the source.
      /// </summary>
      public _Transducer(_Transducer other)
         : base(other)
      {
         OutputParameter = ChildParameters[0] as ObjectModel.RioParameterBlock;
         AngleCalculationParameter = ChildParameters[1] as ObjectModel.RioParameterBlock;
         ErrorReferenceParameter = ChildParameters[2] as ObjectModel.RioParameterBlock;
         SettlingTimeParameter = ChildParameters[3] as ObjectModel.RioParameterBlock;
         CTStarPointParameter = ChildParameters[4] as ObjectModel.RioParameterBlock;

         AngleCalculationOld = other.AngleCalculationOld;
         OutputOld = other.OutputOld;

         // Events
         OutputParameter.ValueChanged += OutputParameter_ValueChanged;
      }

      ~_Transducer()
      {
      }

      // Properties
      public ObjectModel.RioParameterBlock OutputParameter { get; set; }
      public ObjectModel.RioParameterBlock AngleCalculationParameter { get; set; }
      public ObjectModel.RioParameterBlock ErrorReferenceParameter { get; set; }
      public ObjectModel.RioParameterBlock SettlingTimeParameter { get; set; }
      public ObjectModel.RioParameterBlock CTStarPointParameter { get; set; }

      public TransducerAngleCalculationTypes AngleCalculationOld { get; set; }
      public TransducerOutputTypes OutputOld { get; set; }

      /// <summary>
      /// The cast relies on the integer Value matching TransducerOutputTypes. If Data is not an
      /// _Enumeration, the `as` yields null and both accessors throw NullReferenceException.
      /// </summary>
      public TransducerOutputTypes Output
      {
         get
         {
            return (TransducerOutputTypes)((OutputParameter.Data as ObjectModel._Enumeration).Value);
         }

         set
         {
            (OutputParameter.Data as ObjectModel._Enumeration).Value = (int)value;
         }
      }

      public TransducerAngleCalculationTypes AngleCalculation
      {
         get
         {
            return (TransducerAngleCalculationTypes)((AngleCalculationParameter.Data as ObjectModel._Enumeration).Value);
         }

         set
         {
            (AngleCalculationParameter.Data as ObjectModel._Enumeration).Value = (int)value;
         }
      }

      public TransducerErrorReferenceTypes ErrorReference
      {
         get
         {
            return (TransducerErrorReferenceTypes)((ErrorReferenceParameter.Data as ObjectModel._Enumeration).Value);
         }

         set
         {
            (ErrorReferenceParameter.Data as ObjectModel._Enumeration).Value = (int)value;
         }
      }

      /// <summary>
      /// This reads the Content held in Data.Value, one level deeper than the enumeration
      /// properties, which cast Data itself.
      /// </summary>
      public double SettlingTime
      {
         get
         {
            return (SettlingTimeParameter.Data.Value as Arithmetic.Content).Value;
         }

         set
         {
            (SettlingTimeParameter.Data.Value as Arithmetic.Content).Value = value;
         }
      }

      public CTStarPointTypes_Towards CTStarPoint
      {
         get
         {
            return (CTStarPointTypes_Towards)((CTStarPointParameter.Data as ObjectModel._Enumeration).Value);
         }

         set
         {
            (CTStarPointParameter.Data as ObjectModel._Enumeration).Value = (int)value;
         }
      }

      /// <summary>
      /// AllItems converts every child block with `as`, so a child that is not a TransducerFunction
      /// shows up as a null entry. OnlyEnabledItems filters on Enabled before converting. Any other
      /// option value matches no case and returns an empty list.
      /// </summary>
      public System.Collections.Generic.List<TransducerFunction> Functions(CollectionIndexerOption op = CollectionIndexerOption.OnlyEnabledItems)
      {
         System.Collections.Generic.List<TransducerFunction> functions = new System.Collections.Generic.List<TransducerFunction>();

         switch (op)
         {
            case CollectionIndexerOption.AllItems:
               functions.AddRange(ChildBlocks.ConvertAll(delegate(ObjectModel.Block b) { return b as TransducerFunction; }));
               break;

            case CollectionIndexerOption.OnlyEnabledItems:
               System.Collections.Generic.List<ObjectModel.Block> l1 = ChildBlocks.FindAll(delegate(ObjectModel.Block c) { return c.Enabled; });
               functions.AddRange(l1.ConvertAll(delegate(ObjectModel.Block b) { return b as TransducerFunction; }));
               break;
         }

         return functions;
      }

      /// <summary>
      /// Returns the first enabled child whose FunctionType matches, or null when none does. A
      /// disabled function of the requested type is never returned.
      /// </summary>
      public TransducerFunction Function(TransducerFunctionTypes functionType)
      {
         return ChildBlocks.Find(delegate(ObjectModel.Block c) { return c.Enabled && ((c as TransducerFunction).FunctionType == functionType); }) as TransducerFunction;
      }

      /// <summary>
      /// The new function is created with this block's ForReport flag and appended to ChildBlocks,
      /// so it is seen by Functions, Function and RemoveFunctions.
      /// </summary>
      public void AddFunction(TransducerFunctionTypes type)
      {
         AddChild(new TransducerFunction(ForReport) { FunctionType = type }, false);
      }

      /// <summary>
      /// The caller must make sure an enabled function of this type exists; otherwise Function
      /// returns null and the call throws NullReferenceException.
      /// </summary>
      public double GetOutputValueAt(TransducerFunctionTypes type, double inputValue)
      {
         return Function(type).GetOutputValueAt(inputValue);
      }

      /// <summary>
      /// Implementation from ObjectModel._RioBlock abstract class
      /// Called when an XML file should be loaded (Got the name of the instance from Load())
      /// </summary>
      /// <param name="element">XML Block from RIO file</param>
      public override void LoadParameters(System.Xml.Linq.XElement element)
      {
         // Dispatches one XML child element by its local name to the matching parameter. An
         // unrecognised name is recorded as a warning in ErrorWarnings and loading continues.
         switch (element.Name.LocalName)
         {
            case "TRDCR_OUT": OutputParameter.LoadXml(element); break;
            case "ANGLE_REF": AngleCalculationParameter.LoadXml(element); break;
            case "ERROR_REF": ErrorReferenceParameter.LoadXml(element); break;
            case "SETTLING": SettlingTimeParameter.LoadXml(element); break;
            case "CTSTARPOINT": CTStarPointParameter.LoadXml(element); break;

            default: ErrorWarnings.Add(new DataManager.ErrorWarning("Unknown element", TagName, element.Name.LocalName, element.GetPath(), ErrorWarningTypes.Warning)); break;
         }

         // Runs after every element, whichever parameter it belonged to, so the Old snapshots
         // always equal the values loaded so far.
         AngleCalculationOld = AngleCalculation;
         OutputOld = Output;
      }

      /// <summary>
      /// Implementation from abstract ObjectModel._RIOBlock
      /// </summary>
      /// <returns>The updated cloned RIOBlock</returns>
      public override object Clone()
      {
         // Delegates to the copy constructor, which rebinds the parameter properties and
         // re-attaches the output handler.
         return new _Transducer(this);
      }

      /// <summary>
      /// Removes every entry of ChildBlocks through each block's own Remove. For example, with
      /// three functions the loop removes indices 2, 1 and 0 in that order.
      /// </summary>
      internal void RemoveFunctions()
      {
         // Index-based loop over ChildBlocks while removing; it runs from the end, so a shrinking
         // collection skips no item.
         for (var i = ChildBlocks.Count - 1; i >= 0; i--)
            ChildBlocks[i].Remove();
      }

      /// <summary>
      /// Only enabled functions are redrawn. A disabled function keeps whatever state its last
      /// UpdatePPLs call left.
      /// </summary>
      public void GenerateGraphic()
      {
         System.Collections.Generic.List<TransducerFunction> functions = Functions(CollectionIndexerOption.OnlyEnabledItems);
         // Draws "original" values
         for (var i = 0; i < functions.Count; i++)
            functions[i].UpdatePPLs(0);
      }

      /// <summary>
      /// Handles ValueChanged on OutputParameter by pushing the current Output value to each
      /// enabled function. Disabled functions are not told of the change.
      /// </summary>
      private void OutputParameter_ValueChanged(object sender, System.EventArgs e)
      {
         System.Collections.Generic.List<TransducerFunction> functions = Functions(CollectionIndexerOption.OnlyEnabledItems);
         for (var i = 0; i < functions.Count; i++)
            functions[i].OutputTypeChanged(Output);
      }
   }
}

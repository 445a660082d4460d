/*
 * Holds the settings of a differential protection block and turns its characteristic tables into
 * chart curves. Each scalar setting lives in a RioParameterBlock child, and the typed properties
 * read and write that child's data, so the parameter blocks carry the state rather than the
 * properties. Three Winding children and a DifferentialBias child complete the tree, and the copy
 * constructor finds them again by the order in which the main constructor adds them. Change events
 * from the winding count, object type, ground CT flag and each winding call UpdateWindings,
 * CalcVectorGroup and UpdateRefWinding, which keep winding flags, vector group text and reference
 * winding choices in step. The curve methods clip tables between the IDiffG and IDiffGG levels,
 * build tolerance bands and fill ZedGraph items, passing one maxX through every call to size the
 * axis.
 */
namespace QuareLia.Rio
{
	using QuareLia.Arithmetic;
	using QuareLia.ComponentModel;
	using QuareLia.DataManager;
	using QuareLia.Rio.ObjectModel;
	using System.Drawing.Drawing2D;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Xml.Linq;
	using ZedGraph;
	using static QuareLia.Arithmetic.Mathematics;

	/// <summary>
	/// The copy constructor reads ChildParameters by index 0 to 14 and ChildBlocks by index 0 to 3,
	/// expecting the order of the main constructor's AddChild calls, so new children must be added
	/// after the existing ones.
	/// </summary>
	public class _Differential : RioBlock
	{

		// ***************************** Properties *****************************

		public RioParameterBlock WindingCountParameter { get; set; }
		/// <summary>
		/// Enumeration whose choice list UpdateRefWinding replaces with the leg names of the active
		/// windings.
		/// </summary>
		public RioParameterBlock RefWindingParameter { get; set; }
		/// <summary>
		/// Its ValueChanged handler fixes the winding count at 2 and locks it for every object type
		/// except TRANSFORMER.
		/// </summary>
		public RioParameterBlock ObjectTypeParameter { get; set; }
		/// <summary>
		/// ITolRel is a percentage and ITolAbs an absolute amount; the band builders take whichever
		/// gives the larger offset at each point.
		/// </summary>
		public RioParameterBlock ITolRelParameter { get; set; }
		public RioParameterBlock ITolAbsParameter { get; set; }
		/// <summary>
		/// TTolRel (percent) and TTolAbs widen the windows around TDiffG and TDiffGG computed by
		/// TMinG, TMaxG, TMinGG and TMaxGG.
		/// </summary>
		public RioParameterBlock TTolRelParameter { get; set; }
		public RioParameterBlock TTolAbsParameter { get; set; }
		public RioParameterBlock TRefParameter { get; set; }
		public RioParameterBlock TResetParameter { get; set; }
		public RioParameterBlock TMaxParameter { get; set; }
		public RioParameterBlock CurrentRefParameter { get; set; }
		/// <summary>
		/// Changing this flag calls UpdateWindings, which passes it to every winding.
		/// </summary>
		public RioParameterBlock UseGroundCTParameter { get; set; }
		/// <summary>
		/// Set read-only by the constructor; GetRio writes CONVRELAY NO whatever this holds, and
		/// LoadRio skips that tag.
		/// </summary>
		public RioParameterBlock TransformerModelDeactiveParameter { get; set; }
		public RioParameterBlock DeltaCompensationParameter { get; set; }
		public RioParameterBlock NoCombinedCharacteristicParameter { get; set; }
		/// <summary>
		/// Display text built by CalcVectorGroup; it is not a child parameter, so the copy
		/// constructor clones it separately.
		/// </summary>
		public Content VectorGroup { get; set; }

		// ***************************** Paramters *****************************
		/// <summary>
		/// Number of three-phase windings that will be combined at the forrmation of the common measuring variables.
		/// </summary>
		public int WindingCount
		{
			// The stored value is cast to int; elsewhere only the value 3 changes behavior,
			// activating Winding3 and adding it to the vector group text and the reference winding
			// list.
			get => (int)((Content)WindingCountParameter.Data.Value).Value;
			set => ((Content)WindingCountParameter.Data.Value).Value = value;
		}
		/// <summary>
		/// Measured value relative percentage error. Invalid for harmonic restrain.
		/// </summary>
		public double ITolRel
		{
			// Used as ITolRel * value / 100, so 2 means two percent of the coordinate being
			// offset.
			get => ((Content)ITolRelParameter.Data.Value).Value;
			set => ((Content)ITolRelParameter.Data.Value).Value = value;
		}
		/// <summary>
		/// Measured value absolute error (Minimal operating value). Valid for harmonic restrain.
		/// </summary>
		public double ITolAbs
		{
			get => ((Content)ITolAbsParameter.Data.Value).Value;
			set => ((Content)ITolAbsParameter.Data.Value).Value = value;
		}
		/// <summary>
		/// Relative percentage error of Pre-fault amplitude for clock change.
		/// </summary>
		public double TTolRel
		{
			get => ((Content)TTolRelParameter.Data.Value).Value;
			set => ((Content)TTolRelParameter.Data.Value).Value = value;
		}
		/// <summary>
		/// Absolute error of Time elapsed after clock change.
		/// </summary>
		public double TTolAbs
		{
			get => ((Content)TTolAbsParameter.Data.Value).Value;
			set => ((Content)TTolAbsParameter.Data.Value).Value = value;
		}
		/// <summary>
		/// Delay time after fault incidence time until the device is reset.
		/// </summary>
		public double TReset
		{
			get => ((Content)TResetParameter.Data.Value).Value;
			set => ((Content)TResetParameter.Data.Value).Value = value;
		}
		/// <summary>
		/// Simulation time.
		/// </summary>
		public double TMax
		{
			get => ((Content)TMaxParameter.Data.Value).Value;
			set => ((Content)TMaxParameter.Data.Value).Value = value;
		}
		/// <summary>
		/// Activates the conversion of ground current measurements inputs (CT)
		/// </summary>
		public bool UseGroundCT
		{
			// Boolean settings keep a bool directly in Data.Value, unlike numeric settings, which
			// sit inside a Content.
			get => (bool)UseGroundCTParameter.Data.Value;
			set => UseGroundCTParameter.Data.Value = value;
		}
		/// <summary>
		/// Deactivates the transformer model.
		/// </summary>
		public bool TransformerModelDeactive
		{
			get => (bool)TransformerModelDeactiveParameter.Data.Value;
			set => TransformerModelDeactiveParameter.Data.Value = value;
		}
		/// <summary>
		/// Activates the correction for delta connected transformer current measurements inputs (CT)
		/// </summary>
		public bool DeltaCompensation
		{
			get => (bool)DeltaCompensationParameter.Data.Value;
			set => DeltaCompensationParameter.Data.Value = value;
		}
		/// <summary>
		/// When true, GetTripCharacteristicPoints returns the clipped table for every fault type
		/// and never builds the combined curve.
		/// </summary>
		public bool NoCombinedCharacteristic
		{
			get => (bool)NoCombinedCharacteristicParameter.Data.Value;
			set => NoCombinedCharacteristicParameter.Data.Value = value;
		}
		/// <summary>
		/// Reference winding of the Differential module.
		/// All vector group correction and currents normalization is relative to the primary current of this winding CT.
		/// </summary>
		public DifferentialRefrenceWindings_PRIMARY RefWinding
		{
			// The stored value is an index into the enumeration list; once UpdateRefWinding has
			// replaced that list, indexes 0, 1 and 2 follow the leg names of Winding1, Winding2
			// and Winding3.
			get => (DifferentialRefrenceWindings_PRIMARY)((_Enumeration)RefWindingParameter.Data).Value;
			set => ((_Enumeration)RefWindingParameter.Data).Value = (int)value;
		}
		public DifferentialObjectType ObjectType
		{
			get => (DifferentialObjectType)((_Enumeration)ObjectTypeParameter.Data).Value;
			set
			{
				((_Enumeration)ObjectTypeParameter.Data).Value = (int)value;
				// The null checks matter because the constructor assigns ObjectType before any
				// winding exists.
				if (Winding1 != null)
				{
					// The power unit is rewritten only when it differs from the target: MOTOR uses
					// W and every other object type uses VA; the two -999 arguments are passed
					// through as given.
					if (Winding1.PowerParameter.Data.ValueContent.CustomRIO_Unit != (value == DifferentialObjectType.MOTOR ? "W" : "VA"))
					{
						Winding1.PowerParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(value == DifferentialObjectType.MOTOR ? "W" : "VA", -999, -999);
					}
				}
				if (Winding2 != null)
				{
					if (Winding2.PowerParameter.Data.ValueContent.CustomRIO_Unit != (value == DifferentialObjectType.MOTOR ? "W" : "VA"))
					{
						Winding2.PowerParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(value == DifferentialObjectType.MOTOR ? "W" : "VA", -999, -999);
					}
				}
			}
		}
		/// <summary>
		/// Time reference of fault inception.
		/// </summary>
		public DifferentialTimeRefrence TimeRef
		{
			// GetRio writes the enum name, and LoadRio reads it back with Enum.Parse, so the text
			// must match a member name exactly.
			get => (DifferentialTimeRefrence)((_Enumeration)TRefParameter.Data).Value;
			set => ((_Enumeration)TRefParameter.Data).Value = (int)value;
		}
		/// <summary>
		/// Norming of the measured currents to the current of the protected object or the nominal current of the selected CT.
		/// </summary>
		public DifferentialRefrenceCurrent CurrentRef
		{
			// GetRio writes the enum name with underscores, and LoadRio turns hyphens into
			// underscores before parsing, so INOM-PO and INOM_PO both load.
			get => (DifferentialRefrenceCurrent)((_Enumeration)CurrentRefParameter.Data).Value;
			set => ((_Enumeration)CurrentRefParameter.Data).Value = (int)value;
		}
		// ***************************** Child Blocks *****************************	
		public Winding Winding1 { get; set; }
		public Winding Winding2 { get; set; }
		public Winding Winding3 { get; set; }
		public DifferentialBias DiffBias { get; set; }
		/// <summary>
		/// Kept in winding order; LoadRio rebuilds it from the WINDING elements it meets, and
		/// GetRio writes each entry, so it can hold fewer than three windings after a load.
		/// </summary>
		public List<Winding> Windings { get; set; }
		/// <summary>
		/// Not added as a child; the copy constructor creates a new instance instead of copying it.
		/// </summary>
		public LineDiff LINEDIFF { get; set; }
		/// <summary>
		/// The getter reads Winding1 only, while the setter writes the same value to all three
		/// windings.
		/// </summary>
		public DifferentialZeroSequenceElimination INullElimination
		{
			get => Winding1.INullElimination;
			set
			{
				Winding1.INullElimination = value;
				Winding2.INullElimination = value;
				Winding3.INullElimination = value;
			}
		}
		public PointPairList SearchResultPoints { get; set; } = new PointPairList();
		/// <summary>
		/// Lower limit of the TDiffG window: the lower of the absolute and relative deductions,
		/// never below 0. Example TDiffG 0.03, TTolAbs 0.01, TTolRel 3: 0.02 against 0.0291 gives
		/// 0.02.
		/// </summary>
		public double TMinG => Math.Max(Math.Min(DiffBias.Diff.TDiffG - TTolAbs, DiffBias.Diff.TDiffG - TTolRel / 100.0 * DiffBias.Diff.TDiffG), 0.0);
		/// <summary>
		/// Upper limit takes the larger addition; with the same numbers, 0.04 against 0.0309 gives
		/// 0.04.
		/// </summary>
		public double TMaxG => Math.Max(DiffBias.Diff.TDiffG + TTolAbs, DiffBias.Diff.TDiffG + TTolRel / 100.0 * DiffBias.Diff.TDiffG);
		/// <summary>
		/// Same window rule applied to TDiffGG.
		/// </summary>
		public double TMinGG => Math.Max(Math.Min(DiffBias.Diff.TDiffGG - TTolAbs, DiffBias.Diff.TDiffGG - TTolRel / 100.0 * DiffBias.Diff.TDiffGG), 0.0);
		public double TMaxGG => Math.Max(DiffBias.Diff.TDiffGG + TTolAbs, DiffBias.Diff.TDiffGG + TTolRel / 100.0 * DiffBias.Diff.TDiffGG);
		// ***************************** Conctructors *****************************
		public _Differential(bool forReport) : base(forReport, "DIFFERENTIAL", "Differential", "Differential function block", RIOBlockTypes.DIFFERENTIAL, XRioVersions.Universal)
		{
			// The parameter blocks must exist first, because the property setters that apply the
			// defaults below write through them.
			WindingCountParameter = new RioParameterBlock(forReport, "WINDING_COUNT", "Windinig count", "Number of Windings", RioDataTypes.Integer, 2, 3, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
			RefWindingParameter = new RioParameterBlock(forReport, "REF_WINDING", "Ref winding", "The reference winding", RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
			((_Enumeration)RefWindingParameter.Data).EnumList = typeof(DifferentialRefrenceWindings_PRIMARY).ToStringList();
			ObjectTypeParameter = new RioParameterBlock(forReport, "OBJECT_TYPE", "Protected Object", "Protected Object", RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
			((_Enumeration)ObjectTypeParameter.Data).EnumList = typeof(DifferentialObjectType).ToStringList();
			ITolRelParameter = new RioParameterBlock(forReport, "ITOL_REL", "Tol. I rel.", "Relative current tolerance", RioDataTypes.Real, 0, 100, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
			ITolAbsParameter = new RioParameterBlock(forReport, "ITOL_ABS", "Tol. I. abs.", "Absolute current tolerance", RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "In", 2, 4, XRioVersions.Universal);
			ITolAbsParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null, 0, -999);
			TTolRelParameter = new RioParameterBlock(forReport, "TTOL_REL", "Tol. t rel.", "Relative time tolerance", RioDataTypes.Real, 0, 100, true, Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);
			TTolAbsParameter = new RioParameterBlock(forReport, "TTOL_ABS", "Tol. t abs.", "Absolute time tolerance", RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
			TRefParameter = new RioParameterBlock(forReport, "TREF", "Time ref.", "Time reference of fault inception", RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
			((_Enumeration)TRefParameter.Data).EnumList = typeof(DifferentialTimeRefrence).ToStringList();
			TResetParameter = new RioParameterBlock(forReport, "TRET", "Treset", "Reset delay time of device", RioDataTypes.Real, 0, 838, true, Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
			TMaxParameter = new RioParameterBlock(forReport, "TMAX", "Max test time", "Maximal test time", RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
			CurrentRefParameter = new RioParameterBlock(forReport, "IREF", "Ref. current", "Norming currents to current of prot. object or CT", RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
			((_Enumeration)CurrentRefParameter.Data).EnumList = typeof(DifferentialRefrenceCurrent).ToStringList();
			UseGroundCTParameter = new RioParameterBlock(forReport, "USECT", "Use ground CT", "Use ground current measurements inputs (CT)", RioDataTypes.Boolean, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
			TransformerModelDeactiveParameter = new RioParameterBlock(forReport, "CONVRELAY", "No transf. model", "Transformer model deactivated", RioDataTypes.Boolean, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
			TransformerModelDeactiveParameter.Data.ReadOnly = true;
			DeltaCompensationParameter = new RioParameterBlock(forReport, "DELTACT", "Delta compensation", "Activate compensation for delta connected CTs", RioDataTypes.Boolean, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
			NoCombinedCharacteristicParameter = new RioParameterBlock(forReport, "NO_COMBINED", "No Combined Char", "The device does not require the combined characteristic", RioDataTypes.Boolean, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

			// Starts empty; CalcVectorGroup fills it once the windings exist.
			VectorGroup = new Content("", true) { DefaultSelectionBackColor = Color.White };

			WindingCount = 2;
			RefWinding = DifferentialRefrenceWindings_PRIMARY.PRIMARY;
			// The windings are still null here, so the setter only stores the value and skips the
			// power unit update.
			ObjectType = DifferentialObjectType.TRANSFORMER;
			ITolRel = 2;
			ITolAbs = 0.05;
			TTolRel = 3;
			TTolAbs = 0.01;
			TimeRef = DifferentialTimeRefrence.FAULT;
			TReset = 0.25;
			TMax = 1.5;
			CurrentRef = DifferentialRefrenceCurrent.INOM_PO;
			UseGroundCT = false;
			TransformerModelDeactive = false;
			DeltaCompensation = false;
			NoCombinedCharacteristic = false;

			// Windings are created in primary, secondary, tertiary order, and the list order is
			// the order GetRio writes them.
			Windings = new List<Winding>();
			Winding1 = new Winding(forReport) { LegName = "Primary", PHCTPrimaryCurrent = 200, NCTPrimaryCurrent = 200, Voltage = 115500, Power = 40000000.0 };
			Winding2 = new Winding(forReport) { LegName = "Secondary", PHCTPrimaryCurrent = 800, NCTPrimaryCurrent = 800, Voltage = 30000, Power = 40000000.0 };
			Winding3 = new Winding(forReport) { LegName = "Tertiary", PHCTPrimaryCurrent = 800, NCTPrimaryCurrent = 800, Voltage = 30000, Power = 40000000.0 };
			Windings.Add(Winding1);
			Windings.Add(Winding2);
			Windings.Add(Winding3);
			// Must follow winding creation, because it reads the leg names set just above.
			UpdateRefWinding(false);
			DiffBias = new DifferentialBias(ForReport);
			LINEDIFF = new LineDiff();

			//Events
			Winding1.LegNameValueChanged += Winding_LegNameValueChanged;
			Winding2.LegNameValueChanged += Winding_LegNameValueChanged;
			Winding3.LegNameValueChanged += Winding_LegNameValueChanged;
			Winding1.VectorGroupValueChanged += Winding_VectorGroupValueChanged;
			Winding2.VectorGroupValueChanged += Winding_VectorGroupValueChanged;
			Winding3.VectorGroupValueChanged += Winding_VectorGroupValueChanged;
			Winding1.ConnectionNumberValueChanged += Winding_ConnectionNumberValueChanged;
			Winding2.ConnectionNumberValueChanged += Winding_ConnectionNumberValueChanged;
			Winding3.ConnectionNumberValueChanged += Winding_ConnectionNumberValueChanged;
			Winding1.StarPointGroundingChanged += Winding_StarPointGroundingChanged;
			Winding2.StarPointGroundingChanged += Winding_StarPointGroundingChanged;
			Winding3.StarPointGroundingChanged += Winding_StarPointGroundingChanged;
			// Block-level events are wired before UpdateWindings and AddChild so that later value
			// changes resynchronize the windings.
			ObjectTypeParameter.ValueChanged += ObjectTypeParameter_ValueChanged;
			WindingCountParameter.ValueChanged += WindingCountParameter_ValueChanged;
			UseGroundCTParameter.ValueChanged += UseGroundCTParameter_ValueChanged;
			// Applies the object type, winding count and ground CT flag to all three windings and
			// builds the first vector group text.
			UpdateWindings();
			// This AddChild order sets the child indexes the copy constructor depends on;
			// inserting a parameter anywhere but the end shifts every cast there.
			AddChild(WindingCountParameter, false);
			AddChild(RefWindingParameter, false);
			AddChild(ObjectTypeParameter, false);
			AddChild(ITolRelParameter, false);
			AddChild(ITolAbsParameter, false);
			AddChild(TTolRelParameter, false);
			AddChild(TTolAbsParameter, false);
			AddChild(TRefParameter, false);
			AddChild(TResetParameter, false);
			AddChild(TMaxParameter, false);
			AddChild(CurrentRefParameter, false);
			AddChild(UseGroundCTParameter, false);
			AddChild(TransformerModelDeactiveParameter, false);
			AddChild(DeltaCompensationParameter, false);
			AddChild(NoCombinedCharacteristicParameter, false);
			AddChild(Winding1, true);
			AddChild(Winding2, true);
			AddChild(Winding3, true);
			AddChild(DiffBias, false);
		}

		/// <summary>
		/// base(other) supplies copied children, which are recovered here by position and must
		/// match the AddChild order of the main constructor.
		/// </summary>
		public _Differential(_Differential other) : base(other)
		{
			// For each ChildParameters:
			WindingCountParameter = (RioParameterBlock)ChildParameters[0];
			RefWindingParameter = (RioParameterBlock)ChildParameters[1];
			ObjectTypeParameter = (RioParameterBlock)ChildParameters[2];
			ITolRelParameter = (RioParameterBlock)ChildParameters[3];
			ITolAbsParameter = (RioParameterBlock)ChildParameters[4];
			TTolRelParameter = (RioParameterBlock)ChildParameters[5];
			TTolAbsParameter = (RioParameterBlock)ChildParameters[6];
			TRefParameter = (RioParameterBlock)ChildParameters[7];
			TResetParameter = (RioParameterBlock)ChildParameters[8];
			TMaxParameter = (RioParameterBlock)ChildParameters[9];
			CurrentRefParameter = (RioParameterBlock)ChildParameters[10];
			UseGroundCTParameter = (RioParameterBlock)ChildParameters[11];
			TransformerModelDeactiveParameter = (RioParameterBlock)ChildParameters[12];
			DeltaCompensationParameter = (RioParameterBlock)ChildParameters[13];
			NoCombinedCharacteristicParameter = (RioParameterBlock)ChildParameters[14];

			Windings = new List<Winding>();
			Winding1 = (Winding)ChildBlocks[0];
			Windings.Add(Winding1);
			Winding2 = (Winding)ChildBlocks[1];
			Windings.Add(Winding2);
			Winding3 = (Winding)ChildBlocks[2];
			Windings.Add(Winding3);
			DiffBias = (DifferentialBias)ChildBlocks[3];

			// VectorGroup is not a child, so it is cloned from the source here.
			VectorGroup?.Dispose();
			VectorGroup = other.VectorGroup.Clone();
			// Rebuilds the reference winding list from the copied windings' leg names.
			UpdateRefWinding(false);
			// A new LineDiff is created rather than copying the source's.
			LINEDIFF = new LineDiff();


			//Events
			Winding1.LegNameValueChanged += Winding_LegNameValueChanged;
			// Handlers are attached to the copied children so that changes reach this instance
			// rather than the source.
			Winding2.LegNameValueChanged += Winding_LegNameValueChanged;
			Winding3.LegNameValueChanged += Winding_LegNameValueChanged;
			Winding1.VectorGroupValueChanged += Winding_VectorGroupValueChanged;
			Winding2.VectorGroupValueChanged += Winding_VectorGroupValueChanged;
			Winding3.VectorGroupValueChanged += Winding_VectorGroupValueChanged;
			Winding1.ConnectionNumberValueChanged += Winding_ConnectionNumberValueChanged;
			Winding2.ConnectionNumberValueChanged += Winding_ConnectionNumberValueChanged;
			Winding3.ConnectionNumberValueChanged += Winding_ConnectionNumberValueChanged;
			Winding1.StarPointGroundingChanged += Winding_StarPointGroundingChanged;
			Winding2.StarPointGroundingChanged += Winding_StarPointGroundingChanged;
			Winding3.StarPointGroundingChanged += Winding_StarPointGroundingChanged;
			ObjectTypeParameter.ValueChanged += ObjectTypeParameter_ValueChanged;
			WindingCountParameter.ValueChanged += WindingCountParameter_ValueChanged;
			UseGroundCTParameter.ValueChanged += UseGroundCTParameter_ValueChanged;
			// The search result points are copied with Clone.
			SearchResultPoints = other.SearchResultPoints.Clone();


		}
		~_Differential()
		{
		}

		// ***************************** Functions *****************************
		private ZedGraph.PointPair Cross(ZedGraph.PointPair p1, ZedGraph.PointPair p2, ZedGraph.PointPair line)
		{
			// Packs two separate results into one pair: X is where the line through p1 and p2
			// reaches height line.Y, and Y is that line's height at abscissa line.X. Example p1
			// (0,0), p2 (2,1), line (4,0.5): X = 0 + 2/1*0.5 = 1 and Y = 0 + 1/2*4 = 2.
			double x3 = line.Y;
			double x4 = p1.X + (p2.X - p1.X) / (p2.Y - p1.Y) * (x3 - p1.Y);
			// A vertical segment has no height at a given X, so Y becomes NaN.
			double y4 = p1.X == p2.X ? double.NaN : p1.Y + (p2.Y - p1.Y) / (p2.X - p1.X) * (line.X - p1.X);
			return new ZedGraph.PointPair(x4, y4);
		}
		/// <summary>
		/// Turns a characteristic table into the drawn curve: the start is pulled to X=0, the end
		/// is stretched to maxX, and the curve is clipped to start at height IDiffG and end at
		/// height IDiffGG. A non-empty list needs at least two points, since indexes 1 and Count-2
		/// are read. maxX is the minimum axis extent on entry and 1.1 times the largest X kept on
		/// return.
		/// </summary>
		private PointPairList GetSegmentGraphPoints(ZedGraph.PointPairList segmentPoints, ref double maxX)
		{
			ZedGraph.PointPairList tmp = new ZedGraph.PointPairList();
			double y1 = DiffBias.Diff.IDiffG;
			double y2 = DiffBias.Diff.IDiffGG;
			if (segmentPoints.Count > 0)
			{
				if (segmentPoints[0].X != 0)
				{
					// A vertical first segment becomes a horizontal run at IDiffG from X=0 to that
					// segment's X.
					if (segmentPoints[0].X == segmentPoints[1].X)
					{
						tmp.Add(new ZedGraph.PointPair(0, y1));
						tmp.Add(new ZedGraph.PointPair(segmentPoints[1].X, y1));
					}
					else
					{
						// Otherwise the first segment is extended back to X=0 and only the Y of
						// the crossing is kept; the original first point is replaced by this one.
						tmp.Add(new ZedGraph.PointPair(0, Cross(segmentPoints[0], segmentPoints[1], new ZedGraph.PointPair(0, 0)).Y));

					}
				}
				else
				{
					tmp.Add(segmentPoints[0]);
				}
				// Copies interior points only; the last point gets its own handling below.
				for (int i = 1; i < segmentPoints.Count - 1; i++)
				{
					tmp.Add(segmentPoints[i]);
				}

				// the last XY just to get maxX inorder to find cross of the segment 
				// with the red line
				int last = segmentPoints.Count - 1;
				// Pushes maxX 10% beyond the last segment's far end. Example: last two X values 4
				// and 6 with maxX 5 give maxX 6.6.
				if (maxX <= Math.Max(segmentPoints[last].X, segmentPoints[last - 1].X))
				{
					maxX = 1.1 * Math.Max(segmentPoints[last].X, segmentPoints[last - 1].X);
				}
				// X where the last segment reaches IDiffGG; it raises maxX only when below
				// IdiffbiasMax.
				double maxXG = Cross(segmentPoints[last], segmentPoints[last - 1], new PointPair(0, y2)).X;
				maxX = Math.Max(maxX, maxXG < Constants.IdiffbiasMax ? maxXG : 0);

				// A last point below IdiffbiasMax is extended to maxX: a vertical end climbs to
				// IDiffGG and runs flat, a flat end stays flat, and any other slope is
				// extrapolated.
				if (segmentPoints[last].X < Constants.IdiffbiasMax)
				{
					if (segmentPoints[last].X == segmentPoints[last - 1].X)
					{
						tmp.Add(new ZedGraph.PointPair(segmentPoints[last].X, y2));
						tmp.Add(new ZedGraph.PointPair(maxX, y2));
					}
					else if (segmentPoints[last].Y == segmentPoints[last - 1].Y)
					{
						tmp.Add(new ZedGraph.PointPair(maxX, segmentPoints[last].Y));
					}
					else
					{
						tmp.Add(new ZedGraph.PointPair(maxX, Cross(segmentPoints[last], segmentPoints[last - 1], new ZedGraph.PointPair(maxX, 0)).Y));
					}
				}
				else
				{
					// At or beyond IdiffbiasMax the last point is kept unchanged.
					tmp.Add(segmentPoints[last]);
				}

				// Front clip: finds the first point at or above IDiffG. If that point lies on
				// IDiffG or is the first point, earlier points are dropped; otherwise the crossing
				// is interpolated. Example y1 0.3 with (0,0.1),(1,0.5): the crossing X is 1 +
				// (-1/-0.4)*(-0.2) = 0.5, giving (0,0.3),(0.5,0.3),(1,0.5).
				for (int i = 0; i < tmp.Count; i++)
				{
					if (tmp[i].Y >= y1)
					{
						if (tmp[i].Y == y1 || i == 0)
						{
							if (i > 0)
							{
								tmp.RemoveRange(0, i);
							}
						}
						else
						{
							ZedGraph.PointPair newPoint = new ZedGraph.PointPair(Cross(tmp[i], tmp[i - 1], new ZedGraph.PointPair(0, y1)).X, y1);
							tmp.RemoveRange(0, i);
							tmp.Insert(0, newPoint);
							tmp.Insert(0, new ZedGraph.PointPair(0, y1));
						}
						break;
					}
				}
				// Back clip: scans from the end for the last point at or below IDiffGG. When a
				// later point exceeds it, the crossing is interpolated and the curve runs flat to
				// maxX. Example y2 2 with (3,1.5),(5,2.5) and maxX 6: the crossing X is 3 + 2*0.5
				// = 4, ending (3,1.5),(4,2),(6,2).
				for (int i = tmp.Count - 1; i >= 0; i--)
				{
					if (tmp[i].Y <= y2)
					{
						if (tmp[i].Y == y2 || i == tmp.Count - 1)
						{
							if (tmp.Count - 1 != i)
							{
								tmp.RemoveRange(i + 1, tmp.Count - i - 1);
							}

							if (i != tmp.Count - 1)
							{
								tmp.Add(new ZedGraph.PointPair(maxX, y2));
							}
						}
						else
						{
							ZedGraph.PointPair newPoint = new ZedGraph.PointPair(Cross(tmp[i], tmp[i + 1], new ZedGraph.PointPair(0, y2)).X, y2);
							tmp.RemoveRange(i + 1, tmp.Count - i - 1);
							tmp.Add(newPoint);
							tmp.Add(new ZedGraph.PointPair(maxX, y2));
						}
						break;
					}
				}
				// When clipping leaves nothing, the unclipped table is returned instead.
				if (tmp.Count == 0)
				{
					tmp.AddRange(segmentPoints);
				}
			}
			// Overwrites whatever maxX was computed above with 1.1 times the largest X in the
			// result.
			maxX = 1.1 * tmp.MaxX;
			return tmp;
		}
		/// <summary>
		/// Shifts each point right and down. The X offset is the larger of iTolAbs and iTolRel
		/// percent of X; the Y offset always uses this block's ITolAbs and ITolRel against Y.
		/// Example (2,1.5) with ITolAbs 0.05 and ITolRel 2: offsets max(0.05,0.04) and
		/// max(0.05,0.03) give (2.05,1.45). Returns null for null or empty input.
		/// </summary>
		private PointPairList GetSegmentLowerBandGraphPoints(PointPairList Result, double iTolAbs, double iTolRel, ref double maxXHarmonic)
		{
			if (Result != null)
			{
				ZedGraph.PointPairList LowerBandGraph = new ZedGraph.PointPairList();
				for (int i = 0; i < Result.Count; i++)
				{
					double x = Math.Max(iTolAbs, iTolRel * Result[i].X / 100.0);
					double y = Math.Max(ITolAbs, ITolRel * Result[i].Y / 100.0);
					LowerBandGraph.Add(new ZedGraph.PointPair(Result[i].X + x, Result[i].Y - y));
				}
				if (LowerBandGraph.Count > 0)
				{
					// The band starts at X=0 and never ends short of the curve's last X, so it
					// spans the curve's full range.
					LowerBandGraph[0].X = 0;
					if (LowerBandGraph.Last().X <= Result.Last().X)
					{
						LowerBandGraph.Last().X = Result.Last().X;
					}
					// Lets the caller's axis extent cover the band's end.
					maxXHarmonic = Math.Max(maxXHarmonic, LowerBandGraph.Last().X);
					return LowerBandGraph;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Mirror of the lower band, shifted left and up: the same example gives (1.95,1.55). The
		/// last X is always set equal to the curve's last X.
		/// </summary>
		private PointPairList GetSegmentUpperBandGraphPoints(PointPairList Result, double iTolAbs, double iTolRel, ref double maxXHarmonic)
		{
			if (Result != null)
			{
				ZedGraph.PointPairList UpperBandGraph = new ZedGraph.PointPairList();
				for (int i = 0; i < Result.Count; i++)
				{
					double x = Math.Max(iTolAbs, iTolRel * Result[i].X / 100.0);
					double y = Math.Max(ITolAbs, ITolRel * Result[i].Y / 100.0);
					UpperBandGraph.Add(new ZedGraph.PointPair(Result[i].X - x, Result[i].Y + y));
				}
				if (UpperBandGraph.Count > 0)
				{
					UpperBandGraph[0].X = 0;
					UpperBandGraph.Last().X = Result.Last().X;
					maxXHarmonic = Math.Max(maxXHarmonic, UpperBandGraph.Last().X);
					return UpperBandGraph;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// Filled by GetTripCharacteristicPoints with start and end points of each interval where
		/// the doubled curve was chosen, and reset on each call with a non-empty table;
		/// GenerateTripCharGraphics draws each pair in red.
		/// </summary>
		public PointPairList redSegment { get; set; }
		/// <summary>
		/// Returns null when the table is empty. For phase-to-phase faults, when
		/// NoCombinedCharacteristic is set, or for any object other than a transformer, it returns
		/// the clipped table. Otherwise it returns the lower envelope of the table and a copy with
		/// both coordinates doubled.
		/// </summary>
		public PointPairList GetTripCharacteristicPoints(int _faultType, ref double maxX)
		{
			// The entry value is kept to set a floor for the end of a flat final run.
			double preMaxX = maxX;
			if (DiffBias.TripCharacteristicTable.Count != 0)
			{
				for (int i = 0; i < DiffBias.TripCharacteristicTable.Count; i++)
				{
					if (DiffBias.TripCharacteristicTable[i].Enabled)
					{
						// Each enabled row widens the axis to 1.1 times its X.
						maxX = Math.Max(maxX, DiffBias.TripCharacteristicTable[i].X * 1.1);
					}
				}
				redSegment = new PointPairList();
				ZedGraph.PointPairList line_L1 = new ZedGraph.PointPairList();
				FaultTypesx faultType = (FaultTypesx)_faultType;
				if (faultType == FaultTypesx.L1L2 || faultType == FaultTypesx.L2L3 || faultType == FaultTypesx.L3L1
					|| faultType == FaultTypesx.L1L2L3 || NoCombinedCharacteristic || ObjectType != DifferentialObjectType.TRANSFORMER)
				{
					line_L1 = GetSegmentGraphPoints(DiffBias.TripCharacteristicTable.PointPairList, ref maxX);
					return line_L1;
				}
				line_L1 = GetSegmentGraphPoints(DiffBias.TripCharacteristicTable.PointPairList, ref maxX);
				ZedGraph.PointPairList line_L11 = new ZedGraph.PointPairList();
				for (int i = 0; i < line_L1.Count; i++)
				{
					// Doubling both coordinates turns (0.5,0.3) into (1,0.6); the doubled copy is
					// clipped again, which also updates maxX.
					line_L11.Add(line_L1[i].X * 2, line_L1[i].Y * 2);
				}
				line_L11 = GetSegmentGraphPoints(line_L11, ref maxX);
				// Breakpoints are every vertex of both curves plus every crossing between their
				// segments, rounded to 3 decimals so near-equal values merge in Distinct.
				List<double> t_crossXs = new List<double>();
				ZedGraph.PointPair tmpCrossPoint = new ZedGraph.PointPair();
				for (int i = 0; i < line_L1.Count; i++)
				{
					t_crossXs.Add(Math.Round(line_L1[i].X, 3));
				}
				for (int i = 0; i < line_L11.Count; i++)
				{
					t_crossXs.Add(Math.Round(line_L11[i].X, 3));
				}
				for (int ia = 0; ia < line_L1.Count - 1; ia++)
				{
					for (int ib = 0; ib < line_L11.Count - 1; ib++)
					{
						tmpCrossPoint = Mathematics.CroosTwoLineWith4Points(line_L1[ia].X, line_L1[ia].Y, line_L1[ia + 1].X, line_L1[ia + 1].Y,
																						line_L11[ib].X, line_L11[ib].Y, line_L11[ib + 1].X, line_L11[ib + 1].Y, 3);
						if (tmpCrossPoint != null)
						{
							t_crossXs.Add(Math.Round(tmpCrossPoint.X, 3));
						}
					}
				}
				// After sorting and de-duplication, consecutive entries bound intervals in which
				// neither curve crosses the other.
				t_crossXs.Sort();
				t_crossXs = t_crossXs.Distinct().ToList();
				ZedGraph.PointPairList line_1_ = new ZedGraph.PointPairList();
				ZedGraph.PointPairList line_11_ = new ZedGraph.PointPairList();
				for (int i = 0; i < t_crossXs.Count; i++)
				{
					ZedGraph.PointPair pk1 = new ZedGraph.PointPair();
					pk1.X = t_crossXs[i];
					int tmpSegmentIndex;
					// Both curves are resampled at each breakpoint; for an X outside a curve the
					// lookup returns its first or last segment, so the value is extrapolated.
					tmpSegmentIndex = FindIndexOfSegmentContainPoint(line_L1, t_crossXs[i]);
					pk1.Y = Mathematics.Interpolation(line_L1[tmpSegmentIndex].X, line_L1[tmpSegmentIndex + 1].X, line_L1[tmpSegmentIndex].Y, line_L1[tmpSegmentIndex + 1].Y, pk1.X);
					line_1_.Add(pk1);

					ZedGraph.PointPair pk11 = new ZedGraph.PointPair();
					pk11.X = t_crossXs[i];
					tmpSegmentIndex = FindIndexOfSegmentContainPoint(line_L11, t_crossXs[i]);
					pk11.Y = Mathematics.Interpolation(line_L11[tmpSegmentIndex].X, line_L11[tmpSegmentIndex + 1].X, line_L11[tmpSegmentIndex].Y, line_L11[tmpSegmentIndex + 1].Y, pk11.X);
					line_11_.Add(pk11);
				}
				ZedGraph.PointPairList resultPoints = new ZedGraph.PointPairList();

				for (int i = 0; i < t_crossXs.Count - 1; i++)
				{
					// Because no crossing lies inside an interval, comparing the two curves at its
					// midpoint decides which is lower over the whole interval. Example midpoint
					// heights 0.5 and 0.4: the doubled curve is taken and that interval goes into
					// redSegment.
					double middleX = (t_crossXs[i] + t_crossXs[i + 1]) / 2;
					double yk1 = Interpolation(line_1_[i].X, line_1_[i + 1].X, line_1_[i].Y, line_1_[i + 1].Y, middleX);
					double yk11 = Interpolation(line_11_[i].X, line_11_[i + 1].X, line_11_[i].Y, line_11_[i + 1].Y, middleX);

					if (Mathematics.IsGreater(yk1, yk11, 3))
					{
						resultPoints.Add(line_11_[i].X, line_11_[i].Y);
						// The last interval also adds its right end, so the result has one point
						// more than there are intervals.
						if (i == t_crossXs.Count - 2)
						{
							resultPoints.Add(line_11_[i + 1].X, line_11_[i + 1].Y);
						}
						redSegment.Add(line_11_[i].X, line_11_[i].Y);
						redSegment.Add(line_11_[i + 1].X, line_11_[i + 1].Y);
					}
					else
					{
						resultPoints.Add(line_1_[i].X, line_1_[i].Y);
						if (i == t_crossXs.Count - 2)
						{
							resultPoints.Add(line_1_[i + 1].X, line_1_[i + 1].Y);
						}
					}
				}
				// Removes a middle point when it lies on the line through its neighbours (to 3
				// decimals); i = -1 restarts the scan at index 0 after each removal.
				for (int i = 0; i < resultPoints.Count - 2; i++)
				{
					if (Mathematics.IsEqual(Interpolation(resultPoints[i].X, resultPoints[i + 2].X, resultPoints[i].Y, resultPoints[i + 2].Y, resultPoints[i + 1].X), resultPoints[i + 1].Y, 3))
					{
						resultPoints.RemoveAt(i + 1);
						i = -1;
					}
				}
				// Needs at least two result points. A flat final segment is stretched to the
				// larger of 1.1 times the previous X and maxX on entry.
				int tmpIndexes = resultPoints.Count;
				if (Mathematics.IsEqual(resultPoints[tmpIndexes - 1].Y, resultPoints[tmpIndexes - 2].Y, 3))
				{
					resultPoints[tmpIndexes - 1].X = Math.Max(resultPoints[tmpIndexes - 2].X * 1.1, preMaxX);
				}
				// maxX ends as the result's last X, with 1 used instead of 0 so the axis keeps a
				// positive width.
				maxX = resultPoints[tmpIndexes - 1].X;
				if (maxX == 0)
				{
					maxX = 1;
				}
				return resultPoints;
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Returns the first index i whose range from X(i) to X(i+1) holds the point; a point on a
		/// shared vertex matches the earlier segment. A point left of the first X gives 0 and any
		/// other miss gives Count-2. Example Xs 0,1,3: point 2 gives 1, point 5 gives 1, point -1
		/// gives 0. Needs at least two points.
		/// </summary>
		private static int FindIndexOfSegmentContainPoint(PointPairList segment, double point)
		{
			int tmpIndex = -1;
			for (int i = 0; i < segment.Count - 1; i++)
			{
				if (point >= segment[i].X && point <= segment[i + 1].X)
				{
					tmpIndex = i;
					break;
				}
			}
			if (tmpIndex == -1)
			{
				if (point < segment[0].X)
				{
					tmpIndex = 0;
				}
				else
				{
					tmpIndex = segment.Count - 2;
				}
			}
			return tmpIndex;
		}
		/// <summary>
		/// Recomputes the characteristic, which also resets redSegment and updates maxX, then
		/// shifts it by ITolAbs and ITolRel.
		/// </summary>
		public PointPairList GetTripCharacteristicLowerBandPoints(int faultType, ref double maxX)
		{
			PointPairList points = GetTripCharacteristicPoints(faultType, ref maxX);
			return GetSegmentLowerBandGraphPoints(points, ITolAbs, ITolRel, ref maxX);
		}
		public PointPairList GetTripCharacteristicUperBandPoints(int faultType, ref double maxX)
		{
			PointPairList points = GetTripCharacteristicPoints(faultType, ref maxX);
			return GetSegmentUpperBandGraphPoints(points, ITolAbs, ITolRel, ref maxX);
		}
		/// <summary>
		/// Uses the first enabled harmonic characteristic of the given order. With none it returns
		/// an empty list and leaves maxXHarmonic unchanged; otherwise the table is clipped with the
		/// same IDiffG and IDiffGG levels used for the trip curve.
		/// </summary>
		public PointPairList GetHarmonicPoints(int order, ref double maxXHarmonic)
		{
			int harmonicIndex = DiffBias.Bias.HarmChars.FindIndex((HarmonicCharacteristic c) => { return c.Enabled && c.Order == order; });
			if (harmonicIndex == -1)
			{
				return new PointPairList();
			}
			for (int i = 0; i < DiffBias.Bias.HarmChars[harmonicIndex].CharacteristicTable.PointPairList.Count; i++)
			{
				maxXHarmonic = Math.Max(maxXHarmonic, DiffBias.Bias.HarmChars[harmonicIndex].CharacteristicTable.PointPairList[i].X * 1.1);
			}
			return GetSegmentGraphPoints(DiffBias.Bias.HarmChars[harmonicIndex].CharacteristicTable.PointPairList, ref maxXHarmonic);
		}
		public PointPairList GetHarmonicLowerBandPoints(int order, ref double maxXHarmonic)
		{
			PointPairList points = GetHarmonicPoints(order, ref maxXHarmonic);
			// The harmonic tolerances set only the X offset; the Y offset still comes from ITolAbs
			// and ITolRel.
			return GetSegmentLowerBandGraphPoints(points, DiffBias.Bias.TolHarmonicAbs, DiffBias.Bias.TolHarmonicRel, ref maxXHarmonic);
		}
		public PointPairList GetHarmonicUperBandPoints(int order, ref double maxXHarmonic)
		{
			PointPairList points = GetHarmonicPoints(order, ref maxXHarmonic);
			return GetSegmentUpperBandGraphPoints(points, DiffBias.Bias.TolHarmonicAbs, DiffBias.Bias.TolHarmonicRel, ref maxXHarmonic);
		}
		/// <summary>
		/// Draws dashed red horizontals at IDiffG and IDiffGG from X=-1 to maxX+1, so they run past
		/// both axis edges, plus a dashed red line from the origin with slope IBiasDivider. Example
		/// maxX 10 and divider 0.5 end the slope at (10,5).
		/// </summary>
		public void GenerateSystemGraphic(LineItem IdiffGLineItem, LineItem IdiffGGLineItem, LineItem SlopeLineItem, double maxX)
		{
			double y1 = DiffBias.Diff.IDiffG;
			double y2 = DiffBias.Diff.IDiffGG;
			IdiffGLineItem.Points = new PointPairList() { new PointPair(-1, y1), new PointPair(maxX + 1, y1) };
			IdiffGLineItem.Line.Color = Color.Red;
			IdiffGLineItem.Line.Style = DashStyle.Custom;
			IdiffGLineItem.Line.DashOn = 4;
			IdiffGLineItem.Line.DashOff = 3;
			IdiffGLineItem.Line.Width = 0.5f;

			IdiffGGLineItem.Points = new PointPairList() { new PointPair(-1, y2), new PointPair(maxX + 1, y2) };
			IdiffGGLineItem.Line.Color = Color.Red;
			IdiffGGLineItem.Line.Style = DashStyle.Custom;
			IdiffGGLineItem.Line.DashOn = 4;
			IdiffGGLineItem.Line.DashOff = 3;
			IdiffGGLineItem.Line.Width = 0.5f;

			SlopeLineItem.Points = new PointPairList() { new PointPair(0, 0), new PointPair(maxX, maxX * DiffBias.Bias.IBiasDivider) };
			SlopeLineItem.Line.Color = Color.Red;
			SlopeLineItem.Line.Style = DashStyle.Custom;
			SlopeLineItem.Line.IsAntiAlias = true;
			SlopeLineItem.Line.DashOn = 4;
			SlopeLineItem.Line.DashOff = 3;
			SlopeLineItem.Line.Width = 0.5f;

		}
		/// <summary>
		/// Clears all items, then fills them only when the table gives a non-empty curve. Each call
		/// inside updates maxX, and the call order decides which redSegment gets drawn.
		/// </summary>
		public void GenerateTripCharGraphics(LineItem TripCharLineItemLL, LineItem TripCharLineItemLN, List<LineItem> TripCharLineItemLNListRed, LineItem TripCharLowerBandLineItemLL, LineItem TripCharLowerBandLineItemLN,
														LineItem TripCharUpperBandLineItemLL, LineItem TripCharUpperBandLineItemLN, ref double maxX)
		{
			TripCharLineItemLL.Clear();
			TripCharLineItemLN.Clear();
			TripCharLowerBandLineItemLL.Clear();
			TripCharLowerBandLineItemLN.Clear();
			TripCharUpperBandLineItemLL.Clear();
			TripCharUpperBandLineItemLN.Clear();
			// Clears the first MaxNumberOfRedLine red items, so the list must hold at least that
			// many.
			for (int i = 0; i < Constants.MaxNumberOfRedLine; i++)
			{
				TripCharLineItemLNListRed[i].Clear();
			}

			// The phase-to-phase curve is computed first and the L1E curve second, so redSegment
			// then holds the combined curve's red intervals.
			PointPairList LLDiffBias = GetTripCharacteristicPoints((int)FaultTypesx.L1L2, ref maxX);
			PointPairList LNDiffBias = GetTripCharacteristicPoints((int)FaultTypesx.L1E, ref maxX);
			if (LLDiffBias != null)
			{
				if (LLDiffBias.Count > 0)
				{
					TripCharLineItemLL.AddPoint(LLDiffBias);
					TripCharLineItemLL.Line.Color = Color.Blue;
					TripCharLineItemLL.Symbol.Type = SymbolType.None;
					TripCharLineItemLL.Line.Width = 2;
					TripCharLineItemLL.Line.IsAntiAlias = true;

					TripCharLineItemLN.AddPoint(LNDiffBias);
					TripCharLineItemLN.Line.Color = Color.Blue;
					TripCharLineItemLN.Symbol.Type = SymbolType.None;
					TripCharLineItemLN.Line.Width = 2;
					TripCharLineItemLN.Line.IsAntiAlias = true;

					// Each stored pair becomes one two-point red line, so the list needs one item
					// per pair.
					for (int i = 0; i < redSegment.Count / 2; i++)
					{
						TripCharLineItemLNListRed[i].AddPoint(redSegment[2 * i].X, redSegment[2 * i].Y);
						TripCharLineItemLNListRed[i].AddPoint(redSegment[2 * i + 1].X, redSegment[2 * i + 1].Y);
						TripCharLineItemLNListRed[i].Line.Color = Color.Red;
						TripCharLineItemLNListRed[i].Symbol.Type = SymbolType.None;
						TripCharLineItemLNListRed[i].Line.Width = 2;
						TripCharLineItemLNListRed[i].Line.IsAntiAlias = true;
					}
					// Each band call reruns GetTripCharacteristicPoints and replaces redSegment,
					// which is why the red loop must come before these calls.
					TripCharLowerBandLineItemLL.Points = new PointPairList(GetTripCharacteristicLowerBandPoints((int)FaultTypesx.L1L2, ref maxX));
					TripCharLowerBandLineItemLL.Line.Color = Color.DarkGreen;
					TripCharLowerBandLineItemLL.Symbol.Type = SymbolType.None;
					TripCharLowerBandLineItemLL.Line.Style = DashStyle.Custom;
					TripCharLowerBandLineItemLL.Line.IsAntiAlias = true;
					TripCharLowerBandLineItemLL.Line.DashOn = 4;
					TripCharLowerBandLineItemLL.Line.DashOff = 3;
					TripCharLowerBandLineItemLL.Line.Width = 0.5f;

					TripCharUpperBandLineItemLL.Points = new PointPairList(GetTripCharacteristicUperBandPoints((int)FaultTypesx.L1L2, ref maxX));
					TripCharUpperBandLineItemLL.Line.Color = Color.DarkGreen;
					TripCharUpperBandLineItemLL.Symbol.Type = SymbolType.None;
					TripCharUpperBandLineItemLL.Line.Style = DashStyle.Custom;
					TripCharUpperBandLineItemLL.Line.IsAntiAlias = true;
					TripCharUpperBandLineItemLL.Line.DashOn = 4;
					TripCharUpperBandLineItemLL.Line.DashOff = 3;
					TripCharUpperBandLineItemLL.Line.Width = 0.5f;

					TripCharLowerBandLineItemLN.Points = new PointPairList(GetTripCharacteristicLowerBandPoints((int)FaultTypesx.L1E, ref maxX));
					TripCharLowerBandLineItemLN.Line.Color = Color.DarkGreen;
					TripCharLowerBandLineItemLN.Symbol.Type = SymbolType.None;
					TripCharLowerBandLineItemLN.Line.Style = DashStyle.Custom;
					TripCharLowerBandLineItemLN.Line.IsAntiAlias = true;
					TripCharLowerBandLineItemLN.Line.DashOn = 4;
					TripCharLowerBandLineItemLN.Line.DashOff = 3;
					TripCharLowerBandLineItemLN.Line.Width = 0.5f;

					TripCharUpperBandLineItemLN.Points = new PointPairList(GetTripCharacteristicUperBandPoints((int)FaultTypesx.L1E, ref maxX));
					TripCharUpperBandLineItemLN.Line.Color = Color.DarkGreen;
					TripCharUpperBandLineItemLN.Symbol.Type = SymbolType.None;
					TripCharUpperBandLineItemLN.Line.Style = DashStyle.Custom;
					TripCharUpperBandLineItemLN.Line.IsAntiAlias = true;
					TripCharUpperBandLineItemLN.Line.DashOn = 4;
					TripCharUpperBandLineItemLN.Line.DashOff = 3;
					TripCharUpperBandLineItemLN.Line.Width = 0.5f;
				}
			}
		}
		/// <summary>
		/// tmpMaxXHarmonic starts at 0 to measure this harmonic's own extent; it stays 0 when no
		/// enabled characteristic of that order exists, and 1 is used instead before merging into
		/// the caller's value.
		/// </summary>
		public void GenerateHarmonicGraphics(int order, LineItem HarmonicLineItem, LineItem HarmonicLowerBandLineItem, LineItem HarmonicUpperBandLineItem, ref double maxXHarmonic)
		{
			double tmpMaxXHarmonic = 0;
			HarmonicLineItem.Clear();
			HarmonicLowerBandLineItem.Clear();
			HarmonicUpperBandLineItem.Clear();
			PointPairList harmBias = GetHarmonicPoints(order, ref tmpMaxXHarmonic);
			if (tmpMaxXHarmonic == 0)
			{
				tmpMaxXHarmonic = 1;
			}
			maxXHarmonic = Math.Max(maxXHarmonic, tmpMaxXHarmonic);
			// With an empty curve, all three items stay cleared.
			if (harmBias.Count > 0)
			{
				HarmonicLineItem.AddPoint(harmBias);
				HarmonicLineItem.Line.Color = Color.Blue;
				HarmonicLineItem.Symbol.Type = SymbolType.None;
				HarmonicLineItem.Line.Width = 2;
				HarmonicLineItem.Line.IsAntiAlias = true;

				// The band methods rerun GetHarmonicPoints against the caller's maxXHarmonic.
				HarmonicLowerBandLineItem.Points = new PointPairList(GetHarmonicLowerBandPoints(order, ref maxXHarmonic));
				HarmonicLowerBandLineItem.Line.Color = Color.DarkGreen;
				HarmonicLowerBandLineItem.Symbol.Type = SymbolType.None;
				HarmonicLowerBandLineItem.Line.Style = DashStyle.Custom;
				HarmonicLowerBandLineItem.Line.IsAntiAlias = true;
				HarmonicLowerBandLineItem.Line.DashOn = 4;
				HarmonicLowerBandLineItem.Line.DashOff = 3;
				HarmonicLowerBandLineItem.Line.Width = 0.5f;

				HarmonicUpperBandLineItem.Points = new PointPairList(GetHarmonicUperBandPoints(order, ref maxXHarmonic));
				HarmonicUpperBandLineItem.Line.Color = Color.DarkGreen;
				HarmonicUpperBandLineItem.Symbol.Type = SymbolType.None;
				HarmonicUpperBandLineItem.Line.Style = DashStyle.Custom;
				HarmonicUpperBandLineItem.Line.IsAntiAlias = true;
				HarmonicUpperBandLineItem.Line.DashOn = 4;
				HarmonicUpperBandLineItem.Line.DashOff = 3;
				HarmonicUpperBandLineItem.Line.Width = 0.5f;
			}
		}

		// ***************************** Child Parameters *****************************
		public override void LoadParameters(XElement element)
		{
			// Dispatches on the element's local name to the matching parameter's LoadXml; any
			// other name adds an "Unknown element" warning.
			string localName = element.Name.LocalName;
			if (localName != null)
			{
				switch (localName)
				{
					case "WINDING_COUNT":
						WindingCountParameter.LoadXml(element);
						return;
					case "REF_WINDING":
						{
							// The saved name from the Value child is written into entry 0 of the
							// choice list before LoadXml reads the element, so the list holds that
							// name even when it is not an enum default.
							string windingName = element.Element("Value").Value;
							((_Enumeration)RefWindingParameter.Data).EnumList[0] = new KeyValuePair<string, string>(windingName, windingName);
						}
						RefWindingParameter.LoadXml(element);
						return;
					case "OBJECT_TYPE":
						ObjectTypeParameter.LoadXml(element);
						return;
					case "ITOL_REL":
						ITolRelParameter.LoadXml(element);
						return;
					case "ITOL_ABS":
						ITolAbsParameter.LoadXml(element);
						return;
					case "TTOL_REL":
						TTolRelParameter.LoadXml(element);
						return;
					case "TTOL_ABS":
						TTolAbsParameter.LoadXml(element);
						return;
					case "TREF":
						TRefParameter.LoadXml(element);
						return;
					case "TRET":
						TResetParameter.LoadXml(element);
						return;
					case "TMAX":
						TMaxParameter.LoadXml(element);
						return;
					case "IREF":
						CurrentRefParameter.LoadXml(element);
						return;
					case "USECT":
						UseGroundCTParameter.LoadXml(element);
						return;
					case "CONVRELAY":
						TransformerModelDeactiveParameter.LoadXml(element);
						return;
					case "DELTACT":
						DeltaCompensationParameter.LoadXml(element);
						return;
					case "NO_COMBINED":
						NoCombinedCharacteristicParameter.LoadXml(element);
						return;
				}
			}
			ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
		}
		// ***************************** Events *****************************
		public void CalcVectorGroup()
		{
			// Winding2 and Winding3 take their connection number choices from Winding1's vector
			// group, so these are refreshed before the text is built. The text joins Winding1's
			// group, "n" when its star point is grounded, Winding2's group, its "n", and the text
			// of its connection number; a grounded Y primary and an ungrounded D secondary begin
			// "YnD".
			Winding2.UpdateConnectionNumberDataSource(Winding1.VectorGroup);
			Winding3.UpdateConnectionNumberDataSource(Winding1.VectorGroup);
			VectorGroup.SText = Winding1.VectorGroup.ToString() + (Winding1.StarPointGrounding ? "n" : "") + Winding2.VectorGroup.ToString() + (Winding2.StarPointGrounding ? "n" : "") + Winding2.ConnectionNumber.ToString();
			if (WindingCount == 3)
			{
				VectorGroup.SText += Winding3.VectorGroup.ToString() + (Winding3.StarPointGrounding ? "n" : "") + Winding3.ConnectionNumber.ToString();
			}
		}


		// ***************************** IRio *****************************
		/// <summary>
		/// Adjust RIO element parameters by Winding count, object type and ground I CT
		/// </summary>
		public void UpdateWindings()
		{
			// Winding1 and Winding2 are always active; Winding3 is active only with three
			// windings. Winding1's connection number is locked because the other windings' choices
			// are derived from its vector group.
			Winding1.UpdateByObjectTypeAndActiveAndUseGroundCT(ObjectType, true, UseGroundCT);
			Winding1.ConnectionNumberParameter.Data.ReadOnly = true;
			Winding2.UpdateByObjectTypeAndActiveAndUseGroundCT(ObjectType, true, UseGroundCT);
			Winding3.UpdateByObjectTypeAndActiveAndUseGroundCT(ObjectType, WindingCount == 3, UseGroundCT);
			// Star point grounding is refreshed from the vector group only for active windings.
			Winding1.UpadateStarPonitGroundingByVectorGroup();
			Winding2.UpadateStarPonitGroundingByVectorGroup();
			if (WindingCount == 3)
			{
				Winding3.UpadateStarPonitGroundingByVectorGroup();
			}
			CalcVectorGroup();
		}
		/// <summary>
		/// Replaces the reference choices with the leg names of the active windings, two or three,
		/// so the list follows renames and the winding count.
		/// </summary>
		public void UpdateRefWinding(bool load)
		{
			List<KeyValuePair<string, string>> windingLegNameList = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>(Winding1.LegName, Winding1.LegName), new KeyValuePair<string, string>(Winding2.LegName, Winding2.LegName) };
			if (WindingCount == 3)
			{
				windingLegNameList.Add(new KeyValuePair<string, string>(Winding3.LegName, Winding3.LegName));
			}

			_Enumeration en = (_Enumeration)RefWindingParameter.Data;
			// When loading, the current key is kept; "primary", "secondary" and "tertiary" in any
			// case map to indexes 0, 1 and 2, and any other key is applied again by name against
			// the new list. Example: key "Secondary" selects index 1.
			if (load)
			{
				string EnumKey = en.EnumKey;
				en.EnumList = windingLegNameList;
				if (EnumKey.ToLower() == "primary")
				{
					en.Value = 0;
				}
				else if (EnumKey.ToLower() == "secondary")
				{
					en.Value = 1;
				}
				else if (EnumKey.ToLower() == "tertiary")
				{
					en.Value = 2;
				}
				else
				{
					en.EnumKey = EnumKey;
				}
				en.TemporaryDisableFormula = false;
				return;
			}
			else
			{
				en.EnumList = windingLegNameList;
			}
		}
		public override object Clone()
		{
			// Copies through the copy constructor, which reuses the children that base(other)
			// supplies.
			return new _Differential(this);
		}
		/// <summary>
		/// Builds a BEGIN/END DIFFERENTIAL text block with tab-indented lines ending in CRLF. ITOL
		/// and TTOL are written as "relative, absolute" in invariant culture, so the defaults give
		/// "ITOL 2, 0.05". Each winding in Windings, the bias block when present and the line
		/// differential block follow before END.
		/// </summary>
		public string GetRio()
		{
			string s = "";
			s += "\tBEGIN DIFFERENTIAL\r\n";
			s += "\t\tACTIVE " + (Enabled ? "YES" : "NO") + "\r\n";
			s += "\t\tWINDING-COUNT " + WindingCount.ToString() + "\r\n";
			s += "\t\tREF-WINDING \"" + RefWinding.GetDescription() + "\"\r\n";
			s += "\t\tOBJECT-TYPE " + ObjectType.GetDescription() + "\r\n";
			s += "\t\tITOL " + ITolRel.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + ITolAbs.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n";
			s += "\t\tTTOL " + TTolRel.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + TTolAbs.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\r\n";
			s += "\t\tTREF " + TimeRef.ToString() + "\r\n";
			s += "\t\tTRET " + TReset.ToString() + "\r\n";
			s += "\t\tTMAX " + TMax.ToString() + "\r\n";
			s += "\t\tIREF " + CurrentRef.ToString() + "\r\n";
			s += "\t\tUSECT " + (UseGroundCT ? "YES" : "NO") + "\r\n";
			// Always written as NO, whatever TransformerModelDeactive holds.
			s += "\t\tCONVRELAY NO\r\n";

			for (int i = 0; i < Windings.Count; i++)
			{
				s += Windings[i].GetRio();
			}
			if (DiffBias != null)
			{
				s += DiffBias.GetRio();
			}
			s += LINEDIFF.GetRio();
			s += "\tEND DIFFERENTIAL\r\n";
			return s;
		}
		/// <summary>
		/// Acts only on an element named DIFFERENTIAL and reads its children in document order. Any
		/// exception, such as a bad number or unknown enum name, stops the walk and adds one
		/// "Invalid element" warning, keeping settings already read.
		/// </summary>
		public void LoadRio(XElement xElement)
		{
			try
			{
				if (xElement.Name == "DIFFERENTIAL")
				{
					XElement el = xElement.FirstNode as XElement;
					// Cleared so that WINDING elements refill the list in the order they appear.
					Windings.Clear();
					for (; el != null; el = el.NextNode as XElement)
					{
						switch (el.Name.LocalName)
						{
							case "CONVRELAY":
								continue;
							case "ACTIVE":
								// YES or TRUE enables the block; any other text disables it.
								EnabledType = el.Value == "YES" || el.Value == "TRUE" ? EnabledTypes.Yes : EnabledTypes.No;
								continue;

							case "WINDING-COUNT":
								// A value that is not an integer throws and ends the load through
								// the catch.
								WindingCount = int.Parse(el.Value);
								continue;

							case "REF-WINDING":
								{
									// Quotes are trimmed and the name is put into entry 0 and
									// selected, so the later UpdateRefWinding(true) can map it;
									// this works only when REF-WINDING comes before the final
									// WINDING element.
									string refName = el.Value.Trim('"');
									_Enumeration en = (_Enumeration)RefWindingParameter.Data;
									en.EnumList[0] = new KeyValuePair<string, string>(refName, refName);
									en.Value = 0;
								}
								continue;

							case "OBJECT-TYPE":
								((_Enumeration)ObjectTypeParameter.Data).EnumKey = el.Value;
								continue;

							case "ITOL":
								{
									// Expects "relative, absolute", for example "2, 0.05" giving
									// ITolRel 2 and ITolAbs 0.05; with only one part, reading p[1]
									// throws and ends the load.
									string[] p = el.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
									ITolRel = Utilities.ParseDouble(p[0], "X", TagName + "/ITOL", Utilities.GetPath(el, "/", false), ErrorWarnings);
									ITolAbs = Utilities.ParseDouble(p[1], "Y", TagName + "/ITOL", Utilities.GetPath(el, "/", false), ErrorWarnings);
								}
								continue;

							case "TTOL":
								{
									string[] p = el.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
									TTolRel = Utilities.ParseDouble(p[0], "X", TagName + "/TTOL", Utilities.GetPath(el, "/", false), ErrorWarnings);
									TTolAbs = Utilities.ParseDouble(p[1], "Y", TagName + "/TTOL", Utilities.GetPath(el, "/", false), ErrorWarnings);
								}
								continue;

							case "TREF":
								TimeRef = (DifferentialTimeRefrence)Enum.Parse(typeof(DifferentialTimeRefrence), el.Value);
								continue;

							case "TRET":
								TReset = Utilities.ParseDouble(el, TagName, ErrorWarnings);
								continue;

							case "TMAX":
								TMax = Utilities.ParseDouble(el, TagName, ErrorWarnings);
								continue;

							case "IREF":
								// Hyphens become underscores, so "INOM-PO" parses as INOM_PO.
								CurrentRef = (DifferentialRefrenceCurrent)Enum.Parse(typeof(DifferentialRefrenceCurrent), el.Value.Replace("-", "_"));
								continue;

							case "USECT":
								// Only YES sets the flag; unlike ACTIVE, TRUE reads as false here.
								UseGroundCT = el.Value == "YES";
								continue;

							case "WINDING":
								{
									// windNo counts the windings loaded so far: the first WINDING
									// fills Winding1, the second Winding2 and the third Winding3,
									// and any further ones are ignored without warning.
									// UpdateRefWinding(true) runs when the count from
									// WINDING-COUNT is reached, so that tag must come first.
									int windNo = Windings.Count;
									if (windNo == 0)
									{
										Winding1.LoadRio(el);
										Windings.Add(Winding1);
									}
									if (windNo == 1)
									{
										Winding2.LoadRio(el);
										Windings.Add(Winding2);
										if (WindingCount == 2)
										{
											UpdateRefWinding(true);
										}
									}
									if (windNo == 2)
									{
										Winding3.LoadRio(el);
										Windings.Add(Winding3);
										if (WindingCount == 3)
										{
											UpdateRefWinding(true);
										}
									}
								}
								continue;

							case "DIFFBIAS":
								DiffBias.LoadRio(el);
								continue;

							case "LINEDIFF":
								LINEDIFF.LoadRio(el);
								continue;
						}
						// Reached only by unmatched tags, since every known case continues; the
						// walk goes on after the warning.
						ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, el.Name.LocalName, Utilities.GetPath(el, "/", false), ErrorWarningTypes.Warning));
					}
				}
			}
			catch
			{
				// The warning names the element when it exists and uses empty text when it is
				// null.
				ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}

		/// <summary>
		/// Detaches this block's handlers from its children before base disposal; any exception,
		/// including one from base.Dispose, is swallowed.
		/// </summary>
		public override void Dispose()
		{

			try
			{
				Winding1.LegNameValueChanged -= Winding_LegNameValueChanged;
				Winding2.LegNameValueChanged -= Winding_LegNameValueChanged;
				Winding3.LegNameValueChanged -= Winding_LegNameValueChanged;
				Winding1.VectorGroupValueChanged -= Winding_ConnectionNumberValueChanged;
				Winding2.VectorGroupValueChanged -= Winding_ConnectionNumberValueChanged;
				Winding3.VectorGroupValueChanged -= Winding_ConnectionNumberValueChanged;
				ObjectTypeParameter.ValueChanged -= ObjectTypeParameter_ValueChanged;
				WindingCountParameter.ValueChanged -= WindingCountParameter_ValueChanged;
				UseGroundCTParameter.ValueChanged -= UseGroundCTParameter_ValueChanged;
				base.Dispose();
			}
			catch
			{ }
		}

		#region events

		private void WindingCountParameter_ValueChanged(object sender, EventArgs e)
		{
			// UpdateWindings activates or deactivates Winding3 and rebuilds the text; the
			// reference list then gains or loses the third leg name.
			UpdateWindings();
			CalcVectorGroup();
			UpdateRefWinding(false);
		}

		private void ObjectTypeParameter_ValueChanged(object sender, EventArgs e)
		{
			// TRANSFORMER unlocks the winding count; MOTOR, LINE and BUSBAR force 2 and lock it;
			// other values leave the lock as it is. The windings are then updated for the new
			// type.
			switch (ObjectType)
			{
				case DifferentialObjectType.TRANSFORMER:
					WindingCountParameter.Data.ReadOnly = false;
					break;
				case DifferentialObjectType.MOTOR:
				case DifferentialObjectType.LINE:
				case DifferentialObjectType.BUSBAR:
					WindingCount = 2;
					WindingCountParameter.Data.ReadOnly = true;
					break;
			}
			UpdateWindings();
		}
		private void Winding_StarPointGroundingChanged(object sender, EventArgs e)
		{
			// Rebuilds the windings' grounding and the vector group text, which shows "n" for
			// grounded star points.
			UpdateWindings();
		}
		private void Winding_LegNameValueChanged(object sender, EventArgs e)
		{
			// A renamed leg updates the reference winding choices.
			UpdateRefWinding(false);
		}
		private void Winding_ConnectionNumberValueChanged(object sender, EventArgs e)
		{
			CalcVectorGroup();
		}
		private void Winding_VectorGroupValueChanged(object sender, EventArgs e)
		{
			// Rebuilds the text, then adjusts the delta CT and zero-sequence options of Winding1
			// and Winding2; Winding3 is not adjusted here.
			CalcVectorGroup();
			// For Winding1, D or Z, or Y on both windings, turns the delta CT off and locks it; D
			// also forces zero-sequence elimination to NONE and locks it. Example: Winding1 Y with
			// Winding2 D leaves both Winding1 options editable.
			if (Winding1.VectorGroup == DifferentialVectorGroup.D || Winding1.VectorGroup == DifferentialVectorGroup.Z
				|| (Winding1.VectorGroup == DifferentialVectorGroup.Y && Winding2.VectorGroup == DifferentialVectorGroup.Y))
			{
				Winding1.DeltaConnectedCT = false;
				Winding1.DeltaConnectedCTParameter.Data.ReadOnly = true;
				if (Winding1.VectorGroup == DifferentialVectorGroup.D)
				{
					Winding1.INullElimination = DifferentialZeroSequenceElimination.NONE;
					Winding1.INullEliminationParameter.Data.ReadOnly = true;
				}
				else
				{
					Winding1.INullEliminationParameter.Data.ReadOnly = false;
				}

			}
			else
			{
				Winding1.DeltaConnectedCTParameter.Data.ReadOnly = false;
				Winding1.INullEliminationParameter.Data.ReadOnly = false;
			}
			// Same rule for Winding2; with Winding1 Y and Winding2 D, its delta CT is turned off
			// and locked and its zero-sequence elimination becomes NONE and locked.
			if (Winding2.VectorGroup == DifferentialVectorGroup.D || Winding2.VectorGroup == DifferentialVectorGroup.Z
				|| (Winding1.VectorGroup == DifferentialVectorGroup.Y && Winding2.VectorGroup == DifferentialVectorGroup.Y))
			{

				Winding2.DeltaConnectedCT = false;
				Winding2.DeltaConnectedCTParameter.Data.ReadOnly = true;
				if (Winding2.VectorGroup == DifferentialVectorGroup.D)
				{
					Winding2.INullElimination = DifferentialZeroSequenceElimination.NONE;
					Winding2.INullEliminationParameter.Data.ReadOnly = true;
				}
				else
				{
					Winding2.INullEliminationParameter.Data.ReadOnly = false;
				}
			}
			else
			{
				Winding2.DeltaConnectedCTParameter.Data.ReadOnly = false;
				Winding2.INullEliminationParameter.Data.ReadOnly = false;
			}
		}
		private void UseGroundCTParameter_ValueChanged(object sender, EventArgs e)
		{
			// Applies the new ground CT flag to every winding through UpdateWindings.
			UpdateWindings();
		}
		#endregion
	}
}

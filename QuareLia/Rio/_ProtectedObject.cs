/*
 * Holds the settings of a protected line as eighteen child parameter blocks under one RioBlock,
 * with typed properties that read and write straight through to those blocks. The constructor
 * builds the blocks, hooks change handlers, applies defaults and then adds the children in a fixed
 * order, which the cloning constructor relies on when it picks them back out by index. A
 * line-angle or line-length change recomputes the three points of SystemLine, a ZedGraph curve,
 * and raises an event. The ground factor is kept in three linked forms (KL, RE/RL with XE/XL, and
 * Z0/Z1). A change to one form recomputes the others with the handlers detached, and
 * UpdateKLValues does the same on demand from whichever form the mode selects. LoadParameters
 * routes XML elements to blocks by tag name, and Dispose detaches the handlers.
 */
namespace QuareLia.Rio
{
	using QuareLia.Arithmetic;
	using QuareLia.ComponentModel;
	using QuareLia.DataManager;
	using QuareLia.Rio.ObjectModel;
	using System;
	using System.Xml.Linq;
	using ZedGraph;
	using System.Drawing;

	/// <summary>
	/// <para>Used to create a protection object.</para>
	/// <para>به‌منظور ایجاد یک شیی حفاظتی.</para>
	/// </summary>
	public class _ProtectedObject: RioBlock, ICloneable, IDisposable
	{
		/// <summary>
		/// Enumeration block whose choice list starts as the list built from PTConnectionTypes;
		/// LoadParameters may replace it with the OvercurrentVTConnection list when a loaded value
		/// parses only as that type.
		/// </summary>
		public RioParameterBlock PTConnectionParameter { get; set; }

		/// <summary>
		/// Same arrangement as PTConnectionParameter, with CTStarPointTypes_Dir as the starting
		/// list and OvercurrentCTGroundings as the one LoadParameters can switch to.
		/// </summary>
		public RioParameterBlock CTStarPointParameter { get; set; }

		/// <summary>
		/// Its ValueChanged redraws SystemLine. Its value is also the line angle fed into every
		/// conversion between KL and RE/RL-XE/XL, though changing it does not by itself recompute
		/// those values.
		/// </summary>
		public RioParameterBlock LineAngleParameter { get; set; }

		/// <summary>
		/// Its ValueChanged moves the middle point of SystemLine, which sits at this distance from
		/// the origin along the line angle.
		/// </summary>
		public RioParameterBlock LineLengthParameter { get; set; }

		/// <summary>
		/// The protected line drawn in the impedance plane (made by InitGraphic).
		/// </summary>
		public LineItem SystemLine { get; set; }

		/// <summary>
		/// Selects which of the three ground-factor forms is editable, and which one UpdateKLValues
		/// and the RE/RL, XE/XL and Z0/Z1 handlers treat as the source.
		/// </summary>
		public RioParameterBlock GroundingFactorModeParameter { get; set; }

		/// <summary>
		/// KL_Magnitude and KL_Angle together hold the KL form; a change to either recomputes the
		/// other two forms whatever the mode is.
		/// </summary>
		public RioParameterBlock KL_MagnitudeParameter { get; set; }

		public RioParameterBlock KL_AngleParameter { get; set; }

		/// <summary>
		/// ReRl and XeXl hold the rectangular RE/RL-XE/XL form; their handlers recompute the other
		/// forms only while the mode is ZNR_ZNX.
		/// </summary>
		public RioParameterBlock ReRlParameter { get; set; }

		public RioParameterBlock XeXlParameter { get; set; }

		/// <summary>
		/// The Z0/Z1 form as magnitude and angle; its handlers recompute the other forms only while
		/// the mode is Z0Z1.
		/// </summary>
		public RioParameterBlock Z0Z1_MagnitudeParameter { get; set; }

		public RioParameterBlock Z0Z1_AngleParameter { get; set; }

		/// <summary>
		/// The mutual coupling blocks from here on have no change handlers, so unlike the ground
		/// factor their values are not linked to each other.
		/// </summary>
		public RioParameterBlock MCFModeParameter { get; set; }

		public RioParameterBlock KM_MagnitudeParameter { get; set; }

		public RioParameterBlock KM_AngleParameter { get; set; }

		public RioParameterBlock ZM_RParameter { get; set; }

		public RioParameterBlock ZM_XParameter { get; set; }

		public RioParameterBlock Z0MZ1_MagnitudeParameter { get; set; }

		public RioParameterBlock Z0MZ1_AngleParameter { get; set; }

		/// <summary>
		/// <para>PT connection</para>
		/// <para>اتصال ترانسفورماتور ولتاژ</para>
		/// </summary>
		public PTConnectionTypes PTConnection
		{
			get
			{
				// The selection is stored as an int in the enumeration block and cast to this
				// enum, whatever name list the block holds at the time.
				return (PTConnectionTypes)((_Enumeration)PTConnectionParameter.Data).Value;
			}
			set
			{
				((_Enumeration)PTConnectionParameter.Data).Value = (int)value;
			}
		}

		/// <summary>
		/// <para>CT star point</para>
		/// <para>اتصال ستاره ترانسفورماتور جریان</para>
		/// </summary>
		public CTStarPointTypes_Dir CTStarPoint
		{
			get
			{
				return (CTStarPointTypes_Dir)((_Enumeration)CTStarPointParameter.Data).Value;
			}
			set
			{
				((_Enumeration)CTStarPointParameter.Data).Value = (int)value;
			}
		}

		/// <summary>
		/// <para>Line angle</para>
		/// <para>زاویه خط</para>
		/// </summary>
		public double LineAngle
		{
			get
			{
				// Reads straight from the block, so a value loaded from XML or edited elsewhere is
				// seen at once; this class keeps no separate copy.
				return LineAngleParameter.Data.ValueContent.Value;
			}
			set
			{
				LineAngleParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// <para>Line length</para>
		/// <para>طول خط</para>
		/// </summary>
		public double LineLength
		{
			get
			{
				return LineLengthParameter.Data.ValueContent.Value;
			}
			set
			{
				LineLengthParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// <para>Grounding factor mode</para>
		/// <para>حالت ضریب زمین</para>
		/// </summary>
		public GroundingFactorModes GroundingFactorMode
		{
			get
			{
				return (GroundingFactorModes)((_Enumeration)GroundingFactorModeParameter.Data).Value;
			}
			set
			{
				((_Enumeration)GroundingFactorModeParameter.Data).Value = (int)value;
			}
		}

		/// <summary>
		/// <para>KL complex number</para>
		/// <para>عدد مختلط KL</para>
		/// </summary>
		public Complex KL
		{
			get
			{
				// Rebuilt on every read from the two stored blocks through the magnitude-and-angle
				// form of the Complex constructor, so no separate KL value can drift from them.
				return new Complex(KL_Magnitude, KL_Angle, 0);
			}
			set
			{
				// Magnitude is written before angle as two separate block changes, so while the
				// handlers are attached the other forms are first recomputed with the new
				// magnitude and the old angle, then again with both.
				KL_MagnitudeParameter.Data.ValueContent.Value = value.Magnitude;
				KL_AngleParameter.Data.ValueContent.Value = value.Angle;
			}
		}

		/// <summary>
		/// <para>magnitude of the complex number KL</para>
		/// <para>اندازه عدد مختلط KL</para>
		/// </summary>
		public double KL_Magnitude
		{
			get
			{
				return KL_MagnitudeParameter.Data.ValueContent.Value;
			}
			set
			{
				KL_MagnitudeParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// <para>angle of the complex number KL</para>
		/// <para>زاویه عدد مختلط KL</para>
		/// </summary>
		public double KL_Angle
		{
			get
			{
				return KL_AngleParameter.Data.ValueContent.Value;
			}
			set
			{
				KL_AngleParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// <para>RE/RL-XE/XL reactance</para>
		/// <para>واکنش RE/RL-XE/XL</para>
		/// </summary>
		public Complex REXE
		{
			get
			{
				// The two-argument constructor builds the rectangular form, so RE/RL becomes the
				// real part and XE/XL the imaginary part.
				return new Complex(ReRl, XeXl);
			}
			set
			{
				ReRlParameter.Data.ValueContent.Value = value.Real;
				XeXlParameter.Data.ValueContent.Value = value.Imaginary;
			}
		}

		/// <summary>
		/// <para>RE/RL reactance</para>
		/// <para>واکنش RE/RL</para>
		/// </summary>
		public double ReRl
		{
			get
			{
				return ReRlParameter.Data.ValueContent.Value;
			}
			set
			{
				ReRlParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// <para>XE/XL reactance</para>
		/// <para>واکنش XE/XL</para>
		/// </summary>
		public double XeXl
		{
			get
			{
				return XeXlParameter.Data.ValueContent.Value;
			}
			set
			{
				XeXlParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// <para>Z0/Z1 reactance</para>
		/// <para>واکنش Z0/Z1</para>
		/// </summary>
		public Complex Z0Z1
		{
			get
			{
				// Same polar construction as KL, from the stored Z0/Z1 magnitude and angle.
				return new Complex(Z0Z1_Magnitude, Z0Z1_Angle, 0);
			}
			set
			{
				// Like the KL setter, writes magnitude and then angle as two separate block
				// changes.
				Z0Z1_MagnitudeParameter.Data.ValueContent.Value = value.Magnitude;
				Z0Z1_AngleParameter.Data.ValueContent.Value = value.Angle;
			}
		}

		/// <summary>
		/// <para>magnitude of the complex number Z0/Z1</para>
		/// <para>اندازه عدد مختلط Z0/Z1</para>
		/// </summary>
		public double Z0Z1_Magnitude
		{
			get
			{
				return Z0Z1_MagnitudeParameter.Data.ValueContent.Value;
			}
			set
			{
				Z0Z1_MagnitudeParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// <para>angle of the complex number Z0/Z1</para>
		/// <para>زاویه عدد مختلط Z0/Z1</para>
		/// </summary>
		public double Z0Z1_Angle
		{
			get
			{
				return Z0Z1_AngleParameter.Data.ValueContent.Value;
			}
			set
			{
				Z0Z1_AngleParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// These are views of the MCF, KM, ZM and Z0M/Z1 parameter blocks. Setting them changes
		/// those blocks, and what they load and save.
		/// </summary>
		public MutalCurrnetFactorMode MCFMode
		{
			get
			{
				return (MutalCurrnetFactorMode)((_Enumeration)MCFModeParameter.Data).Value;
			}
			set
			{
				((_Enumeration)MCFModeParameter.Data).Value = (int)value;
			}
		}

		public double KM_MAG
		{
			get
			{
				return KM_MagnitudeParameter.Data.ValueContent.Value;
			}
			set
			{
				KM_MagnitudeParameter.Data.ValueContent.Value = value;
			}
		}

		public double KM_ANGLE
		{
			get
			{
				return KM_AngleParameter.Data.ValueContent.Value;
			}
			set
			{
				KM_AngleParameter.Data.ValueContent.Value = value;
			}
		}

		public double ZM_R
		{
			get
			{
				return ZM_RParameter.Data.ValueContent.Value;
			}
			set
			{
				ZM_RParameter.Data.ValueContent.Value = value;
			}
		}

		public double ZM_X
		{
			get
			{
				return ZM_XParameter.Data.ValueContent.Value;
			}
			set
			{
				ZM_XParameter.Data.ValueContent.Value = value;
			}
		}

		public double Z0MZ1_Magnitude
		{
			get
			{
				return Z0MZ1_MagnitudeParameter.Data.ValueContent.Value;
			}
			set
			{
				Z0MZ1_MagnitudeParameter.Data.ValueContent.Value = value;
			}
		}

		public double Z0MZ1_Angle
		{
			get
			{
				return Z0MZ1_AngleParameter.Data.ValueContent.Value;
			}
			set
			{
				Z0MZ1_AngleParameter.Data.ValueContent.Value = value;
			}
		}

		/// <summary>
		/// <para>Used to create a protection object.</para>
		/// <para>به‌منظور ایجاد یک شیی حفاظتی.</para>
		/// </summary>
		/// <param name="forReport">
		/// <para>If it's value is true, the XML tag of this class will be shown
		/// in the report manager
		/// </para>
		/// <para>اگر مقدار آن درست باشد، تگ XML این کلاس در مدیر گزارش نمایش
		/// داده می‌شود
		/// </para>
		/// </param>
		public _ProtectedObject(bool forReport) : base(forReport, "PROTECTEDOBJECT",
														"Protected Object", "Protected object properties",
														RIOBlockTypes.DISTANCE_PROTECTEDOBJECT, XRioVersions.Universal)
		{
			// Enumeration blocks get the full ±RioInfinity range; the choices come from the
			// EnumList set right after.
			PTConnectionParameter = new RioParameterBlock(forReport, "PTCONN",
														"PT connection", "Potential transformer connection side",
														RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
														Multipliers.NoMultiplier, "", 2, 4,
														XRioVersions.Universal);
			((_Enumeration)PTConnectionParameter.Data).EnumList = typeof(PTConnectionTypes).ToStringList();
			CTStarPointParameter = new RioParameterBlock(forReport, "CTSTARPOINT",
														"CT star point", "Used to invert the sign of the currents",
														RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
														Multipliers.NoMultiplier, "", 2, 4,
														XRioVersions.Universal);
			((_Enumeration)CTStarPointParameter.Data).EnumList = typeof(CTStarPointTypes_Dir).ToStringList();
			// Angles throughout this class are declared with a −360 to 360 range and a degree
			// unit, and are passed unchanged to the Complex constructor and to the graph symbol.
			LineAngleParameter = new RioParameterBlock(forReport, "LINEANGLE",
													"Line angle", "Line angle",
													RioDataTypes.Real, -360, 360, true,
													Multipliers.NoMultiplier, "°", 2, 4,
													XRioVersions.Universal);
			// Line length is declared non-negative with an ohm unit; it places the middle point of
			// SystemLine.
			LineLengthParameter = new RioParameterBlock(forReport, "LINELENGTH",
													"Line length", "Line impedance",
													RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
													Multipliers.NoMultiplier, "Ω", 2, 4,
													XRioVersions.Universal);
			GroundingFactorModeParameter = new RioParameterBlock(forReport, "GRF_MODE",
														"Grounding factor mode", "Type of grounding factor",
														RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
														Multipliers.NoMultiplier, "", 2, 4,
														XRioVersions.Universal);
			((_Enumeration)GroundingFactorModeParameter.Data).EnumList = typeof(GroundingFactorModes).ToStringList();
			// The magnitudes of KL, Z0/Z1, kM and Z0M/Z1 are declared from 0 upward, while the
			// rectangular ratios RE/RL and XE/XL and the ZM parts may be negative.
			KL_MagnitudeParameter = new RioParameterBlock(forReport, "KL_MAG",
														"kL mag.", "Magnitude of complex grounding factor",
														RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
														Multipliers.NoMultiplier, "", 2, 4,
														XRioVersions.Universal);
			KL_AngleParameter = new RioParameterBlock(forReport, "KL_ANGLE",
														"kL angle", "Angle of complex grounding factor",
														RioDataTypes.Real, -360, 360, true,
														Multipliers.NoMultiplier, "°", 2, 4,
														XRioVersions.Universal);
			// These tag names are the XML element names that LoadParameters matches, so a renamed
			// tag must be renamed there too; otherwise saved elements with the old name fall to
			// the unknown-element warning.
			ReRlParameter = new RioParameterBlock(forReport, "ZN_R",
													"RE/RL", "Grounding factor mode ZE/ZL",
													RioDataTypes.Real, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
													Multipliers.NoMultiplier, "", 2, 4,
													XRioVersions.Universal);
			XeXlParameter = new RioParameterBlock(forReport, "ZN_X",
													"XE/XL", "Grounding factor mode ZE/ZL",
													RioDataTypes.Real, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
													Multipliers.NoMultiplier, "", 2, 4,
													XRioVersions.Universal);
			Z0Z1_MagnitudeParameter = new RioParameterBlock(forReport, "Z0Z1_MAG",
													"Z0/Z1", "Grounding factor mode Z0/Z1",
													RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
													Multipliers.NoMultiplier, "", 2, 4,
													XRioVersions.Universal);
			Z0Z1_AngleParameter = new RioParameterBlock(forReport, "Z0Z1_ANGLE",
													"Z0/Z1 Angle", "Grounding factor mode Z0/Z1",
													RioDataTypes.Real, -360, 360, true,
													Multipliers.NoMultiplier, "°", 2, 4,
													XRioVersions.Universal);
			MCFModeParameter = new RioParameterBlock(forReport, "MCF_MODE",
														"Mutual coupling factor mode", "Type of mutual coupling factor",
														RioDataTypes.Enumeration, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
														Multipliers.NoMultiplier, "", 2, 4,
														XRioVersions.Universal);
			((_Enumeration)MCFModeParameter.Data).EnumList = typeof(MutalCurrnetFactorMode).ToStringList();
			KM_MagnitudeParameter = new RioParameterBlock(forReport, "KM_MAG",
														"kM mag.", "Magnitude of mutual coupling factor",
														RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
														Multipliers.NoMultiplier, "", 2, 4,
														XRioVersions.Universal);
			KM_AngleParameter = new RioParameterBlock(forReport, "KM_ANGLE",
														"kM angle", "Angle of mutual coupling factor",
														RioDataTypes.Real, -360, 360, true,
														Multipliers.NoMultiplier, "°", 2, 4,
														XRioVersions.Universal);
			ZM_RParameter = new RioParameterBlock(forReport, "ZM_R",
													"RE/RL", "R of mutual coupling factor",
													RioDataTypes.Real, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
													Multipliers.NoMultiplier, "", 2, 4,
													XRioVersions.Universal);
			ZM_XParameter = new RioParameterBlock(forReport, "ZM_X",
													"XE/XL", "X of mutual coupling factor",
													RioDataTypes.Real, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true,
													Multipliers.NoMultiplier, "", 2, 4,
													XRioVersions.Universal);
			Z0MZ1_MagnitudeParameter = new RioParameterBlock(forReport, "Z0MZ1_MAG",
													"Z0/Z1", "Mutual coupling factor",
													RioDataTypes.Real, 0, DataManager.Constants.RioInfinity, true,
													Multipliers.NoMultiplier, "", 2, 4,
													XRioVersions.Universal);
			Z0MZ1_AngleParameter = new RioParameterBlock(forReport, "Z0MZ1_ANGLE",
													"Z0/Z1 Angle", "Grounding factor mode Z0/Z1",
													RioDataTypes.Real, -360, 360, true,
													Multipliers.NoMultiplier, "°", 2, 4,
													XRioVersions.Universal);

			// SystemLine must exist before the handlers below are attached, because setting
			// LineAngle and LineLength further down runs CalcSystemLinePoints, which writes into
			// its points.
			InitGraphic();

			// Only these nine blocks get handlers; the PT, CT and mutual-coupling blocks hold
			// plain values.
			LineAngleParameter.ValueChanged += LineAngleParameter_ValueChanged;
			LineLengthParameter.ValueChanged += LineLengthParameter_ValueChanged;
			GroundingFactorModeParameter.ValueChanged += GroundingFactorModeParameter_ValueChanged;
			KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

			// Defaults are assigned after the handlers are attached, so each assignment that
			// counts as a change runs the matching handler just as a user edit would.
			PTConnection = PTConnectionTypes.LINE;
			CTStarPoint = CTStarPointTypes_Dir.LINE;
			LineAngle = 75;
			LineLength = 1;
			// Replaces SystemLine with a fresh curve whose three points are all zero, discarding
			// what the line handlers just drew; CalcSystemLinePoints below fills it again.
			InitGraphic();
			GroundingFactorMode = GroundingFactorModes.KL;
			// Raised explicitly so the read-only flags for KL mode are applied even if the
			// assignment above did not count as a change.
			GroundingFactorModeParameter.OnValueChanged();
			// With the default line angle 75 and KL = 1∠0, the KL handlers give KL·(1∠75) = 1∠75,
			// so RE/RL = cos75/cos75 = 1, XE/XL = sin75/sin75 = 1, and Z0/Z1 = 3·1 + 1 = 4∠0.
			KL = new Complex(1, 0, 0);
			ZM_R = 1;
			ZM_X = 1;
			Z0MZ1_Magnitude = 1;

			// Draws the final line from the default angle 75 and length 1 into the curve created
			// by the second InitGraphic call.
			CalcSystemLinePoints();

			// The order of these AddChild calls fixes the child indices 0 to 17 that the cloning
			// constructor reads back, so a block added, removed or moved here must be matched
			// there.
			AddChild(PTConnectionParameter, false);
			AddChild(CTStarPointParameter, false);
			AddChild(LineAngleParameter, false);
			AddChild(LineLengthParameter, false);
			AddChild(GroundingFactorModeParameter, false);
			AddChild(KL_MagnitudeParameter, false);
			AddChild(KL_AngleParameter, false);
			AddChild(ReRlParameter, false);
			AddChild(XeXlParameter, false);
			AddChild(Z0Z1_MagnitudeParameter, false);
			AddChild(Z0Z1_AngleParameter, false);
			AddChild(MCFModeParameter, false);
			AddChild(KM_MagnitudeParameter, false);
			AddChild(KM_AngleParameter, false);
			AddChild(ZM_RParameter, false);
			AddChild(ZM_XParameter, false);
			AddChild(Z0MZ1_MagnitudeParameter, false);
			AddChild(Z0MZ1_AngleParameter, false);
		}

		//**********************************************************************

		/// <summary>
		/// <para>Cloning constructor</para>
		/// <para>سازنده نسخه دوم</para>
		/// </summary>
		/// <param name="other">
		/// <para>Instance of the same object</para>
		/// <para>نمونه همین شیی</para>
		/// </param>
		public _ProtectedObject(_ProtectedObject other) : base(other)
		{
			// Picks the blocks back out in the index order of the AddChild calls in the other
			// constructor, relying on base(other) to have filled ChildParameters in that same
			// order.
			PTConnectionParameter = (RioParameterBlock)ChildParameters[0];
			CTStarPointParameter = (RioParameterBlock)ChildParameters[1];
			LineAngleParameter = (RioParameterBlock)ChildParameters[2];
			LineLengthParameter = (RioParameterBlock)ChildParameters[3];
			GroundingFactorModeParameter = (RioParameterBlock)ChildParameters[4];
			KL_MagnitudeParameter = (RioParameterBlock)ChildParameters[5];
			KL_AngleParameter = (RioParameterBlock)ChildParameters[6];
			ReRlParameter = (RioParameterBlock)ChildParameters[7];
			XeXlParameter = (RioParameterBlock)ChildParameters[8];
			Z0Z1_MagnitudeParameter = (RioParameterBlock)ChildParameters[9];
			Z0Z1_AngleParameter = (RioParameterBlock)ChildParameters[10];
			MCFModeParameter = (RioParameterBlock)ChildParameters[11];
			KM_MagnitudeParameter = (RioParameterBlock)ChildParameters[12];
			KM_AngleParameter = (RioParameterBlock)ChildParameters[13];
			ZM_RParameter = (RioParameterBlock)ChildParameters[14];
			ZM_XParameter = (RioParameterBlock)ChildParameters[15];
			Z0MZ1_MagnitudeParameter = (RioParameterBlock)ChildParameters[16];
			Z0MZ1_AngleParameter = (RioParameterBlock)ChildParameters[17];

			// A new curve is built for the copy, so the clone never draws into the source's
			// SystemLine; its points are computed before any handler is attached.
			InitGraphic();
			CalcSystemLinePoints();

			// The handlers are attached to the copied blocks, so edits on the clone update only
			// the clone.
			LineAngleParameter.ValueChanged += LineAngleParameter_ValueChanged;
			LineLengthParameter.ValueChanged += LineLengthParameter_ValueChanged;
			GroundingFactorModeParameter.ValueChanged += GroundingFactorModeParameter_ValueChanged;
			KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;
		}

		/// <summary>
		/// <para>Releases unmanaged resources and performs other cleanup operations
		/// before the <see cref="_ProtectedObject"/> is reclaimed
		/// by garbage collection
		/// </para>
		///  <para>
		/// پیش از بازپس‌گیری <see cref="_ProtectedObject"/> توسط زباله‌روب
		/// (Garbage collector)، منابع مدیریت نشده را آزاد و عملیات پاک‌سازی
		/// دیگر را انجام می‌دهد
		/// </para>
		/// </summary>
		~_ProtectedObject()
		{
		}

		/// <summary>
		/// Raised after the mode handler has reset the read-only flags.
		/// </summary>
		public event EventHandler GroundingFactorModeChanged;

		/// <summary>
		/// Raised once at the end of each ground-factor handler, not for every write it makes;
		/// UpdateKLValues does not raise it.
		/// </summary>
		public event EventHandler GroundingFactorValueChanged;

		/// <summary>
		/// Raised after SystemLine has been recomputed for the new angle; the ground-factor forms
		/// are not recomputed at that point.
		/// </summary>
		public event EventHandler LineAngleChanged;

		public event EventHandler LineLengthChanged;

		/// <summary>
		/// The On methods are public, so outside code can raise these events without any value
		/// having changed.
		/// </summary>
		public void OnGroundingFactorModeChanged()
		{
			GroundingFactorModeChanged?.Invoke(this, new EventArgs());
		}

		public void OnGroundingFactorValueChanged()
		{
			GroundingFactorValueChanged?.Invoke(this, new EventArgs());
		}

		public void OnLineAngleChanged()
		{
			LineAngleChanged?.Invoke(this, new EventArgs());
		}

		public void OnLineLengthChanged()
		{
			LineLengthChanged?.Invoke(this, new EventArgs());
		}


		/// <summary>
		/// Redraws before raising the event, so listeners find SystemLine already moved.
		/// </summary>
		private void LineLengthParameter_ValueChanged(object sender, EventArgs e)
		{
			CalcSystemLinePoints();
			OnLineLengthChanged();
		}

		private void LineAngleParameter_ValueChanged(object sender, EventArgs e)
		{
			CalcSystemLinePoints();
			OnLineAngleChanged();
		}

		/// <summary>
		/// Only the pair of blocks for the selected form is left writable, so the user edits one
		/// form and reads the other two; an unlisted mode value leaves every flag as it was.
		/// </summary>
		private void GroundingFactorModeParameter_ValueChanged(object sender, EventArgs e)
		{
			switch (GroundingFactorMode)
			{
				case GroundingFactorModes.KL:
					KL_MagnitudeParameter.Data.ValueContent.ReadOnly = false;
					KL_AngleParameter.Data.ValueContent.ReadOnly = false;
					ReRlParameter.Data.ValueContent.ReadOnly = true;
					XeXlParameter.Data.ValueContent.ReadOnly = true;
					Z0Z1_MagnitudeParameter.Data.ValueContent.ReadOnly = true;
					Z0Z1_AngleParameter.Data.ValueContent.ReadOnly = true;
					break;
				case GroundingFactorModes.ZNR_ZNX:
					KL_MagnitudeParameter.Data.ValueContent.ReadOnly = true;
					KL_AngleParameter.Data.ValueContent.ReadOnly = true;
					ReRlParameter.Data.ValueContent.ReadOnly = false;
					XeXlParameter.Data.ValueContent.ReadOnly = false;
					Z0Z1_MagnitudeParameter.Data.ValueContent.ReadOnly = true;
					Z0Z1_AngleParameter.Data.ValueContent.ReadOnly = true;
					break;
				case GroundingFactorModes.Z0Z1:
					KL_MagnitudeParameter.Data.ValueContent.ReadOnly = true;
					KL_AngleParameter.Data.ValueContent.ReadOnly = true;
					ReRlParameter.Data.ValueContent.ReadOnly = true;
					XeXlParameter.Data.ValueContent.ReadOnly = true;
					Z0Z1_MagnitudeParameter.Data.ValueContent.ReadOnly = false;
					Z0Z1_AngleParameter.Data.ValueContent.ReadOnly = false;
					break;
				default:
					break;
			}

			// Raised for every mode, the default branch included; no values are recomputed here,
			// which is what UpdateKLValues does.
			OnGroundingFactorModeChanged();
		}

		/// <summary>
		/// Each ground-factor handler first detaches all six ground-factor handlers, because its
		/// writes change other linked blocks and would otherwise call back into these handlers,
		/// recursing or recomputing from half-written values.
		/// </summary>
		private void Z0Z1_AngleParameter_ValueChanged(object sender, System.EventArgs e)
		{
			KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

			// Outside Z0Z1 mode the change is not passed on to the other forms, yet
			// GroundingFactorValueChanged is still raised below.
			if (GroundingFactorMode == GroundingFactorModes.Z0Z1)
			{
				Complex newKL;

				// KL is written first and then read back through the KL property for the
				// RE/RL-XE/XL step, so these two stages must stay in this order. Example: Z0/Z1 =
				// 4∠0 gives KL = (4 − 1)/3 = 1∠0.
				Z0Z12KL(Z0Z1, out newKL);
				KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
				KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;

				Complex newREXE;

				KL2REXE(LineAngle, KL, out newREXE);
				ReRlParameter.Data.ValueContent.Value = newREXE.Real;
				XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;
			}

			// Reattaches exactly the set that was detached, so afterwards each of the six handlers
			// is subscribed once again.
			KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

			OnGroundingFactorValueChanged();
		}

		/// <summary>
		/// Same steps as the Z0/Z1 angle handler, run when the magnitude changes.
		/// </summary>
		private void Z0Z1_MagnitudeParameter_ValueChanged(object sender, System.EventArgs e)
		{
			KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

			if (GroundingFactorMode == GroundingFactorModes.Z0Z1)
			{
				Complex newKL;

				Z0Z12KL(Z0Z1, out newKL);
				KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
				KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;

				Complex newREXE;

				KL2REXE(LineAngle, KL, out newREXE);
				ReRlParameter.Data.ValueContent.Value = newREXE.Real;
				XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;
			}

			KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

			OnGroundingFactorValueChanged();
		}

		/// <summary>
		/// Mirrors the Z0/Z1 handlers for the rectangular form: while the mode is ZNR_ZNX it
		/// rebuilds KL from RE/RL-XE/XL and the line angle, then Z0/Z1 from the new KL.
		/// </summary>
		private void XeXlParameter_ValueChanged(object sender, System.EventArgs e)
		{
			KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

			if (GroundingFactorMode == GroundingFactorModes.ZNR_ZNX)
			{
				Complex newKL;

				// Example at line angle 75: RE/RL = 1 and XE/XL = 1 give (cos75 + j·sin75)/(1∠75)
				// = 1∠0, so KL becomes 1∠0 and Z0/Z1 becomes 4∠0.
				REXE2KL(LineAngle, REXE, out newKL);
				KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
				KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;

				Complex newZ0Z1;

				KL2Z0Z1(KL, out newZ0Z1);
				Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
				Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;
			}

			KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

			OnGroundingFactorValueChanged();
		}

		/// <summary>
		/// Same steps as XeXlParameter_ValueChanged, run when RE/RL changes.
		/// </summary>
		private void ReRleParameter_ValueChanged(object sender, System.EventArgs e)
		{
			KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

			if (GroundingFactorMode == GroundingFactorModes.ZNR_ZNX)
			{
				Complex newKL;

				REXE2KL(LineAngle, REXE, out newKL);
				KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
				KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;

				Complex newZ0Z1;

				KL2Z0Z1(KL, out newZ0Z1);
				Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
				Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;
			}

			KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

			OnGroundingFactorValueChanged();
		}

		/// <summary>
		/// The KL handlers have no mode check, so an outside change to the KL magnitude or angle
		/// overwrites the RE/RL-XE/XL and Z0/Z1 blocks in any mode. Writes to KL made by the other
		/// handlers happen while this one is detached.
		/// </summary>
		private void KL_AngleParameter_ValueChanged(object sender, System.EventArgs e)
		{
			KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

			Complex newREXE;

			KL2REXE(LineAngle, KL, out newREXE);

			ReRlParameter.Data.ValueContent.Value = newREXE.Real;
			XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;

			Complex newZ0Z1;

			KL2Z0Z1(KL, out newZ0Z1);
			Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
			Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;

			KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

			OnGroundingFactorValueChanged();
		}

		/// <summary>
		/// Same steps as the KL angle handler, run when the magnitude changes.
		/// </summary>
		private void KL_MagnitudeParameter_ValueChanged(object sender, System.EventArgs e)
		{
			KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

			Complex newREXE;

			KL2REXE(LineAngle, KL, out newREXE);

			ReRlParameter.Data.ValueContent.Value = newREXE.Real;
			XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;

			Complex newZ0Z1;

			KL2Z0Z1(KL, out newZ0Z1);
			Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
			Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;

			KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
			KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
			ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
			XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
			Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
			Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

			OnGroundingFactorValueChanged();
		}

		#region Grounding Functions

		/// <summary>
		/// Treats the line impedance as the unit phasor 1∠lineAngle: multiplies KL by it, then
		/// divides the real part by the phasor's cosine part and the imaginary part by its sine
		/// part. Example at 75 with KL = 1∠0: the product is cos75 + j·sin75, giving RE/RL = 1 and
		/// XE/XL = 1.
		/// </summary>
		public void KL2REXE(double lineAngle, Complex KL, out Complex REXE)
		{
			REXE = new Complex((KL * new Complex(1, lineAngle, 0)).Real /
				new Complex(1, lineAngle, 0).Real,
								(KL * new Complex(1, lineAngle, 0)).Imaginary /
								new Complex(1, lineAngle, 0).Imaginary);
		}

		/// <summary>
		/// Z0/Z1 = 3·KL + 1 through the Complex operators; KL = 1∠0 gives 4, and KL = 0 gives 1.
		/// </summary>
		public void KL2Z0Z1(Complex KL, out Complex Z0Z1)
		{
			Z0Z1 = 3.0 * KL + 1;
		}

		/// <summary>
		/// Inverse of KL2REXE: scales the cosine and sine parts of the unit phasor by RE/RL and
		/// XE/XL and divides by the phasor, so KL2REXE followed by this method returns the same KL
		/// for the same line angle, up to rounding.
		/// </summary>
		public void REXE2KL(double lineAngle, Complex REXE, out Complex KL)
		{
			KL = new Complex(REXE.Real * (new Complex(1, lineAngle, 0).Real), REXE.Imaginary *
								(new Complex(1, lineAngle, 0).Imaginary)) /
								new Complex(1, lineAngle, 0);
		}

		/// <summary>
		/// Inverse of KL2Z0Z1: Z0/Z1 = 4 gives (4 − 1)/3 = 1, and Z0/Z1 = 1 gives KL = 0.
		/// </summary>
		public void Z0Z12KL(Complex Z0Z1, out Complex KL)
		{
			KL = (Z0Z1 - 1.0) / 3.0;
		}

		#endregion

		#region Properties

		/// <summary>
		/// <para>Loads the contents of an XML element inside this instance </para>
		/// </summary>
		/// <param name="element">
		/// <para>XML element to be loaded</para>
		/// <para>عنصر XML برای بارگیری</para>
		/// </param>
		public override void LoadParameters(XElement element)
		{
			// Dispatches on the local name only, so a namespace on the element does not affect
			// matching.
			string tagName = element.Name.LocalName;
			switch (tagName)
			{
				case "PTCONN":
					PTConnectionTypes ptConnection;
					OvercurrentVTConnection vtConnection;

					// The text is tried first as PTConnectionTypes and then as
					// OvercurrentVTConnection, and the block's name list is set to whichever
					// parses before LoadXml reads the value; if neither parses, the list stays as
					// it is. Enum.TryParse here is case-sensitive and also accepts numeric text,
					// so a number always takes the first branch.
					if (Enum.TryParse<PTConnectionTypes>(element.Value, out ptConnection))
					{
						((_Enumeration)PTConnectionParameter.Data).EnumList = typeof(PTConnectionTypes).ToStringList();
					}
					else if (Enum.TryParse<OvercurrentVTConnection>(element.Value, out vtConnection))
					{
						((_Enumeration)PTConnectionParameter.Data).EnumList = typeof(OvercurrentVTConnection).ToStringList();
					}

					PTConnectionParameter.LoadXml(element);
					break;
				case "CTSTARPOINT":
					CTStarPointTypes_Dir ctStarPoint;
					OvercurrentCTGroundings ctGrounding;

					if (Enum.TryParse<CTStarPointTypes_Dir>(element.Value, out ctStarPoint))
					{
						((_Enumeration)CTStarPointParameter.Data).EnumList = typeof(CTStarPointTypes_Dir).ToStringList();
					}
					else if (Enum.TryParse<OvercurrentCTGroundings>(element.Value, out ctGrounding))
					{
						((_Enumeration)CTStarPointParameter.Data).EnumList = typeof(OvercurrentCTGroundings).ToStringList();
					}

					CTStarPointParameter.LoadXml(element);
					break;
				case "LINEANGLE":
					LineAngleParameter.LoadXml(element);
					break;
				case "LINELENGTH":
					LineLengthParameter.LoadXml(element);
					break;
				case "GRF_MODE":
					GroundingFactorModeParameter.LoadXml(element);
					break;
				// If loading raises ValueChanged, the same handlers as for an edit run, so the
				// linked ground-factor blocks may be recomputed while later elements are still
				// unread.
				case "KL_MAG":
					KL_MagnitudeParameter.LoadXml(element);
					break;
				case "KL_ANGLE":
					KL_AngleParameter.LoadXml(element);
					break;
				case "ZN_R":
					ReRlParameter.LoadXml(element);
					break;
				case "ZN_X":
					XeXlParameter.LoadXml(element);
					break;
				case "Z0Z1_MAG":
					Z0Z1_MagnitudeParameter.LoadXml(element);
					break;
				case "Z0Z1_ANGLE":
					Z0Z1_AngleParameter.LoadXml(element);
					break;
				case "MCF_MODE":
					MCFModeParameter.LoadXml(element);
					break;
				case "KM_MAG":
					KM_MagnitudeParameter.LoadXml(element);
					break;
				case "KM_ANGLE":
					KM_AngleParameter.LoadXml(element);
					break;
				case "ZM_R":
					ZM_RParameter.LoadXml(element);
					break;
				case "ZM_X":
					ZM_XParameter.LoadXml(element);
					break;
				case "Z0MZ1_MAG":
					Z0MZ1_MagnitudeParameter.LoadXml(element);
					break;
				case "Z0MZ1_ANGLE":
					Z0MZ1_AngleParameter.LoadXml(element);
					break;
				default:

					// Unknown tags are recorded as warnings in ErrorWarnings, with the element
					// path, instead of being thrown, so loading goes on with the next element.
					ErrorWarnings.Add(new DataManager.ErrorWarning(
											"Unknown element", TagName,
											element.Name.LocalName,
											element.GetPath("/", false),
											ErrorWarningTypes.Warning));
					break;
			}
		}

		/// <summary>
		/// <para>Returns a clone of the current instance</para>
		/// <para>نمونه کپی از همین شیی را باز می‌گرداند</para>
		/// </summary>
		/// <returns>
		/// <para>The cloned instance</para>
		/// <para>نمونه کپی شده</para>
		/// </returns>
		public override object Clone()
		{
			// Cloning goes through the copy constructor, which rebinds the child blocks and builds
			// a new SystemLine.
			return new _ProtectedObject(this);
		}

		public void InitGraphic()
		{
			// The zero-filled arrays of length three give exactly three points, which
			// CalcSystemLinePoints overwrites in place by index 0 to 2.
			SystemLine = new LineItem("", new double[3],
										new double[3], Color.Gray, SymbolType.XCross);
			SystemLine.Symbol.Size = 20;
			SystemLine.Symbol.IsAntiAlias = true;
			SystemLine.Line.IsAntiAlias = true;
			// The gray passed to the LineItem constructor stays on the cross symbols, while the
			// line itself is recoloured black.
			SystemLine.Line.Color = Color.Black;
		}

		/// <summary>
		/// Requires SystemLine from InitGraphic. Places three points along LineAngle: one at
		/// −2·ZMax on the far side of the origin, one at LineLength, and one at +2·ZMax, so the
		/// drawn line runs through the origin and the line-end cross. Example: angle 75 and length
		/// 1 put the middle point near (0.26, 0.97).
		/// </summary>
		internal void CalcSystemLinePoints()
		{
			Complex p1 = new Complex(-2.0 * Constants.ZMax, LineAngle, 0);
			Complex p2 = new Complex(LineLength, LineAngle, 0);
			Complex p3 = new Complex(2.0 * Constants.ZMax, LineAngle, 0);

			SystemLine.Points[0].X = p1.Real;
			SystemLine.Points[0].Y = p1.Imaginary;

			SystemLine.Points[1].X = p2.Real;
			SystemLine.Points[1].Y = p2.Imaginary;

			SystemLine.Points[2].X = p3.Real;
			SystemLine.Points[2].Y = p3.Imaginary;

			// Turns the cross marker by 90 minus the line angle, for example 15 at the default 75.
			SystemLine.Symbol.Angle = 90.0 - LineAngle;

			// The number uses the default formatting of the current culture.
			SystemLine.Label.Text = "LineAngle: " + LineAngle.ToString();
		}

		/// <summary>
		/// Recomputes the two non-selected ground-factor forms from the one the mode selects, with
		/// all six handlers detached, and raises no event. The LineAngle handler does not recompute
		/// the forms, so after an angle change they stay as they were until this method or another
		/// ground-factor edit runs.
		/// </summary>
		public void UpdateKLValues()
		{
			switch (GroundingFactorMode)
			{
				// In KL mode the stored KL is the source: RE/RL-XE/XL comes from KL and the line
				// angle, and Z0/Z1 from KL alone.
				case GroundingFactorModes.KL:
				{
					KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
					KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
					ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
					XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
					Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
					Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

					Complex newREXE;

					KL2REXE(LineAngle, KL, out newREXE);

					// Each block is written only when its value differs by exact double
					// comparison, so a form already in step causes no write at all.
					if (ReRlParameter.Data.ValueContent.Value != newREXE.Real)
					{
						ReRlParameter.Data.ValueContent.Value = newREXE.Real;
					}
					if (XeXlParameter.Data.ValueContent.Value != newREXE.Imaginary)
					{
						XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;
					}

					Complex newZ0Z1;

					KL2Z0Z1(KL, out newZ0Z1);
					if (Z0Z1_MagnitudeParameter.Data.ValueContent.Value != newZ0Z1.Magnitude)
					{
						Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
					}
					if (Z0Z1_AngleParameter.Data.ValueContent.Value != newZ0Z1.Angle)
					{
						Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;
					}

					KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
					KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
					ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
					XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
					Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
					Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

					break;
				}
				// In ZNR_ZNX mode the rectangular form is the source.
				case GroundingFactorModes.ZNR_ZNX:
					KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
					KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
					ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
					XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
					Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
					Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

					if (GroundingFactorMode == GroundingFactorModes.ZNR_ZNX)
					{
						Complex newKL;

						// KL is written before the Z0/Z1 step reads it back through the KL
						// property.
						REXE2KL(LineAngle, REXE, out newKL);
						if (KL_MagnitudeParameter.Data.ValueContent.Value != newKL.Magnitude)
						{
							KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
						}
						if (KL_AngleParameter.Data.ValueContent.Value != newKL.Angle)
						{
							KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;
						}

						Complex newZ0Z1;

						KL2Z0Z1(KL, out newZ0Z1);
						if (Z0Z1_MagnitudeParameter.Data.ValueContent.Value != newZ0Z1.Magnitude)
						{
							Z0Z1_MagnitudeParameter.Data.ValueContent.Value = newZ0Z1.Magnitude;
						}
						if (Z0Z1_AngleParameter.Data.ValueContent.Value != newZ0Z1.Angle)
						{
							Z0Z1_AngleParameter.Data.ValueContent.Value = newZ0Z1.Angle;
						}
					}

					KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
					KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
					ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
					XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
					Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
					Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

					break;
				// In Z0Z1 mode Z0/Z1 is the source: KL is derived first, then RE/RL-XE/XL from the
				// newly written KL.
				case GroundingFactorModes.Z0Z1:
					KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
					KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
					ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
					XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
					Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
					Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;

					if (GroundingFactorMode == GroundingFactorModes.Z0Z1)
					{
						Complex newKL;

						Z0Z12KL(Z0Z1, out newKL);
						if (KL_MagnitudeParameter.Data.ValueContent.Value != newKL.Magnitude)
						{
							KL_MagnitudeParameter.Data.ValueContent.Value = newKL.Magnitude;
						}
						if (KL_AngleParameter.Data.ValueContent.Value != newKL.Angle)
						{
							KL_AngleParameter.Data.ValueContent.Value = newKL.Angle;
						}

						Complex newREXE;

						KL2REXE(LineAngle, KL, out newREXE);
						if (ReRlParameter.Data.ValueContent.Value != newREXE.Real)
						{
							ReRlParameter.Data.ValueContent.Value = newREXE.Real;
						}
						if (XeXlParameter.Data.ValueContent.Value != newREXE.Imaginary)
						{
							XeXlParameter.Data.ValueContent.Value = newREXE.Imaginary;
						}
					}

					KL_MagnitudeParameter.ValueChanged += KL_MagnitudeParameter_ValueChanged;
					KL_AngleParameter.ValueChanged += KL_AngleParameter_ValueChanged;
					ReRlParameter.ValueChanged += ReRleParameter_ValueChanged;
					XeXlParameter.ValueChanged += XeXlParameter_ValueChanged;
					Z0Z1_MagnitudeParameter.ValueChanged += Z0Z1_MagnitudeParameter_ValueChanged;
					Z0Z1_AngleParameter.ValueChanged += Z0Z1_AngleParameter_ValueChanged;

					break;
				default:
					break;
			}
		}

		#endregion

		#region IDisposable Support

		/// <summary>
		/// <para>Detaches the event handlers and releases the resources</para>
		/// <para>رویدادها را جدا کرده و منابع را آزاد می‌کند</para>
		/// </summary>
		public override void Dispose()
		{
			// Only the nine handlers attached by the constructors are removed; outside subscribers
			// to the four public events stay attached.
			try
			{
				LineAngleParameter.ValueChanged -= LineAngleParameter_ValueChanged;
				LineLengthParameter.ValueChanged -= LineLengthParameter_ValueChanged;
				GroundingFactorModeParameter.ValueChanged -= GroundingFactorModeParameter_ValueChanged;
				KL_MagnitudeParameter.ValueChanged -= KL_MagnitudeParameter_ValueChanged;
				KL_AngleParameter.ValueChanged -= KL_AngleParameter_ValueChanged;
				ReRlParameter.ValueChanged -= ReRleParameter_ValueChanged;
				XeXlParameter.ValueChanged -= XeXlParameter_ValueChanged;
				Z0Z1_MagnitudeParameter.ValueChanged -= Z0Z1_MagnitudeParameter_ValueChanged;
				Z0Z1_AngleParameter.ValueChanged -= Z0Z1_AngleParameter_ValueChanged;
				// Any exception in this block, from detaching or from base.Dispose, is caught and
				// ignored, and a throw before this call means base.Dispose does not run.
				base.Dispose();
			}
			catch
			{ }
		}

		#endregion
	}
}

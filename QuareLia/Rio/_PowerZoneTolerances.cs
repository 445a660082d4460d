/*
 * Holds the per-zone power tolerances as twelve child parameters: six Boolean flags and six real
 * values, added in flag/value pairs. Each tolerance getter returns its own parameter's value when
 * the paired flag is true, and the matching value from the tols fallback object when it is false.
 * A flag change runs the matching Update routine, which sets the value parameter's ReadOnly and,
 * when the flag is off, copies the fallback into it, then raises ValueChanged.
 * Update(_PowerTolerances) replaces the fallback with the per-value handler muted, so listeners
 * get one ValueChanged at the end. LoadParameters detaches the handlers while it loads an XML
 * element, and Clone rebuilds the properties from the child list by position.
 */
namespace QuareLia.Rio
{
  using QuareLia.DataManager;
  using QuareLia.Rio.ObjectModel;
  using System;

  /// <summary>
  /// Clone goes through the copy constructor. Dispose detaches the handlers this class wired before
  /// calling the base.
  /// </summary>
  public class _PowerZoneTolerances : RioBlock, ICloneable, IDisposable
  {
    /// <summary>
    /// Fallback source for any tolerance whose flag is false. The constructor creates it, the copy
    /// constructor takes the other instance's reference, and Update replaces it.
    /// </summary>
    private _PowerTolerances tols;
    /// <summary>
    /// True only while Update runs. During that time Tol_ValueChanged stays silent, so a batch of
    /// writes ends in one ValueChanged instead of one per write.
    /// </summary>
    private bool updatingAllTols;

    /// <summary>
    /// Raised by OnValueChange, after a flag handler runs, after Update finishes, or when a value
    /// parameter changes outside Update.
    /// </summary>
    public event EventHandler ValueChanged;
    /// <summary>
    /// The null check covers the case of no subscribers. The method is public, so callers outside
    /// the class can raise the event as well.
    /// </summary>
    public void OnValueChange()
    {
      if (ValueChanged != null)
      {
        ValueChanged(this, new EventArgs());
      }
    }

    /// <summary>
    /// forReport is passed to the base block, to every child parameter and to the fallback
    /// _PowerTolerances. The fallback must exist before any getter is read.
    /// </summary>
    public _PowerZoneTolerances(bool forReport)
      : base(forReport,
             "TOLERANCES",
             "Tolerances",
             "Zone tolerances",
             RIOBlockTypes.POWER_ZONETOLERANCES,
             XRioVersions.Universal)
    {
      #region Creates params

      #region Valid params

      // Each of the six Boolean flags decides whether its paired value parameter is used or the
      // tols fallback is. This one backs TolTAbsolutePlus_VALID.
      TolTAbsolutePlus_VALIDParameter =
        new RioParameterBlock(forReport,
                                       "TTPL_VALID",
                                       "Tol. T abs. + valid",
                                       "Flag for zone specific tolerance",
                                       RioDataTypes.Boolean,
                                       -10000000000000000,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      TolTAbsoluteMinus_VALIDParameter =
        new RioParameterBlock(forReport,
                                       "TTMI_VALID",
                                       "Tol. T abs. - valid",
                                       "Flag for zone specific tolerance",
                                       RioDataTypes.Boolean,
                                       -10000000000000000,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      TolTRelative_VALIDParameter =
        new RioParameterBlock(forReport,
                                       "TTRL_VALID",
                                       "Tol. T rel. valid",
                                       "Flag for zone specific tolerance",
                                       RioDataTypes.Boolean,
                                       -10000000000000000,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      TolSRelative_VALIDParameter =
        new RioParameterBlock(forReport,
                                       "STRL_VALID",
                                       "Tol. Z rel. valid",
                                       "Flag for zone specific tolerance",
                                       RioDataTypes.Boolean,
                                       -10000000000000000,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      TolSAbsolute_VALIDParameter =
        new RioParameterBlock(forReport,
                                       "STAB_VALID",
                                       "Tol. Z abs. valid",
                                       "Flag for zone specific tolerance",
                                       RioDataTypes.Boolean,
                                       -10000000000000000,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      TolAngle_VALIDParameter =
        new RioParameterBlock(forReport,
                                       "ANGLETOL_VALID",
                                       "Tol angle valid",
                                       "Flag for zone specific tolerance",
                                       RioDataTypes.Boolean,
                                       -10000000000000000,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      #endregion

      // Every value parameter has a lower bound of 0 and an upper bound of 1e16. The two absolute
      // time tolerances use the Mili multiplier with unit "s".
      TolTAbsolutePlusParameter =
        new RioParameterBlock(forReport,
                                       "TTOLPLUS",
                                       "Tol. T abs. +",
                                       "Time tolerance in positive direction",
                                       RioDataTypes.Real,
                                       0,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.Mili,
                                       "s",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      TolTAbsoluteMinusParameter =
        new RioParameterBlock(forReport,
                                       "TTOLMINUS",
                                       "Tol. T abs. -",
                                       "Time tolerance in negative direction",
                                       RioDataTypes.Real,
                                       0,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.Mili,
                                       "s",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      // The two relative tolerances (time and Z) carry no multiplier and use "%". Their
      // last-but-one numeric argument is 0 here, where the other value parameters use 4.
      TolTRelativeParameter =
        new RioParameterBlock(forReport,
                                       "TTOLREL",
                                       "Tol. T rel.",
                                       "Relative time tolerance",
                                       RioDataTypes.Real,
                                       0,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "%",
                                       2,
                                       0,
                                       XRioVersions.Universal);
      TolSRelativeParameter =
        new RioParameterBlock(forReport,
                                       "STOLREL",
                                       "Tol. Z rel.",
                                       "Relative power tolerance",
                                       RioDataTypes.Real,
                                       0,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "%",
                                       2,
                                       0,
                                       XRioVersions.Universal);
      // The absolute Z tolerance uses the Mili multiplier with unit "Ω", like the time tolerances
      // use it with "s".
      TolSAbsoluteParameter =
        new RioParameterBlock(forReport,
                                       "STOLABS",
                                       "Tol Z abs.",
                                       "Absolute power tolerance",
                                       RioDataTypes.Real,
                                       0,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.Mili,
                                       "Ω",
                                       2,
                                       4,
                                       XRioVersions.Universal);
      // The angle tolerance is stored in degrees with no multiplier.
      TolAngleParameter =
        new RioParameterBlock(forReport,
                                       "ANGLETOL",
                                       "Tol angle",
                                       "Angle tolerance",
                                       RioDataTypes.Real,
                                       0,
                                       10000000000000000,
                                       true,
                                       Arithmetic.Multipliers.NoMultiplier,
                                       "°",
                                       2,
                                       4,
                                       XRioVersions.Universal);

      #endregion
      // The defaults must exist before the getters below run. Each getter reads tols when its flag
      // is false.
      tols = new _PowerTolerances(forReport);
      // These writes go straight into the value parameters. The handlers are only attached further
      // down, so none of this class's handlers run. Because the flags end up false, the getters
      // still ignore these numbers. For example, if tols.TolTAbsolutePlus is 0.1, TolTAbsolutePlus
      // returns 0.1, not the 0.05 stored here.
      TolTAbsolutePlus = 0.05;
      TolTAbsoluteMinus = 0.0;
      TolTRelative = 5;
      TolSRelative = 5;
      TolSAbsolute = 0.05;
      TolAngle = 0.05;
      // With every flag false, each getter reads from tols. The Update routines do not run here,
      // because no flag handler is attached yet, so ReadOnly on the value parameters is not set by
      // this constructor.
      TolZRelative_VALID = false;
      TolZAbsolute_VALID = false;
      TolTRelative_VALID = false;
      TolTAbsolutePlus_VALID = false;
      TolTAbsoluteMinus_VALID = false;
      TolAngle_VALID = false;

      // Wiring a flag parameter to its handler means a later flag change re-syncs the paired value
      // parameter and then notifies listeners.
      TolTAbsolutePlus_VALIDParameter.ValueChanged += new EventHandler(TolTAbsolutePlus_VALIDParameter_ValueChanged);
      TolTAbsoluteMinus_VALIDParameter.ValueChanged += new EventHandler(TolTAbsoluteMinus_VALIDParameter_ValueChanged);
      TolTRelative_VALIDParameter.ValueChanged += new EventHandler(TolTRelative_VALIDParameter_ValueChanged);
      TolSRelative_VALIDParameter.ValueChanged += new EventHandler(TolZRelative_VALIDParameter_ValueChanged);
      TolSAbsolute_VALIDParameter.ValueChanged += new EventHandler(TolZAbsolute_VALIDParameter_ValueChanged);
      TolAngle_VALIDParameter.ValueChanged += new EventHandler(TolAngle_VALIDParameter_ValueChanged);

      // All six value parameters share one handler. It forwards their changes as ValueChanged
      // unless Update is in progress.
      TolTAbsolutePlusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolTAbsoluteMinusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolTRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolSRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolSAbsoluteParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolAngleParameter.ValueChanged += new EventHandler(Tol_ValueChanged);

      // The add order fixes the child indices 0 to 11: each flag at an even index and its value at
      // the next odd one. The copy constructor reads them back by exactly these positions, so
      // reordering these calls would bind the wrong parameters there.
      AddChild(TolTAbsolutePlus_VALIDParameter, false);
      AddChild(TolTAbsolutePlusParameter, false);

      AddChild(TolTAbsoluteMinus_VALIDParameter, false);
      AddChild(TolTAbsoluteMinusParameter, false);

      AddChild(TolTRelative_VALIDParameter, false);
      AddChild(TolTRelativeParameter, false);

      AddChild(TolSRelative_VALIDParameter, false);
      AddChild(TolSRelativeParameter, false);

      AddChild(TolSAbsolute_VALIDParameter, false);
      AddChild(TolSAbsoluteParameter, false);

      AddChild(TolAngle_VALIDParameter, false);
      AddChild(TolAngleParameter, false);
    }

    /// <summary>
    /// Instead of building new parameters, this constructor recovers the twelve properties from
    /// ChildParameters by index. That relies on the base copy constructor filling the list in the
    /// order the other constructor added them.
    /// </summary>
    public _PowerZoneTolerances(_PowerZoneTolerances other)
      : base(other)
    {
      TolTAbsolutePlus_VALIDParameter = (RioParameterBlock)ChildParameters[0];
      TolTAbsolutePlusParameter = (RioParameterBlock)ChildParameters[1];

      TolTAbsoluteMinus_VALIDParameter = (RioParameterBlock)ChildParameters[2];
      TolTAbsoluteMinusParameter = (RioParameterBlock)ChildParameters[3];

      TolTRelative_VALIDParameter = (RioParameterBlock)ChildParameters[4];
      TolTRelativeParameter = (RioParameterBlock)ChildParameters[5];

      TolSRelative_VALIDParameter = (RioParameterBlock)ChildParameters[6];
      TolSRelativeParameter = (RioParameterBlock)ChildParameters[7];

      TolSAbsolute_VALIDParameter = (RioParameterBlock)ChildParameters[8];
      TolSAbsoluteParameter = (RioParameterBlock)ChildParameters[9];

      TolAngle_VALIDParameter = (RioParameterBlock)ChildParameters[10];
      TolAngleParameter = (RioParameterBlock)ChildParameters[11];

      // No new _PowerTolerances is built here. The fallback values come from the other instance's
      // tols reference.
      tols = other.tols;

      // The handlers are attached again so that flag and value changes on these child parameters
      // call into this new instance.
      TolTAbsolutePlus_VALIDParameter.ValueChanged += new EventHandler(TolTAbsolutePlus_VALIDParameter_ValueChanged);
      TolTAbsoluteMinus_VALIDParameter.ValueChanged += new EventHandler(TolTAbsoluteMinus_VALIDParameter_ValueChanged);
      TolTRelative_VALIDParameter.ValueChanged += new EventHandler(TolTRelative_VALIDParameter_ValueChanged);
      TolSRelative_VALIDParameter.ValueChanged += new EventHandler(TolZRelative_VALIDParameter_ValueChanged);
      TolSAbsolute_VALIDParameter.ValueChanged += new EventHandler(TolZAbsolute_VALIDParameter_ValueChanged);
      TolAngle_VALIDParameter.ValueChanged += new EventHandler(TolAngle_VALIDParameter_ValueChanged);

      TolTAbsolutePlusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolTAbsoluteMinusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolTRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolSRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolSAbsoluteParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolAngleParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
    }

    // Destructor
    ~_PowerZoneTolerances()
    {
    }

    #region parameters

    /// <summary>
    /// These twelve properties are plain handles to the child parameters. Both constructors assign
    /// them, and everything else in the class reads and writes data through them.
    /// </summary>
    public RioParameterBlock TolTAbsolutePlus_VALIDParameter
    {
      get;
      set;
    }
    public RioParameterBlock TolTAbsolutePlusParameter
    {
      get;
      set;
    }

    public RioParameterBlock TolTAbsoluteMinus_VALIDParameter
    {
      get;
      set;
    }
    public RioParameterBlock TolTAbsoluteMinusParameter
    {
      get;
      set;
    }

    public RioParameterBlock TolTRelative_VALIDParameter
    {
      get;
      set;
    }
    public RioParameterBlock TolTRelativeParameter
    {
      get;
      set;
    }

    public RioParameterBlock TolSRelative_VALIDParameter
    {
      get;
      set;
    }
    public RioParameterBlock TolSRelativeParameter
    {
      get;
      set;
    }

    public RioParameterBlock TolSAbsolute_VALIDParameter
    {
      get;
      set;
    }
    public RioParameterBlock TolSAbsoluteParameter
    {
      get;
      set;
    }

    public RioParameterBlock TolAngle_VALIDParameter
    {
      get;
      set;
    }
    public RioParameterBlock TolAngleParameter
    {
      get;
      set;
    }

    /// <summary>
    /// Each of the six tolerance getters follows this same pattern. Each setter always writes the
    /// class's own parameter, whatever the flag says.
    /// </summary>
    public double TolTAbsolutePlus
    {
      get
      {
        // Like the other tolerance getters, this falls back to tols when its flag is off.
        if (TolTAbsolutePlus_VALID)
        {
          return TolTAbsolutePlusParameter.Data.ValueContent.Value;
        }
        else
        {
          return tols.TolTAbsolutePlus;
        }
      }
      // With TolTAbsolutePlus_VALID false, setting 0.2 stores 0.2 in the parameter, but the getter
      // still returns tols.TolTAbsolutePlus until the flag is set to true.
      set
      {
        TolTAbsolutePlusParameter.Data.ValueContent.Value = value;
      }
    }

    public double TolTAbsoluteMinus
    {
      get
      {
        // When the flag is true, the parameter's own value wins. When it is false,
        // tols.TolTAbsoluteMinus is returned, and the value last written to the parameter is
        // ignored.
        if (TolTAbsoluteMinus_VALID)
        {
          return TolTAbsoluteMinusParameter.Data.ValueContent.Value;
        }
        else
        {
          return tols.TolTAbsoluteMinus;
        }
      }
      set
      {
        TolTAbsoluteMinusParameter.Data.ValueContent.Value = value;
      }
    }

    public double TolTRelative
    {
      get
      {
        if (TolTRelative_VALID)
        {
          return TolTRelativeParameter.Data.ValueContent.Value;
        }
        else
        {
          return tols.TolTRelative;
        }
      }
      set
      {
        TolTRelativeParameter.Data.ValueContent.Value = value;
      }
    }

    /// <summary>
    /// This getter tests TolZRelative_VALID, the property that wraps TolSRelative_VALIDParameter,
    /// so the S and Z names refer to the same flag/value pair.
    /// </summary>
    public double TolSRelative
    {
      get
      {
        if (TolZRelative_VALID)
        {
          return TolSRelativeParameter.Data.ValueContent.Value;
        }
        else
        {
          return tols.TolSRelative;
        }
      }
      set
      {
        TolSRelativeParameter.Data.ValueContent.Value = value;
      }
    }

    public double TolSAbsolute
    {
      get
      {
        // TolZAbsolute_VALID is the property that wraps TolSAbsolute_VALIDParameter, so this
        // selects between TolSAbsoluteParameter and tols.TolSAbsolute.
        if (TolZAbsolute_VALID)
        {
          return TolSAbsoluteParameter.Data.ValueContent.Value;
        }
        else
        {
          return tols.TolSAbsolute;
        }
      }
      set
      {
        TolSAbsoluteParameter.Data.ValueContent.Value = value;
      }
    }

    public double TolAngle
    {
      get
      {
        if (TolAngle_VALID)
        {
          return TolAngleParameter.Data.ValueContent.Value;
        }
        else
        {
          return tols.TolAngle;
        }
      }
      set
      {
        TolAngleParameter.Data.ValueContent.Value = value;
      }
    }

    /// <summary>
    /// The getter casts Data.Value to bool, so it assumes the flag parameter holds a bool there.
    /// When the setter's write makes the parameter raise ValueChanged, the flag handler wired in
    /// the constructor runs.
    /// </summary>
    public bool TolTAbsolutePlus_VALID
    {
      get
      {
        return (bool)TolTAbsolutePlus_VALIDParameter.Data.Value;
      }
      set
      {
        TolTAbsolutePlus_VALIDParameter.Data.Value = value;
      }
    }

    public bool TolTAbsoluteMinus_VALID
    {
      get
      {
        return (bool)TolTAbsoluteMinus_VALIDParameter.Data.Value;
      }
      set
      {
        TolTAbsoluteMinus_VALIDParameter.Data.Value = value;
      }
    }

    public bool TolTRelative_VALID
    {
      get
      {
        return (bool)TolTRelative_VALIDParameter.Data.Value;
      }
      set
      {
        TolTRelative_VALIDParameter.Data.Value = value;
      }
    }

    /// <summary>
    /// This property is named with Z but reads and writes TolSRelative_VALIDParameter, the flag
    /// with tag "STRL_VALID".
    /// </summary>
    public bool TolZRelative_VALID
    {
      get
      {
        return (bool)TolSRelative_VALIDParameter.Data.Value;
      }
      set
      {
        TolSRelative_VALIDParameter.Data.Value = value;
      }
    }

    /// <summary>
    /// This property reads and writes TolSAbsolute_VALIDParameter, the flag with tag "STAB_VALID".
    /// </summary>
    public bool TolZAbsolute_VALID
    {
      get
      {
        return (bool)TolSAbsolute_VALIDParameter.Data.Value;
      }
      set
      {
        TolSAbsolute_VALIDParameter.Data.Value = value;
      }
    }

    public bool TolAngle_VALID
    {
      get
      {
        return (bool)TolAngle_VALIDParameter.Data.Value;
      }
      set
      {
        TolAngle_VALIDParameter.Data.Value = value;
      }
    }

    #endregion

    #region Override Methods

    /// <summary>
    /// This handler is shared by the six value parameters. It stays quiet while updatingAllTols is
    /// set, so Update can rewrite several values and raise just one event afterwards.
    /// </summary>
    void Tol_ValueChanged(object sender, EventArgs e)
    {

      if (!updatingAllTols)
      {
        OnValueChange();
      }
    }

    /// <summary>
    /// Each flag handler first re-syncs its value parameter and then notifies listeners. That order
    /// means subscribers already see the new ReadOnly state and any copied fallback value.
    /// </summary>
    void TolZAbsolute_VALIDParameter_ValueChanged(object sender, EventArgs e)
    {
      UpdateTolZAbsolute();
      OnValueChange();
    }
    void TolZRelative_VALIDParameter_ValueChanged(object sender, EventArgs e)
    {
      UpdateTolZRelative();
      OnValueChange();
    }
    void TolTRelative_VALIDParameter_ValueChanged(object sender, EventArgs e)
    {
      UpdateTolTRelative();
      OnValueChange();
    }
    void TolTAbsoluteMinus_VALIDParameter_ValueChanged(object sender, EventArgs e)
    {
      UpdateTolTAbsoluteMinus();
      OnValueChange();
    }
    void TolTAbsolutePlus_VALIDParameter_ValueChanged(object sender, EventArgs e)
    {
      UpdateTolTAbsolutePlus();
      OnValueChange();
    }
    void TolAngle_VALIDParameter_ValueChanged(object sender, EventArgs e)
    {
      UpdateTolAngle();
      OnValueChange();
    }


    /// <summary>
    /// Each call loads a single XML element, chosen by its local name. Detaching the handlers first
    /// means that loading a flag does not run an Update routine, so it cannot overwrite an already
    /// loaded value with the tols fallback or change ReadOnly. It also means no ValueChanged is
    /// raised from this class during the load.
    /// </summary>
    public override void LoadParameters(System.Xml.Linq.XElement element)
    {
      TolTAbsolutePlus_VALIDParameter.ValueChanged -= new EventHandler(TolTAbsolutePlus_VALIDParameter_ValueChanged);
      TolTAbsoluteMinus_VALIDParameter.ValueChanged -= new EventHandler(TolTAbsoluteMinus_VALIDParameter_ValueChanged);
      TolTRelative_VALIDParameter.ValueChanged -= new EventHandler(TolTRelative_VALIDParameter_ValueChanged);
      TolSRelative_VALIDParameter.ValueChanged -= new EventHandler(TolZRelative_VALIDParameter_ValueChanged);
      TolSAbsolute_VALIDParameter.ValueChanged -= new EventHandler(TolZAbsolute_VALIDParameter_ValueChanged);
      TolAngle_VALIDParameter.ValueChanged -= new EventHandler(TolAngle_VALIDParameter_ValueChanged);

      TolTAbsolutePlusParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
      TolTAbsoluteMinusParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
      TolTRelativeParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
      TolSRelativeParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
      TolSAbsoluteParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
      TolAngleParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);


      // The match uses only the local name, so any XML namespace on the element is ignored. The
      // case labels are the same tag strings given to the parameters in the constructor.
      switch (element.Name.LocalName)
      {
        case "TTPL_VALID":
          TolTAbsolutePlus_VALIDParameter.LoadXml(element);
          break;

        case "TTOLPLUS":
          TolTAbsolutePlusParameter.LoadXml(element);
          break;

        case "TTMI_VALID":
          TolTAbsoluteMinus_VALIDParameter.LoadXml(element);
          break;

        case "TTOLMINUS":
          TolTAbsoluteMinusParameter.LoadXml(element);
          break;

        case "TTRL_VALID":
          TolTRelative_VALIDParameter.LoadXml(element);
          break;

        case "TTOLREL":
          TolTRelativeParameter.LoadXml(element);
          break;

        case "STRL_VALID":
          TolSRelative_VALIDParameter.LoadXml(element);
          break;

        case "STOLREL":
          TolSRelativeParameter.LoadXml(element);
          break;

        case "STAB_VALID":
          TolSAbsolute_VALIDParameter.LoadXml(element);
          break;

        case "STOLABS":
          TolSAbsoluteParameter.LoadXml(element);
          break;

        case "ANGLETOL_VALID":
          TolAngle_VALIDParameter.LoadXml(element);
          break;

        case "ANGLETOL":
          TolAngleParameter.LoadXml(element);
          break;

        // An unrecognised element is recorded as a warning, with this block's TagName and the
        // element's path, instead of throwing. Execution still falls through to reattaching the
        // handlers below.
        default:
          ErrorWarnings.Add(
            new ErrorWarning(
              "Unknown element",
              TagName,
              element.Name.LocalName,
              Utilities.GetPath(element, "/", false),
              ErrorWarningTypes.Warning));
          break;
      }

      // Every handler removed above is added back here, whichever case ran. Because each -= was
      // followed by one +=, each parameter keeps a single subscription per handler instead of
      // stacking duplicates over repeated loads.
      TolTAbsolutePlus_VALIDParameter.ValueChanged += new EventHandler(TolTAbsolutePlus_VALIDParameter_ValueChanged);
      TolTAbsoluteMinus_VALIDParameter.ValueChanged += new EventHandler(TolTAbsoluteMinus_VALIDParameter_ValueChanged);
      TolTRelative_VALIDParameter.ValueChanged += new EventHandler(TolTRelative_VALIDParameter_ValueChanged);
      TolSRelative_VALIDParameter.ValueChanged += new EventHandler(TolZRelative_VALIDParameter_ValueChanged);
      TolSAbsolute_VALIDParameter.ValueChanged += new EventHandler(TolZAbsolute_VALIDParameter_ValueChanged);
      TolAngle_VALIDParameter.ValueChanged += new EventHandler(TolAngle_VALIDParameter_ValueChanged);

      TolTAbsolutePlusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolTAbsoluteMinusParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolTRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolSRelativeParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolSAbsoluteParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
      TolAngleParameter.ValueChanged += new EventHandler(Tol_ValueChanged);
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// The incoming fallback replaces tols, and the update routines then refresh ReadOnly on their
    /// value parameters. For every flag that is off, the new fallback value is copied in. For
    /// example, if TTRL_VALID is false and other.TolTRelative is 10, TolTRelativeParameter becomes
    /// 10 and read-only.
    /// </summary>
    public void Update(_PowerTolerances other)
    {
      // The flag must be set before any write. Otherwise each copied value would pass through
      // Tol_ValueChanged and raise its own ValueChanged.
      updatingAllTols = true;
      tols = other;

      UpdateTolTRelative();
      UpdateTolTAbsoluteMinus();
      UpdateTolTAbsolutePlus();

      UpdateTolZRelative();
      UpdateTolZAbsolute();
      // The flag is cleared before the final notification, so later single changes to the value
      // parameters raise events again.
      updatingAllTols = false;

      // Exactly one event is raised for the whole batch, however many values changed.
      OnValueChange();
    }

    /// <summary>
    /// The copy constructor re-binds the properties from the copied child list and reattaches the
    /// handlers, so the clone reacts to its own parameters.
    /// </summary>
    public override object Clone()
    {
      return new _PowerZoneTolerances(this);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// When the flag is off, the value parameter becomes read-only and takes the fallback value, so
    /// the stored number matches what the getter returns. When the flag is on, ReadOnly is cleared
    /// and the current value is kept. For example, with STAB_VALID false and tols.TolSAbsolute at
    /// 0.03, TolSAbsoluteParameter is set to 0.03.
    /// </summary>
    void UpdateTolZAbsolute()
    {
      TolSAbsoluteParameter.Data.ValueContent.ReadOnly = !TolZAbsolute_VALID;
      if (!TolZAbsolute_VALID)
      {
        TolSAbsolute = tols.TolSAbsolute;
      }
    }

    /// <summary>
    /// This is the same pattern for the relative Z pair. When STRL_VALID is false,
    /// tols.TolSRelative overwrites TolSRelativeParameter.
    /// </summary>
    void UpdateTolZRelative()
    {
      TolSRelativeParameter.Data.ValueContent.ReadOnly = !TolZRelative_VALID;
      if (!TolZRelative_VALID)
      {
        TolSRelative = tols.TolSRelative;
      }
    }

    /// <summary>
    /// When TTRL_VALID is turned on, only ReadOnly is cleared. The number last copied from tols
    /// stays as the starting value for the user to edit.
    /// </summary>
    void UpdateTolTRelative()
    {
      TolTRelativeParameter.Data.ValueContent.ReadOnly = !TolTRelative_VALID;
      if (!TolTRelative_VALID)
      {
        TolTRelative = tols.TolTRelative;
      }
    }

    /// <summary>
    /// When the flag is off, tols.TolTAbsoluteMinus is written into TolTAbsoluteMinusParameter, and
    /// the parameter is locked.
    /// </summary>
    void UpdateTolTAbsoluteMinus()
    {
      TolTAbsoluteMinusParameter.Data.ValueContent.ReadOnly = !TolTAbsoluteMinus_VALID;
      if (!TolTAbsoluteMinus_VALID)
      {
        TolTAbsoluteMinus = tols.TolTAbsoluteMinus;
      }
    }

    /// <summary>
    /// This is the same pattern for the positive absolute time pair, keyed on TTPL_VALID.
    /// </summary>
    void UpdateTolTAbsolutePlus()
    {
      TolTAbsolutePlusParameter.Data.ValueContent.ReadOnly = !TolTAbsolutePlus_VALID;
      if (!TolTAbsolutePlus_VALID)
      {
        TolTAbsolutePlus = tols.TolTAbsolutePlus;
      }
    }

    /// <summary>
    /// This routine is run by the angle flag handler. When the flag is off, it locks
    /// TolAngleParameter and copies tols.TolAngle into it.
    /// </summary>
    void UpdateTolAngle()
    {
      TolAngleParameter.Data.ValueContent.ReadOnly = !TolAngle_VALID;
      if (!TolAngle_VALID)
      {
        TolAngle = tols.TolAngle;
      }
    }
    /// <summary>
    /// The handlers are detached so the child parameters stop calling into this instance.
    /// base.Dispose runs inside the same try block, so it is skipped if an unsubscribe throws. Any
    /// exception, including one from base.Dispose, is swallowed by the empty catch.
    /// </summary>
    public override void Dispose()
    {
      try
      {
        TolTAbsolutePlus_VALIDParameter.ValueChanged -= new EventHandler(TolTAbsolutePlus_VALIDParameter_ValueChanged);
        TolTAbsoluteMinus_VALIDParameter.ValueChanged -= new EventHandler(TolTAbsoluteMinus_VALIDParameter_ValueChanged);
        TolTRelative_VALIDParameter.ValueChanged -= new EventHandler(TolTRelative_VALIDParameter_ValueChanged);
        TolSRelative_VALIDParameter.ValueChanged -= new EventHandler(TolZRelative_VALIDParameter_ValueChanged);
        TolSAbsolute_VALIDParameter.ValueChanged -= new EventHandler(TolZAbsolute_VALIDParameter_ValueChanged);

        TolTAbsolutePlusParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
        TolTAbsoluteMinusParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
        TolTRelativeParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
        TolSRelativeParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
        TolSAbsoluteParameter.ValueChanged -= new EventHandler(Tol_ValueChanged);
        base.Dispose();
      }
      catch
      { }
    }

    #endregion

  }
}

using QuareLia.ComponentModel;

namespace QuareLia.Rio.ObjectModel
{
    /// <summary>
    /// Recognized RIO block types.
    /// </summary>
    public enum RIOBlockTypes
    {
        /// <summary>
        /// Represents a generic RIO block.
        /// </summary>
        RIO,

        /// <summary>
        /// Represents a device.
        /// </summary>
        DEVICE,

        /// <summary>
        /// Represents device nameplate information.
        /// </summary>
        DEVICE_NAMEPLATE,

        /// <summary>
        /// Represents device location.
        /// </summary>
        DEVICE_LOCATION,

        /// <summary>
        /// Represents device nominal values.
        /// </summary>
        DEVICE_NOMINALVALUES,

        /// <summary>
        /// Represents device residual factors.
        /// </summary>
        DEVICE_RESIDUALFACTORS,

        /// <summary>
        /// Represents device limits.
        /// </summary>
        DEVICE_LIMITS,

        /// <summary>
        /// Represents misc. device parameters.
        /// </summary>
        DEVICE_MISC,

        /// <summary>
        /// Represents distance settings.
        /// </summary>
        DISTANCE,

        /// <summary>
        /// Represents the protected system.
        /// </summary>
        DISTANCE_PROTECTEDOBJECT,

        /// <summary>
        /// Represents the protection device.
        /// </summary>
        DISTANCE_PROTECTIONDEVICE,

        /// <summary>
        /// Represents tolerances.
        /// </summary>
        DISTANCE_TOLERANCES,

        /// <summary>
        /// Represents a collection of zones.
        /// </summary>
        DISTANCE_ZONES,

        /// <summary>
        /// Represents a distance zone.
        /// </summary>
        DISTANCE_ZONE,

        /// <summary>
        /// Represents the tolerances specific to a zone.
        /// </summary>
        DISTANCE_ZONETOLERANCES,

        /// <summary>
        /// Represents a mho zone shape.
        /// </summary>
        DISTANCE_MHOSHAPE,

        /// <summary>
        /// Represents a lens/tomato zone shape.
        /// </summary>
        DISTANCE_LENSTOMATOSHAPE,

        /// <summary>
        /// Represents a user defined, generic zone shape.
        /// </summary>
        DISTANCE_GENERICSHAPE,

        /// <summary>
        /// Represents a distance zone boundary line.
        /// </summary>
        DISTANCE_LINE,

        /// <summary>
        /// Represents a distance zone boundary arc, the curved counterpart of a boundary line.
        /// </summary>
        DISTANCE_ARC,

        /// <summary>
        /// Represents a zone's ground return factor information.
        /// </summary>
        DISTANCE_ZONE_GRF,

        /// <summary>
        /// Represents a zone's ground return factor information. Designed for RIO
        /// files that come from Elvotec.
        /// </summary>
        ELVOTEC_DISTANCE_ZONE_GRF,

        /// <summary>
        /// Represents power information.
        /// </summary>
        POWER,

        /// <summary>
        /// Represents a protection device.
        /// </summary>
        POWER_PROTECTIONDEVICE,

        /// <summary>
        /// Represents CT settings.
        /// </summary>
        POWER_CT,

        /// <summary>
        /// Represents VT settings.
        /// </summary>
        POWER_VT,

        /// <summary>
        /// Represents nominal reference power.
        /// </summary>
        POWER_NOMREFPOWER,

        /// <summary>
        /// Represents tolerances.
        /// </summary>
        POWER_TOLERANCES,

        /// <summary>
        /// Represents zones.
        /// </summary>
        POWER_ZONES,

        /// <summary>
        /// Represents a single zone.
        /// </summary>
        POWER_ZONE,

        /// <summary>
        /// Represents zone tolerances.
        /// </summary>
        POWER_ZONETOLERANCES,

        /// <summary>
        /// Represents a user defined, generic zone shape.
        /// </summary>
        POWER_GENERICSHAPE,

        /// <summary>
        /// Represents a zone boundary line.
        /// </summary>
        POWER_LINE,

        /// <summary>
        /// Represents a mho zone.
        /// </summary>
        POWER_MHOSHAPE,

        /// <summary>
        /// Represents an absolute direct power zone.
        /// </summary>
        POWER_ABSDIRECTPOWERSHAPE,
        
        /// <summary>
        /// Represents a relative direct power zone.
        /// </summary>
        POWER_RELDIRECTPOWERSHAPE,
        
        /// <summary>
        /// Represents a polar zone.
        /// </summary>
        POWER_POLARSHAPE,

        /// <summary>
        /// Represents a power zone boundary arc, the curved counterpart of a power zone boundary
        /// line.
        /// </summary>
        POWER_ARC,

        /// <summary>
        /// Represents differential information.
        /// </summary>
        DIFFERENTIAL,

        /// <summary>
        /// Represents a single winding.
        /// </summary>
        DIFF_WINDING,

        /// <summary>
        /// Represents differential and bias levels.
        /// </summary>
        DIFF_DIFFBIAS,
        
        /// <summary>
        /// Represents differential levels.
        /// </summary>
        DIFF_DIFF,
        
        /// <summary>
        /// Represents bias levels.
        /// </summary>
        DIFF_BIAS,
        
        /// <summary>
        /// Represents harmonic characteristics.
        /// </summary>
        DIFF_HARMCHAR,

        /// <summary>
        /// Represents a harmonic characteristics table.
        /// </summary>
        DIFF_HARMCHARTABLE,
        
        /// <summary>
        /// Represents a harmonic characteristic table point.
        /// </summary>
        DIFF_HARMCHARTABLEPOINT,

        /// <summary>
        /// Represents trip characteristics.
        /// </summary>
        DIFF_TRIPCHARTABLE,

        /// <summary>
        /// Represents a trip characteristic table point.
        /// </summary>
        DIFF_TRIPCHARTABLEPOINT,

        /// <summary>
        /// Represents overcurrent element settings.
        /// </summary>
        OVERCURRENT,

        /// <summary>
        /// Represents general characteristics.
        /// </summary>
        OVERCURRENT_GENERAL,

        /// <summary>
        /// Represents CT scaling parameters.
        /// </summary>
        OVERCURRENT_CTSETTINGS,

        /// <summary>
        /// Represents VT scaling parameters.
        /// </summary>
        OVERCURRENT_VTSETTINGS,

        /// <summary>
        /// Represents neutral CT scaling parameters.
        /// </summary>
        OVERCURRENT_NEUTRALCTSETTINGS,

        /// <summary>
        /// Represents residual VT scaling parameters.
        /// </summary>
        OVERCURRENT_RESIDUALVTSETTINGS,

        /// <summary>
        /// Represents a collection of elements.
        /// </summary>
        OVERCURRENT_ELEMENTS,

        /// <summary>
        /// Represents a time overcurrent element.
        /// </summary>
        OVERCURRENT_TIMEDOVERCURRENTELEMENT,

        /// <summary>
        /// Represents element level.
        /// </summary>
        OVERCURRENT_IPICKUP,

        /// <summary>
        /// Represents the pickup/drop-off ratio.
        /// </summary>
        OVERCURRENT_PICKUPDROPOFFRATIO,

        /// <summary>
        /// Represents the minimum operate time.
        /// </summary>
        OVERCURRENT_MINOPERATETIME,

        /// <summary>
        /// Represents the maximum operate time.
        /// </summary>
        OVERCURRENT_MAXOPERATETIME,

        /// <summary>
        /// Represents the minimum multiplier of pickup to use to calculate operate time.
        /// </summary>
        OVERCURRENT_MINOPERATECURRENT,

        /// <summary>
        /// Represents the maximum multiplier of pickup to use to calculate operate time.
        /// </summary>
        OVERCURRENT_MAXOPERATECURRENT,

        /// <summary>
        /// Represents the maximum limit for determining operate and reset times.
        /// </summary>
        OVERCURRENT_LIMITTFROMI,

        /// <summary>
        /// Represents the time for timer reset when I2T reset target is set to Delay.
        /// </summary>
        OVERCURRENT_RESETDELAYTIME,

        /// <summary>
        /// Represents harmonic restraint characteristics.
        /// </summary>
        OVERCURRENT_HARMONICRESTRAINTELEMENTS,

        /// <summary>
        /// Represents time multiplier variables.
        /// </summary>
        OVERCURRENT_TIMEMULTIPLIER,

        /// <summary>
        /// Represents reset curves.
        /// </summary>
        OVERCURRENT_RESETCURVES,

        /// <summary>
        /// Represents a reset curve.
        /// </summary>
        OVERCURRENT_RESETCURVES_RESETPARAMETERCURVE,

        /// <summary>
        /// Represents operate curves.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES,

        /// <summary>
        /// Represents the standard curve.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_STANDARDCURVE,

        /// <summary>
        /// Represents an inverse parameter curve.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_INVERSEPARAMETERCURVE,

        /// <summary>
        /// Represents an I2T parameter curve.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_I2TPARAMETERCURVE,

        /// <summary>
        /// Represents an IAC parameter curve.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_IACPARAMETERCURVE,

        /// <summary>
        /// Represents an overload curve.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_OVERLOADCURVE,

        /// <summary>
        /// Represents a custom curve.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE,

        /// <summary>
        /// Represents a collection of curve points.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEPOINTS,

        /// <summary>
        /// Represents a single curve point.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEPOINT,

        /// <summary>
        /// Represents a formula used to build the curve.
        /// </summary>
        OVERCURRENT_OPERATINGCURVES_CUSTOMCURVE_CURVEFORMULA,

        /// <summary>
        /// Represents directional characteristics.
        /// </summary>
        OVERCURRENT_DIRECTIONALELEMENTS,

        /// <summary>
        /// Represents a single directional element.
        /// </summary>
        OVERCURRENT_DIRECTIONALELEMENT,

        /// <summary>
        /// Represents the minimum angle (in degrees) required for the element to operate when
        /// the current is directional.
        /// </summary>
        OVERCURRENT_DIRECTIONALELEMENT_MINFORWARDPHI,

        /// <summary>
        /// Represents the maximum angle (in degrees) required for the element to operate when
        /// the current is directional.
        /// </summary>
        OVERCURRENT_DIRECTIONALELEMENT_MAXFORWARDPHI,

        /// <summary>
        /// Represents the minimum level of the polarizing voltage required for the element
        /// to operate for directional current.
        /// </summary>
        OVERCURRENT_DIRECTIONALELEMENT_MINPOLARIZINGVOLTAGE,

        /// <summary>
        /// Represents the angle of the active blinder reach.
        /// </summary>
        OVERCURRENT_DIRECTIONALELEMENT_IBLINDERACTIVE,

        /// <summary>
        /// Represents the angle of the reactive blinder reach.
        /// </summary>
        OVERCURRENT_DIRECTIONALELEMENT_IBLINDERREACTIVE,

        /// <summary>
        /// Represents the angle of the blinder characterisitc.
        /// </summary>
        OVERCURRENT_DIRECTIONALELEMENT_BLINDERCHARANGLE,

        /// <summary>
        /// Represents breaker configuration information.
        /// </summary>
        CBCONFIGURATION,

        /// <summary>
        /// Represents meter information.
        /// </summary>
        METER,

        /// <summary>
        /// Represents an element starting characteristic.
        /// </summary>
        VISTARTING,

        /// <summary>
        /// Represents a visual element starting character.
        /// </summary>
        VISTARTING_CHAR,

        /// <summary>
        /// Represents transducer settings.
        /// </summary>
        TRANSDUCER,

        /// <summary>
        /// Represents transducer function characteristics.
        /// </summary>
        TRANSDUCER_FUNCTION,

        /// <summary>
        /// Represents transducer characteristics.
        /// </summary>
        TRANSDUCER_CHAR,

        /// <summary>
        /// Represents syncrho check settings.
        /// </summary>
        SYNCHRO,

        /// <summary>
        /// Represents synchro check characteristics.
        /// </summary>
        SYNCHRO_CHAR
    }
}

/*
 * Models one overcurrent characteristic as a block with two child parameters: an on/off flag and a
 * name. It also gives a default trip time that subclasses can override. CurveActive and CurveName
 * read and write straight into those parameters' data. CurveName_Table holds a separate copy of
 * the name, which the ValueChanged handler refreshes after each name change. The copy constructor
 * depends on the base copy holding the children in the order this class added them, and Dispose
 * unhooks the handler.
 */
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;
using System;

namespace QuareLia.Rio
{
    public class _OvcCurve : RioBlock, ICloneable, IDisposable
    {
        public _OvcCurve(bool forReport, string tagName, string name, string description, RIOBlockTypes rioBlockType)
            :base(forReport, tagName, name, description, rioBlockType, XRioVersions.Universal)
        {
            CurveActiveParameter = new RioParameterBlock(forReport, "ACTIVE", "Active", "Characteristic is operational", RioDataTypes.Boolean, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            CurveNameParameter = new RioParameterBlock(forReport, "NAME", "Name", "Characteristic Name", RioDataTypes.String, -DataManager.Constants.RioInfinity, DataManager.Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            CurveName_Table = new Content("", true);
            CurveActive = true;
            CurveName = "";

            // The handler is hooked only after the initial values are set, so those assignments do
            // not pass through it; the table starts as an empty string to match the empty name.
            CurveNameParameter.ValueChanged += CurveNameParameter_ValueChanged;

            AddChild(CurveActiveParameter, false);
            AddChild(CurveNameParameter, false);
        }
        public _OvcCurve(_OvcCurve other)
            :base(other)
        {
            CurveType = other.CurveType;

            // Index 0 is ACTIVE and index 1 is NAME because the first constructor added them in
            // that order; changing that order breaks these casts.
            CurveActiveParameter = (RioParameterBlock)ChildParameters[0];
            CurveNameParameter = (RioParameterBlock)ChildParameters[1];
            CurveName_Table?.Dispose();
            CurveName_Table = other.CurveName_Table.Clone();

            // The handler is attached to the copy's own NAME parameter, so the copy's table
            // follows the copy's name.
            CurveNameParameter.ValueChanged += CurveNameParameter_ValueChanged;
        }
        ~_OvcCurve()
        {

        }

        public RioParameterBlock CurveActiveParameter { get; set; }
        public RioParameterBlock CurveNameParameter { get; set; }

        public Content CurveName_Table { get; set; }
        public bool CurveActive
        {
            get
            {
                return (bool)CurveActiveParameter.Data.Value;
            }
            set
            {
                // Stores a boxed bool, and the getter unboxes it, so Data.Value must always hold a
                // bool.
                CurveActiveParameter.Data.Value = value;
            }
        }
        public string CurveName
        {
            get
            {
                return ((Content)CurveNameParameter.Data.Value).SText;
            }
            // Changes the text inside the existing Content object instead of replacing that
            // object.
            set
            {
                ((Content)CurveNameParameter.Data.Value).SText = value;
            }
        }
        public OvcCurveTypes CurveType { get; set; }
        /// <summary>
        /// Trip time at M times the pick-up with time multiplier Td. A curve without a
        /// characteristic of its own does not trip (TMaxOvercurrent).
        /// </summary>
        public virtual double GetTAt(double M, double Td)
        {
            return DataManager.Constants.TMaxOvercurrent;
        }
        private void CurveNameParameter_ValueChanged(object sender, EventArgs e)
        {
            CurveName_Table.SText = CurveName;
        }

        public override void Dispose()
        {
            // Any exception from unhooking or from base disposal is swallowed, so Dispose never
            // throws to its caller.
            try
            {
                CurveNameParameter.ValueChanged -= CurveNameParameter_ValueChanged;
                base.Dispose();

            }
            catch
            {

            }

        }
    }
}

/*
 * Turns pickup/dropoff (PD) results into table rows for the overcurrent controller, colors the
 * magnetic cursor's PD shape, routes report updates, releases resources and serializes the
 * controller to XML. AddPDTest and InsertPDTest each wrap the given BasePickUpDropOff in a new
 * OvercurrentPickupDropoff, run CalcPDPointValues on it, and write its fields into the table
 * DtblPD[faultType]. Only AddPDTest also draws the PD curves in the characteristic view. Each row
 * keeps the PD object itself in the colObject column, and GetXml names that column when it
 * serializes DtblShot and DtblPD.
 */
using System;
using System.Data;
using System.Xml.Linq;
using AMProAppLuncherController;
using System.Drawing;
using ZedGraph;
using QuareLia.DataManager;
using LorroVan.Medium;
using QuareLia;
using LorroVan.Properties;
using Outarg_String = System.String;
using Outarg_int = System.Int32;
using Outarg_double = System.Double;

namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : MediumController, IDisposable
    {
        #region Function and Methods Medium
        /// <summary>
        /// Add a friendly PD test to table if pickup and dropoff calculated
        /// </summary>
        /// <param name="test"></param>
        /// <param name="bpd"></param>
        /// <param name="faultType"></param>
        public override void AddPDTest(_Test test, BasePickUpDropOff bpd, int faultType)
        {
            // A new OvercurrentPickupDropoff is built from the controller's XRio, hardware and
            // global settings and filled from bpd. The table row stores this new object, not bpd.
            OvercurrentPickupDropoff pd = new OvercurrentPickupDropoff(XRioData, HardwareData, GlobalSetting);
            pd.SetFrom(bpd);
            pd.FaultType = faultType;

            // Every row cell below is read from pd after this call, so the row shows whatever
            // CalcPDPointValues sets on pd.
            CalcPDPointValues(test, pd);

            // DtblPD is indexed by faultType, one table per fault type, so faultType must select
            // an existing table.
            DataRow dataRow = DtblPD[faultType].NewRow();

            // Only the Not_Tested state gets the notTested icon. Any other state shows the
            // outOfRange icon.
            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = pd.State == TestState.Not_Tested ? Resources.notTested : Resources.outOfRange;
            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = pd.StateContent;

            dataRow[OvercurrentPDTableColumns.colTargetType.ToString()] = pd.TargetType;
            dataRow[OvercurrentPDTableColumns.colITest.ToString()] = pd.IPD;

            dataRow[OvercurrentPDTableColumns.colAngle.ToString()] = pd.DirectionalAngle;

            dataRow[OvercurrentPDTableColumns.colDTPickup.ToString()] = pd.DeltaTPickup;
            dataRow[OvercurrentPDTableColumns.colDTDropoff.ToString()] = pd.DeltaTDropOff;
            dataRow[OvercurrentPDTableColumns.colDVar.ToString()] = pd.DeltaVar;
            dataRow[OvercurrentPDTableColumns.colStart.ToString()] = pd.StartVar;
            dataRow[OvercurrentPDTableColumns.colEndPickup.ToString()] = pd.EndPickup;
            dataRow[OvercurrentPDTableColumns.colEndDropoff.ToString()] = pd.EndDropOff;





            dataRow[MutualPDTableColumns.colPickUpAct.ToString()] = pd.PickupAct;
            dataRow[MutualPDTableColumns.colDropOffAct.ToString()] = pd.DropoffAct;
            dataRow[MutualPDTableColumns.colRatioPickUpDropOff.ToString()] = pd.RatioPickupDropoff;
            dataRow[MutualPDTableColumns.colResetRatio.ToString()] = pd.ResetRatio;
            dataRow[MutualPDTableColumns.colErrorPickUpAct.ToString()] = pd.ErrorPickupAct;
            dataRow[MutualPDTableColumns.colErrorDropOffAct.ToString()] = pd.ErrorDropoffAct;


            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = pd.UserComment;
            // The row keeps a reference to pd itself, so later code can reach the full object from
            // the row, and GetXml passes this column's name when it serializes the table.
            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = pd;

            // The row is added at the end of the table before the curves are drawn.
            DtblPD[faultType].Rows.Add(dataRow);


            // Both line items are added with the same second argument, 0. InsertPDTest does not
            // draw these curves.
            CharacteristicViewCurveListAddAndAntiAlias(pd.LineItem, 0);
            //we add line item 2 for show pickup and dropoff in char. window.
            CharacteristicViewCurveListAddAndAntiAlias(pd.LineItem2, 0);
        }

        /// <summary>
        /// Insert a friendly PD test into table at the given index if pickup and dropoff calculated
        /// </summary>
        /// <param name="test"></param>
        /// <param name="bpd"></param>
        /// <param name="faultType"></param>
        /// <param name="index"></param>
        public override void InsertPDTest(_Test test, BasePickUpDropOff bpd, int faultType, int index)
        {
            // Runs the same construction, calculation and row-filling steps as AddPDTest. Only the
            // way the row is placed differs.
            OvercurrentPickupDropoff pd = new OvercurrentPickupDropoff(XRioData, HardwareData, GlobalSetting);
            pd.SetFrom(bpd);
            pd.FaultType = faultType;

            CalcPDPointValues(test, pd);

            DataRow dataRow = DtblPD[faultType].NewRow();

            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = pd.State == TestState.Not_Tested ? Resources.notTested : Resources.outOfRange;
            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = pd.StateContent;

            dataRow[OvercurrentPDTableColumns.colTargetType.ToString()] = pd.TargetType;
            dataRow[OvercurrentPDTableColumns.colITest.ToString()] = pd.IPD;

            dataRow[OvercurrentPDTableColumns.colAngle.ToString()] = pd.DirectionalAngle;

            dataRow[OvercurrentPDTableColumns.colDTPickup.ToString()] = pd.DeltaTPickup;
            dataRow[OvercurrentPDTableColumns.colDTDropoff.ToString()] = pd.DeltaTDropOff;
            dataRow[OvercurrentPDTableColumns.colDVar.ToString()] = pd.DeltaVar;
            dataRow[OvercurrentPDTableColumns.colStart.ToString()] = pd.StartVar;
            dataRow[OvercurrentPDTableColumns.colEndPickup.ToString()] = pd.EndPickup;
            dataRow[OvercurrentPDTableColumns.colEndDropoff.ToString()] = pd.EndDropOff;

            dataRow[MutualPDTableColumns.colPickUpAct.ToString()] = pd.PickupAct;
            dataRow[MutualPDTableColumns.colDropOffAct.ToString()] = pd.DropoffAct;
            dataRow[MutualPDTableColumns.colRatioPickUpDropOff.ToString()] = pd.RatioPickupDropoff;
            dataRow[MutualPDTableColumns.colResetRatio.ToString()] = pd.ResetRatio;
            dataRow[MutualPDTableColumns.colErrorPickUpAct.ToString()] = pd.ErrorPickupAct;
            dataRow[MutualPDTableColumns.colErrorDropOffAct.ToString()] = pd.ErrorDropoffAct;


            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = pd.UserComment;
            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = pd;

            // DataRowCollection.InsertAt appends the row when index is past the end of the table.
            DtblPD[faultType].Rows.InsertAt(dataRow, index);
        }


        /// <summary>
        /// For OC Controller we calculate magnetic PickUp_DropOff Shape in different way
        /// </summary>
        public override void CalculateMagneticPickUpDropOffShape_TableSelect()
        {
            // The shape changes only for PickUp_DropOff tests. For any other test type it is left
            // as it is.
            if (MagneticCursor.TestType == TestTypes.PickUp_DropOff)
            {
                // CorrectLineItem runs before the styling, so the color and width are applied to
                // the corrected line item. An alpha of 50 makes the blue mostly transparent, and
                // the width is set to 3.
                PickUpDropOff.CorrectLineItem();
                PickUpDropOff.LineItem.Color = Color.FromArgb(50, Color.Blue);
                PickUpDropOff.LineItem.Line.Width = 3;
            }
        }


        /// <summary>
        /// For OC Controller the pickup/dropoff shape is magenta, or red when there is an error
        /// </summary>
        protected override void CalculateMagneticPickUp_DropOffShape_Normal()
        {
            // Both conditions must hold: the controller type is Overcurrent and the cursor's test
            // type is PickUp_DropOff.
            if (Type == ControllerRoomTypes.Overcurrent && MagneticCursor.TestType == TestTypes.PickUp_DropOff)
            {
                PickUpDropOff.CorrectLineItem();

                // The shape is magenta only when neither TestNear nor FinalTestInfo reports an
                // error. An error in either one turns it red.
                if (!TestNear.HaveError && !FinalTestInfo.HaveError)
                {
                    PickUpDropOff.LineItem.Color = Color.Magenta;
                }
                else
                {
                    PickUpDropOff.LineItem.Color = Color.Red;
                }
            }
        }
        /// <summary>
        /// Chooses the update by the test point's runtime type. Overcurrent test points go to
        /// UpdateTest with null as the third argument, PD elements go to UpdatePDTest, and any
        /// other type is ignored.
        /// </summary>
        public void UpdateTestForReport(_Test test, BaseTestPointElement testPoint)
        {
            if (testPoint is OvercurrentTestPointElement)
                UpdateTest(test, testPoint, null);
            else if (testPoint is BasePickUpDropOff)
                UpdatePDTest(test, testPoint as BasePickUpDropOff);
        }
        public override void Dispose()
        {
            // Each member is disposed through a null-conditional call and then set to null, so
            // members already null are skipped. Any exception is caught and discarded, and the
            // steps after the failing one, including base.Dispose, do not run.
            try
            {
                // MutualTestPointElement
                //-----------------------

                MagneticCursor?.Dispose();
                MagneticCursor = null;

                // PickupDropoff
                //--------------

                PickUpDropOff?.Dispose();
                PickUpDropOff = null;


                // OverCurrentComponents
                fragPickupStartKomak?.Dispose();
                fragPickupStartKomak = null;
                fragPickupEndOrDropOffStartKomak?.Dispose();
                fragPickupEndOrDropOffStartKomak = null;
                fragDropOffEndKomak?.Dispose();
                fragDropOffEndKomak = null;
                fragDeltaPickupKomak?.Dispose();
                fragDeltaPickupKomak = null;
                fragDeltaDropoffKomak?.Dispose();
                fragDeltaDropoffKomak = null;
                emptyFragKomak?.Dispose();
                emptyFragKomak = null;
                Komak_For_Calculate_Delta_Pickup?.Dispose();
                Komak_For_Calculate_Delta_Pickup = null;
                Komak_For_Calculate_Delta_Dropoff?.Dispose();
                Komak_For_Calculate_Delta_Dropoff = null;

                //As Properties
                //---------------------
                UnitNameList?.Clear();
                UnitNameList = null;
                IPickUpValueList?.Clear();
                IPickUpValueList = null;
                FragPDOnline?.Dispose();
                FragPDOnline = null;
                frame1?.Dispose();
                frame1 = null;
                frame2?.Dispose();
                frame2 = null;

                CharacteristicCurveList?.Clear();
                CharacteristicCurveList = null;

                // Runs last, after this class's members have been released.
                base.Dispose();

            }
            catch
            {

            }
        }
        /// <summary>
        /// Every nested GetXml call passes false, whatever forReport is. MagneticCursor and
        /// PickUpDropOff are used without a null check, and Dispose sets both to null, so this
        /// method must not run after Dispose.
        /// </summary>
        public override XElement GetXml(Boolean forReport = false)
        {
            XElement element = new XElement(XName.Get("AMProOvercurrentController"));
            // The base controller's XML comes first, followed by the cursor, the PD shape and the
            // two tables, in that order.
            element.Add(base.GetXml(false));
            element.Add(new XElement(XName.Get("MagneticCursor"), MagneticCursor.GetXml(false)));
            element.Add(new XElement(XName.Get("PickUpDropOff"), PickUpDropOff.GetXml(false)));
            // Utilities.GetXml receives the colObject column name for both tables, the column
            // where each row keeps its test object.
            element.Add(Utilities.GetXml(DtblShot, "DTBLShot", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            element.Add(Utilities.GetXml(DtblPD, "DtblPD", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));

            return element;
        }
        #endregion
    }
}

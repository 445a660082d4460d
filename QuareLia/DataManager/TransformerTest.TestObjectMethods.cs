/*
 * Composes a transformer's vector-group text, computes a turns ratio for a tap voltage, and
 * copies, disposes, clears, collects errors from and serializes a test object. ClearErrors, Copy,
 * Dispose, GetErrors and GetXml each walk nearly the same hand-written list of value members, so a
 * new member must be added to all five to be cleared, copied, released, reported and written. Copy
 * and GetXml also carry the enum and flag settings and the rows of dt_Trans_TestObject, each
 * holding a Transformer_TestObject_VoltageValue. Dispose nulls the members, and after that
 * ClearErrors still runs because it uses null-conditional calls, while GetErrors, Copy and GetXml
 * dereference the members directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using static QuareLia.DataManager.TransformerTest;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Properties Function
            /// <summary>
            /// Joins the descriptions of the winding connection selectors and the clock-number
            /// selectors into one string and writes it to both VectorGroupLabel.SText and
            /// VectorGroup.SText, so the two stay equal. For example, descriptions "YN", "d" and
            /// "11" would give "YNd11". It must be called again after any selector or flag it reads
            /// changes, since nothing here updates the text on its own.
            /// </summary>
            public void TransVectorGroup()
            {
                // The single-phase layout has its own selector set, and it always takes the even
                // clock number. IsEven is not consulted on this path.
                if (SinglePhase)
                {
                    if (ThreeWinding && VecGS3_SinglePhase.GetDescription() != "None")
                    {
                        // In the single-phase three-winding form, ConNomThreeEven is appended
                        // unconditionally, unlike the three-phase branch below.
                        VectorGroupLabel.SText = VectorGroup.SText = VecGS1_SinglePhase.GetDescription() + VecGS2_SinglePhase.GetDescription()+  ConNomEven.GetDescription() +VecGS3_SinglePhase.GetDescription()+ ConNomThreeEven.GetDescription();
                    }
                    else
                    {
                        VectorGroupLabel.SText = VectorGroup.SText = VecGS1_SinglePhase.GetDescription() + VecGS2_SinglePhase.GetDescription() + ConNomEven.GetDescription()  ;
                    }
                    // The early return keeps the three-phase selectors below from overwriting the
                    // single-phase text.
                    return;
                }

                // The third winding is added only when the object is three-winding and its
                // connection selector is set to something other than "None". Otherwise the
                // two-winding text is used, even when ThreeWinding is true.
                if (ThreeWinding && VecGS3.GetDescription() != "None")
                {
                    // The third clock number is chosen by IsEvenThree, and a "None" description
                    // becomes an empty string, so a third winding can appear without a clock
                    // number.
                    VectorGroupLabel.SText = VectorGroup.SText = VecGS1.GetDescription() + VecGS2.GetDescription() + (IsEven ? ConNomEven.GetDescription() : ConNomOdd.GetDescription()) + VecGS3.GetDescription() + ((IsEvenThree ? ConNomThreeEven.GetDescription() : ConNomThreeOdd.GetDescription()) == "None" ? "" : IsEvenThree? ConNomThreeEven.GetDescription(): ConNomThreeOdd.GetDescription());                    
                }
                else
                {
                    // With two windings, IsEven picks the even or the odd clock-number selector.
                    VectorGroupLabel.SText = VectorGroup.SText = VecGS1.GetDescription() + VecGS2.GetDescription() + (IsEven ? ConNomEven.GetDescription() : ConNomOdd.GetDescription()) ;
                }
            }
            /// <summary>
            /// If the winding chager, Then this function needs chnage.
            /// </summary>
            public double CalcTTR(double tapVoltage)
            {
                // The ratio is built in two stages. First a plain voltage ratio from the tapped
                // side, then a √3 correction for star-delta pairings. Both branches below
                // overwrite this initial 0. Division by a zero voltage is a double division, so it
                // yields infinity or NaN rather than throwing.
                double ttr = 0;
                // TTR = tapVoltage / ULV * ULV / UHV = tapVoltage /UHV

                if (TapChngerSide == SideOfTransformer.S2)
                {
                    // With the tap changer on S2, the tap voltage is the numerator and the rated
                    // low-side voltage is the denominator.
                    double lv = ULV.Value;
                    if (ULVFactor == true)
                    {
                        // When ULVFactor is true, the rated value is taken as line-to-line and
                        // reduced to phase value. For example, 400 becomes 230.94.
                        lv = lv / Math.Sqrt(3);
                    }
                    // Worked example: a tapVoltage of 11000 over an lv of 230.94 gives 47.63
                    // before the winding correction.
                    ttr = tapVoltage / lv;
                }
                else
                {
                    // For any other tap side, the rated high-side voltage is the numerator and the
                    // tap voltage is the denominator, the inverse of the S2 branch.
                    double hv = UHV.Value;
                    if (UHVFactor == true)
                    {
                        hv = hv / Math.Sqrt(3);
                    }
                    // For example, a UHV of 132000 with UHVFactor false and a tapVoltage of 400
                    // gives 330 before the winding correction.
                    ttr = hv / tapVoltage;
                }
                // The correction depends only on the first two windings. A star or grounded-star
                // S1 with a delta S2 divides by √3, so 47.63 from the S2 example becomes 27.5.
                if ((VecGS1 == VectorGroupS1.Y || VecGS1 == VectorGroupS1.Yn) && VecGS2 == VectorGroupS2.D)
                {
                    ttr = ttr / Math.Sqrt(3);
                }
                else if (VecGS1 == VectorGroupS1.D && (VecGS2 == VectorGroupS2.Y || VecGS2 == VectorGroupS2.Yn))
                {
                    // A delta S1 with a star or grounded-star S2 multiplies by √3. Every other
                    // pairing, such as delta-delta or star-star, leaves the ratio unchanged.
                    ttr = ttr * Math.Sqrt(3);
                }

                // The result is a plain double. Callers compare it against measured ratios or
                // tolerances elsewhere.
                return ttr;
            }

            #endregion Properties Function

            /// <summary>
            /// Clears this object's own list first, then asks each member to clear its own errors.
            /// Every call is null-conditional, so it also runs on an object whose members were
            /// nulled by Dispose. After Copy, ErrorWarnings is the same reference as the source's,
            /// so clearing here also affects the source's list.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
                SerialNo?.ClearErrors();
                Country?.ClearErrors();
                Company?.ClearErrors();
                Station?.ClearErrors();
                SystemCode?.ClearErrors();
                Manufacturer?.ClearErrors();
                TransManufacturerYear?.ClearErrors();
                FeederBay?.ClearErrors();
                CoolingClass?.ClearErrors();
                TempRiseWinding?.ClearErrors();
                TestedBy?.ClearErrors();
                ApprovedBy?.ClearErrors();
                VectorGroup?.ClearErrors();
                VectorGroupLabel?.ClearErrors();
                UHV?.ClearErrors();
                ULV?.ClearErrors();
                UTV?.ClearErrors();
                Power?.ClearErrors();
                Uk?.ClearErrors();
                TTR_Tol_Ratiodev?.ClearErrors();
                TTR_Tol_Phasedev?.ClearErrors();
                WindingResistance?.ClearErrors();
                WindingTemp?.ClearErrors();
                WindingRefTemp?.ClearErrors();
                CorrectionFactorTemp?.ClearErrors();
                WindingTemp_W2?.ClearErrors();
                WindingRefTemp_W2?.ClearErrors();
                CorrectionFactorTemp_W2?.ClearErrors();
                StartTapsNo?.ClearErrors();
                NoOfTaps?.ClearErrors();
                Taps_FirstVoltage?.ClearErrors();
                Taps_MiddleVoltage?.ClearErrors();
                Taps_LastVoltage?.ClearErrors();
                TapOpertion_Time?.ClearErrors();
                TapOpertion_Pulse?.ClearErrors();
                TapOpertion_Threshold?.ClearErrors();

            }

            #region ICloneable Members
            /// <summary>
            /// Returns a new instance built by the copying constructor from this object. Callers
            /// get an object and must cast it back to Transformer_TestObject.
            /// </summary>
            public object Clone()
            {
                return new Transformer_TestObject(this);
            }

            /// <summary>
            /// Overwrites this object's state with other's, which requires both objects' members to
            /// be non-null. Neither object may have been disposed, and other must not be null.
            /// </summary>
            public void Copy(Transformer_TestObject other)
            {
                // These four are assigned by reference rather than copied through a Copy call, so
                // both objects point at the same error list and settings afterwards.
                ErrorWarnings = other.ErrorWarnings;
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                // Value members are copied into this object's existing instances through their own
                // Copy, so the member objects themselves are not replaced.
                SerialNo.Copy(other.SerialNo);
                Country.Copy(other.Country);
                Company.Copy(other.Company);
                Station.Copy(other.Station);
                SystemCode.Copy(other.SystemCode);
                Manufacturer.Copy(other.Manufacturer);
                TransManufacturerYear.Copy(other.TransManufacturerYear);
                FeederBay.Copy(other.FeederBay);
                CoolingClass.Copy(other.CoolingClass);
                TempRiseWinding.Copy(other.TempRiseWinding);
                TestedBy.Copy(other.TestedBy);
                ApprovedBy.Copy(other.ApprovedBy);
                VectorGroup.Copy(other.VectorGroup);
                VectorGroupLabel.Copy(other.VectorGroupLabel);
                UHV.Copy(other.UHV);
                ULV.Copy(other.ULV);
                UTV.Copy(other.UTV);
                Power.Copy(other.Power);
                Uk.Copy(other.Uk);
                TTR_Tol_Ratiodev.Copy(other.TTR_Tol_Ratiodev);
                TTR_Tol_Phasedev.Copy(other.TTR_Tol_Phasedev);
                WindingResistance.Copy(other.WindingResistance);
                WindingTemp.Copy(other.WindingTemp);
                WindingRefTemp.Copy(other.WindingRefTemp);
                CorrectionFactorTemp.Copy(other.CorrectionFactorTemp);

                WindingTemp_W2.Copy(other.WindingTemp_W2);
                WindingRefTemp_W2.Copy(other.WindingRefTemp_W2);
                CorrectionFactorTemp_W2.Copy(other.CorrectionFactorTemp_W2);

                NoOfTaps.Copy(other.NoOfTaps);
                StartTapsNo.Copy(other.StartTapsNo);
                Taps_FirstVoltage.Copy(other.Taps_FirstVoltage);
                Taps_MiddleVoltage.Copy(other.Taps_MiddleVoltage);
                Taps_LastVoltage.Copy(other.Taps_LastVoltage);
                TapOpertion_Time.Copy(other.TapOpertion_Time);
                TapOpertion_Pulse.Copy(other.TapOpertion_Pulse);
                TapOpertion_Threshold.Copy(other.TapOpertion_Threshold);
                // Connection selectors, clock-number selectors and the remaining flags and enum
                // settings are plain assignments.
                VecGS1 = other.VecGS1;
                VecGS2 = other.VecGS2;
                VecGS3 = other.VecGS3;

                VecGS1_SinglePhase = other.VecGS1_SinglePhase;
                VecGS2_SinglePhase = other.VecGS2_SinglePhase;
                VecGS3_SinglePhase = other.VecGS3_SinglePhase;

                ConNomOdd = other.ConNomOdd;
                ConNomEven = other.ConNomEven;
                ConNomThreeOdd = other.ConNomThreeOdd;
                ConNomThreeEven = other.ConNomThreeEven;
                WindingMaterial = other.WindingMaterial;
                WindingMaterial_W2 = other.WindingMaterial_W2;
                TapChngerSide = other.TapChngerSide;
                TapChngerType = other.TapChngerType;
                TTR_Type = other.TTR_Type;
                EqualTap = other.EqualTap;
                ThreeWinding = other.ThreeWinding;
                EasyMode = other.EasyMode;
                SinglePhase = other.SinglePhase;

                TapOperation = other.TapOperation;
                Tap_Inprogress_Binary = other.Tap_Inprogress_Binary;
                Tap_Inprogress_Reverse = other.Tap_Inprogress_Reverse;
                BinaryType = other.BinaryType;
                // The two tap lists are replaced by Utilities.Clone results instead of being
                // shared with other.
                TapVoltagList = Utilities.Clone<string>(other.TapVoltagList);
                TapNoList = Utilities.Clone<string>(other.TapNoList);
                TapValueCalculated = other.TapValueCalculated;
                // The table is set up before the loop so that the rows below are added to it. Its
                // column layout comes from this call.
                InitialDataTableTestobject();
                // Rows are taken in other's table order, and each cell in the object column is
                // cast with as. A cell holding another type is passed on as null.
                for (int i = 0; i < other.dt_Trans_TestObject.Rows.Count; i++)
                {
                    Trans_Tap_Add(other.dt_Trans_TestObject.Rows[i][colTransTestObjectDataTable.colObject.ToString()] as Transformer_TestObject_VoltageValue);  // 直接复制地址
                }
                #endregion ICloneable Members
            }
            #region IDisposable Members

            /// <summary>
            /// Releases GDI resources that are held by this object.
            /// </summary>
            public void Dispose()
            {
                // Each member is disposed and then nulled in turn. Any exception, from a member's
                // Dispose or elsewhere, is caught and discarded, so the members after the failing
                // one are neither disposed nor nulled.
                try
                {

                    // These references are only dropped, not disposed, because Copy may have
                    // shared them with another object.
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                    ErrorWarnings = null;
                    // The null-conditional calls let Dispose run twice, or run after a partial
                    // failure, without throwing.
                    SerialNo?.Dispose();
                    SerialNo = null;
                    Country?.Dispose();
                    Country = null;
                    Company?.Dispose();
                    Company = null;
                    Station?.Dispose();
                    Station = null;
                    SystemCode?.Dispose();
                    SystemCode = null;
                    Manufacturer?.Dispose();
                    Manufacturer = null;
                    TransManufacturerYear?.Dispose();
                    TransManufacturerYear = null;
                    FeederBay?.Dispose();
                    FeederBay = null;
                    CoolingClass?.Dispose();
                    CoolingClass = null;
                    TempRiseWinding?.Dispose();
                    TempRiseWinding = null;
                    TestedBy?.Dispose();
                    TestedBy = null;
                    ApprovedBy?.Dispose();
                    ApprovedBy = null;
                    VectorGroup?.Dispose();
                    VectorGroup = null;
                    VectorGroupLabel?.Dispose();
                    VectorGroupLabel = null;
                    UHV?.Dispose();
                    UHV = null;
                    ULV?.Dispose();
                    ULV = null;
                    UTV?.Dispose();
                    UTV = null;
                    Power?.Dispose();
                    Power = null;
                    Uk?.Dispose();
                    Uk = null;
                    TTR_Tol_Ratiodev?.Dispose();
                    TTR_Tol_Ratiodev = null;
                    TTR_Tol_Phasedev?.Dispose();
                    TTR_Tol_Phasedev = null;
                    WindingResistance?.Dispose();
                    WindingResistance = null;
                    WindingTemp?.Dispose();
                    WindingTemp = null;
                    WindingRefTemp?.Dispose();
                    WindingRefTemp = null;
                    CorrectionFactorTemp?.Dispose();
                    CorrectionFactorTemp = null;
                    WindingTemp_W2?.Dispose();
                    WindingTemp_W2 = null;
                    WindingRefTemp_W2?.Dispose();
                    WindingRefTemp_W2 = null;
                    CorrectionFactorTemp_W2?.Dispose();
                    CorrectionFactorTemp_W2 = null;
                    StartTapsNo?.Dispose();
                    StartTapsNo = null;
                    NoOfTaps?.Dispose();
                    NoOfTaps = null;
                    Taps_FirstVoltage?.Dispose();
                    Taps_FirstVoltage = null;
                    Taps_MiddleVoltage?.Dispose();
                    Taps_MiddleVoltage = null;
                    Taps_LastVoltage?.Dispose();
                    Taps_LastVoltage = null;
                    TapOpertion_Time?.Dispose();
                    TapOpertion_Time = null;
                    TapOpertion_Pulse?.Dispose();
                    TapOpertion_Pulse = null;
                    TapOpertion_Threshold?.Dispose();
                    TapOpertion_Threshold = null;
                }
                catch (Exception)
                {
                }

            }
            #endregion IDisposable Members

            #region Error Members
            /// <summary>
            /// Starts from a copy of this object's own ErrorWarnings list and appends each member's
            /// errors in a fixed order, so adding to the result does not change ErrorWarnings. It
            /// throws if called after Dispose, because ErrorWarnings and the members are null by
            /// then.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> returnValue = new List<ErrorWarning>(ErrorWarnings);
                // The member order here fixes the order of errors in the result. Own errors come
                // first, then the members from SerialNo through TapOpertion_Threshold.
                returnValue.AddRange(SerialNo.GetErrors());
                returnValue.AddRange(Country.GetErrors());
                returnValue.AddRange(Company.GetErrors());
                returnValue.AddRange(Station.GetErrors());
                returnValue.AddRange(SystemCode.GetErrors());
                returnValue.AddRange(Manufacturer.GetErrors());
                returnValue.AddRange(TransManufacturerYear.GetErrors());
                returnValue.AddRange(FeederBay.GetErrors());
                returnValue.AddRange(CoolingClass.GetErrors());
                returnValue.AddRange(TempRiseWinding.GetErrors());
                returnValue.AddRange(TestedBy.GetErrors());
                returnValue.AddRange(ApprovedBy.GetErrors());
                returnValue.AddRange(VectorGroup.GetErrors());
                returnValue.AddRange(VectorGroupLabel.GetErrors());
                returnValue.AddRange(UHV.GetErrors());
                returnValue.AddRange(ULV.GetErrors());
                returnValue.AddRange(UTV.GetErrors());
                returnValue.AddRange(Power.GetErrors());
                returnValue.AddRange(Uk.GetErrors());
                returnValue.AddRange(TTR_Tol_Ratiodev.GetErrors());
                returnValue.AddRange(TTR_Tol_Phasedev.GetErrors());
                returnValue.AddRange(WindingResistance.GetErrors());
                returnValue.AddRange(WindingTemp.GetErrors());
                returnValue.AddRange(WindingRefTemp.GetErrors());
                returnValue.AddRange(CorrectionFactorTemp.GetErrors());

                returnValue.AddRange(WindingTemp_W2.GetErrors());
                returnValue.AddRange(WindingRefTemp_W2.GetErrors());
                returnValue.AddRange(CorrectionFactorTemp_W2.GetErrors());

                returnValue.AddRange(StartTapsNo.GetErrors());
                returnValue.AddRange(NoOfTaps.GetErrors());
                returnValue.AddRange(Taps_FirstVoltage.GetErrors());
                returnValue.AddRange(Taps_MiddleVoltage.GetErrors());
                returnValue.AddRange(Taps_LastVoltage.GetErrors());
                returnValue.AddRange(TapOpertion_Time.GetErrors());
                returnValue.AddRange(TapOpertion_Pulse.GetErrors());
                returnValue.AddRange(TapOpertion_Threshold.GetErrors());
                return returnValue;
            }
            #endregion Error Members

            #region XML Interface Members

            /// <summary>
            /// Builds a "TestObject" element in which each value member's XML is wrapped in an
            /// element named after that member, and forReport is passed down unchanged to each
            /// member and each tap row.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // Child elements are added in a fixed sequence, and any reader that relies on
                // position must follow it.
                XElement node = new XElement("TestObject");
                node.Add(new XElement("SerialNo", SerialNo.GetXml(forReport)));
                node.Add(new XElement("Country", Country.GetXml(forReport)));
                node.Add(new XElement("Company", Company.GetXml(forReport)));
                node.Add(new XElement("Station", Station.GetXml(forReport)));
                node.Add(new XElement("SystemCode", SystemCode.GetXml(forReport)));
                node.Add(new XElement("Manufacturer", Manufacturer.GetXml(forReport)));
                node.Add(new XElement("TransManufacturerYear", TransManufacturerYear.GetXml(forReport)));
                node.Add(new XElement("FeederBay", FeederBay.GetXml(forReport)));
                node.Add(new XElement("CoolingClass", CoolingClass.GetXml(forReport)));
                node.Add(new XElement("TempRiseWinding", TempRiseWinding.GetXml(forReport)));
                node.Add(new XElement("TestedBy", TestedBy.GetXml(forReport)));
                node.Add(new XElement("ApprovedBy", ApprovedBy.GetXml(forReport)));
                node.Add(new XElement("VectorGroup", VectorGroup.GetXml(forReport)));
                node.Add(new XElement("VectorGroupLabel", VectorGroupLabel.GetXml(forReport)));
                node.Add(new XElement("UHV", UHV.GetXml(forReport)));
                node.Add(new XElement("ULV", ULV.GetXml(forReport)));
                node.Add(new XElement("UTV", UTV.GetXml(forReport)));
                node.Add(new XElement("Power", Power.GetXml(forReport)));
                node.Add(new XElement("Uk", Uk.GetXml(forReport)));
                node.Add(new XElement("TTR_Tol_Ratiodev", TTR_Tol_Ratiodev.GetXml(forReport)));
                node.Add(new XElement("TTR_Tol_Phasedev", TTR_Tol_Phasedev.GetXml(forReport)));
                node.Add(new XElement("WindingResistance", WindingResistance.GetXml(forReport)));
                node.Add(new XElement("WindingTemp", WindingTemp.GetXml(forReport)));
                node.Add(new XElement("WindingRefTemp", WindingRefTemp.GetXml(forReport)));
                node.Add(new XElement("CorrectionFactorTemp", CorrectionFactorTemp.GetXml(forReport)));

                node.Add(new XElement("WindingTemp_W2", WindingTemp_W2.GetXml(forReport)));
                node.Add(new XElement("WindingRefTemp_W2", WindingRefTemp_W2.GetXml(forReport)));
                node.Add(new XElement("CorrectionFactorTemp_W2", CorrectionFactorTemp_W2.GetXml(forReport)));

                node.Add(new XElement("NoOfTaps", NoOfTaps.GetXml(forReport)));
                node.Add(new XElement("StartTapsNo", StartTapsNo.GetXml(forReport)));
                node.Add(new XElement("Taps_FirstVoltage", Taps_FirstVoltage.GetXml(forReport)));
                node.Add(new XElement("Taps_MiddleVoltage", Taps_MiddleVoltage.GetXml(forReport)));
                node.Add(new XElement("Taps_LastVoltage", Taps_LastVoltage.GetXml(forReport)));
                node.Add(new XElement("TapOpertion_Time", TapOpertion_Time.GetXml(forReport)));
                node.Add(new XElement("TapOpertion_Pulse", TapOpertion_Pulse.GetXml(forReport)));
                node.Add(new XElement("TapOpertion_Threshold", TapOpertion_Threshold.GetXml(forReport)));
                // Enum and flag values are passed as plain content, so XElement writes enums by
                // their member name and bools as "true" or "false" through XmlConvert.
                node.Add(new XElement("VecGS1", VecGS1));
                node.Add(new XElement("VecGS2", VecGS2));
                node.Add(new XElement("VecGS3", VecGS3));

                node.Add(new XElement("VecGS1_SinglePhase", VecGS1_SinglePhase));
                node.Add(new XElement("VecGS2_SinglePhase", VecGS2_SinglePhase));
                node.Add(new XElement("VecGS3_SinglePhase", VecGS3_SinglePhase));
                node.Add(new XElement("ConNomOdd", ConNomOdd));
                node.Add(new XElement("ConNomEven", ConNomEven));
                node.Add(new XElement("ConNomThreeOdd", ConNomThreeOdd));
                node.Add(new XElement("ConNomThreeEven", ConNomThreeEven));
                node.Add(new XElement("WindingMaterial", WindingMaterial));
                node.Add(new XElement("WindingMaterial_W2", WindingMaterial_W2));
                node.Add(new XElement("TapChngerSide", TapChngerSide));
                node.Add(new XElement("TapChngerType", TapChngerType));
                node.Add(new XElement("EqualTap", EqualTap));
                node.Add(new XElement("ThreeWinding", ThreeWinding));
                node.Add(new XElement("SinglePhase", SinglePhase));

                // The three rated-voltage factors written here decide in CalcTTR whether UHV or
                // ULV is divided by √3.
                node.Add(new XElement("UHVFactor", UHVFactor));
                node.Add(new XElement("ULVFactor", ULVFactor));
                node.Add(new XElement("UTVFactor", UTVFactor));

                node.Add(new XElement("EasyMode", EasyMode));
                node.Add(new XElement("TapOperation", TapOperation));
                node.Add(new XElement("TapOperationAuto", TapOperationAuto));
                node.Add(new XElement("Tap_Inprogress_Binary", Tap_Inprogress_Binary));
                node.Add(new XElement("Tap_Inprogress_Reverse", Tap_Inprogress_Reverse));
                node.Add(new XElement("BinaryType", BinaryType));
                // The timestamp is stored as an OLE Automation date, a double counting days whose
                // fractional part is the time of day. For example, 2.5 means noon on day 2.
                node.Add(new XElement("TestDateTime", TestDateTime.ToOADate()));
                node.Add(new XElement("TapValueCalculated", TapValueCalculated));
                // Each table row's voltage-value object is cast and serialized in row order, and
                // the sequence is enumerated while the element is built. A row whose object cell
                // is not a Transformer_TestObject_VoltageValue makes the as cast return null, so
                // the call throws.
                node.Add(new XElement("dt_Trans_TestObject", dt_Trans_TestObject.Rows.Cast<DataRow>().Select(r => (r[colTransTestObjectDataTable.colObject.ToString()] as Transformer_TestObject_VoltageValue).GetXml(forReport))));
                // The element is returned without being attached to any document, so the caller
                // decides where it goes.
                return node;
            }

            #endregion XML Interface Members
        }
    }
}

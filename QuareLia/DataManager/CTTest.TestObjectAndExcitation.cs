/*
 * Two CT test records nested in CTTest: a test-object description holding nameplate, rating,
 * tolerance and winding data, and an excitation test holding settings, measured outputs and an
 * extra-data table. Each class has a constructor that fills defaults from the shared XRio,
 * hardware and global-setting objects, and a copy constructor that Clone calls. Problems found
 * while loading are appended to each object's ErrorWarnings list, which GetErrors and ClearErrors
 * read and reset. The test object writes and reads its values as one flat TestObject XML element,
 * and derives CorrectionFactor from winding material and temperatures. The excitation test's
 * TestState compares the measured excitation voltage against a limit that depends on frequency and
 * core type.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;

#endregion

namespace QuareLia.DataManager
{
	// ReSharper disable InconsistentNaming
	public partial class CTTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
	{
		#region Subclass

        public partial class CT_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
		{
            /// <summary>
            /// Sets every field to a usable default, so a fresh object serialises without null
            /// strings. It also leaves CorrectionFactor consistent with the default winding data.
            /// </summary>
            public CT_TestObject(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
			{
                this.ErrorWarnings = new List<ErrorWarning>();
				this.XRioData = xRioData;
				this.HardwareData = hardwareData;
				this.GlobalSetting = globalSetting;

				Company = "";
				Country = "";
				Station = "";
				Feeder_Bay = "";
				Phase = "";
				IEC_ID = "";
				Manufacturer = "";
				Type = "";
				CTSerialNumber = "";
				Core_number = "";
				Tap = "";
				Additional_Data = "";
				TestedBy = "";
				ApprovedBy = "";
				CoreType = CoreTypes.Measuring;
			    TestSettingClass = TestSettingClasss._01;
			    ClassMultiplier = 1;
				AppliedStandard = AppliedStandards.IEC60044_1;
				PrimaryCurrent = 1000; //A
				SecondaryCurrent = 1; //A
				// xRioData may be null here: the nominal frequency is read from the device only
				// when it exists, otherwise 50 Hz is used.
				Frequency_TestObject = XRioData != null ? XRioData.XRio.Rio.Device.NominalValues.FNom : 50; //Hz
				Burden = 20;
				MaxRct = 4; //Ohm
				Fs = 5;
				ALF = 20;
				Kssc = 20;
				Ktd = 20;
				CosPhi = 0.8;
				KneePoint_e_m_f = 600; //V
				ExcitingCurrent = 0.05; //A
				ActualBurden = 15;
				Ts = 500; //A
				Tp = 100; //A
				Duty = Dutys.C_O;
				t1 = 40; //s
				t2 = 40; //s
				Tfr = 300; //s
				AmbientTemperature = 25; //c
				TolRelativeExcitationTest = 1; //%
				TolRelativeRatioTest = 1; //%
				TolRelativeResistanceTest = 10; //%
				WindingMaterial = WindingMaterial.Copper;
				WindingTemp = 20; //c
				ReferenceTemp = 75; //c
				// Stamps local creation time; LoadXml replaces it when the XML carries a
				// TestDateTime other than "0".
				TestDateTime = DateTime.Now;
			    EasyMode = false;
			    NumberOfPeriod = 1;
                ISResistance = false;
                Rdc_manufacture = 1; 
				// Must run after WindingMaterial, WindingTemp and ReferenceTemp are set. With the
				// defaults (copper, 20 °C, 75 °C) it gives (234.5 + 75) / (234.5 + 20) = 309.5 /
				// 254.5 ≈ 1.216.
				CTCorrectionFactorTemp();
			}

            /// <summary>
            /// Copy constructor used by Clone. The error list goes through Utilities.Clone, while
            /// XRioData, HardwareData and GlobalSetting are assigned as the same objects the source
            /// holds.
            /// </summary>
            public CT_TestObject(CT_TestObject other)
			{
                ErrorWarnings?.Clear();
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
				HardwareData = other.HardwareData;
				GlobalSetting = other.GlobalSetting;
				Company = other.Company;
				Country = other.Country;
				Station = other.Station;
				Feeder_Bay = other.Feeder_Bay;
				Phase = other.Phase;
				IEC_ID = other.IEC_ID;
				Manufacturer = other.Manufacturer;
				Type = other.Type;
				CTSerialNumber = other.CTSerialNumber;
				Core_number = other.Core_number;
				Tap = other.Tap;
				TestedBy = other.TestedBy;
				ApprovedBy = other.ApprovedBy;
				Additional_Data = other.Additional_Data;
				CoreType = other.CoreType;
				TestSettingClass = other.TestSettingClass;
			    ClassMultiplier = other.ClassMultiplier;
				AppliedStandard = other.AppliedStandard;
				PrimaryCurrent = other.PrimaryCurrent;
				SecondaryCurrent = other.SecondaryCurrent;
				Frequency_TestObject = other.Frequency_TestObject;
				Burden = other.Burden;
				MaxRct = other.MaxRct;
				Fs = other.Fs;
				ALF = other.ALF;
				Kssc = other.Kssc;
				Ktd = other.Ktd;
				CosPhi = other.CosPhi;
				KneePoint_e_m_f = other.KneePoint_e_m_f;
				ExcitingCurrent = other.ExcitingCurrent;
				ActualBurden = other.ActualBurden;
				Ts = other.Ts;
				Tp = other.Tp;
				Duty = other.Duty;
				t1 = other.t1;
				t2 = other.t2;
				Tfr = other.Tfr;
				AmbientTemperature = other.AmbientTemperature;
				TolRelativeExcitationTest = other.TolRelativeExcitationTest;
				TolRelativeRatioTest = other.TolRelativeRatioTest;
				TolRelativeResistanceTest = other.TolRelativeResistanceTest;
				WindingMaterial = other.WindingMaterial;
				WindingTemp = other.WindingTemp;
				ReferenceTemp = other.ReferenceTemp;
				// CorrectionFactor is copied as stored rather than recomputed, so the copy keeps
				// whatever value the source had even if its temperatures were changed afterwards.
				CorrectionFactor = other.CorrectionFactor;
				TestDateTime = other.TestDateTime;
				NumberOfPeriod = other.NumberOfPeriod;
                EasyMode = other.EasyMode;
                ISResistance = other.ISResistance;
                Rdc_manufacture = other.Rdc_manufacture;
            }

			#region IDisposable Members

			
			/// <summary>
			/// Drops the error list and the shared configuration references. Any exception is
			/// swallowed, so Dispose never throws; afterwards ErrorWarnings is null and ClearErrors
			/// does nothing.
			/// </summary>
			public void Dispose()
			{
				try
				{
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    XRioData = null;
					HardwareData = null;
					GlobalSetting = null;
				}
				catch
				{
				}
			}

			#endregion

			#region ICloneable Members

            public object Clone()
			{
				// Delegates to the copy constructor, so everything that constructor assigns
				// directly is shared with the source.
				return new CT_TestObject(this);
			}

			#endregion

			#region IErrorWarningProvider Members

            public List<ErrorWarning> GetErrors()
			{
                // Returns a new list, so callers can add or remove entries without touching this
                // object's ErrorWarnings; the ErrorWarning items themselves are the same
                // instances.
                return new List<ErrorWarning>(ErrorWarnings);
			}

            public void ClearErrors()
			{
                ErrorWarnings?.Clear();
			}

			#endregion

			#region IXmlProvider Members

            /// <summary>
            /// Builds one flat TestObject element with one child per field. Element order does not
            /// matter to LoadXml, which dispatches on each child's name.
            /// </summary>
            public XElement GetXml(bool forReport = false)
			{
                var root = new XElement(XName.Get("TestObject"));
                root.Add(new XElement(XName.Get("Company"), Company));
                root.Add(new XElement(XName.Get("Country"), Country));
                root.Add(new XElement(XName.Get("Station"), Station));
                root.Add(new XElement(XName.Get("Feeder_Bay"), Feeder_Bay));
                root.Add(new XElement(XName.Get("Phase"), Phase));
                root.Add(new XElement(XName.Get("IEC_ID"), IEC_ID));
                root.Add(new XElement(XName.Get("Manufacturer"), Manufacturer));
                root.Add(new XElement(XName.Get("Type"), Type));
                root.Add(new XElement(XName.Get("CTSerialNumber"), CTSerialNumber));
                root.Add(new XElement(XName.Get("Core_number"), Core_number));
                root.Add(new XElement(XName.Get("Tap"), Tap));
                root.Add(new XElement(XName.Get("ApprovedBy"), ApprovedBy));
                root.Add(new XElement(XName.Get("TestedBy"), TestedBy));
                // The date is stored as an OLE Automation double (days as the integer part, time
                // of day as the fraction, so .5 is noon); LoadXml turns it back with
                // DateTime.FromOADate.
                root.Add(new XElement(XName.Get("TestDateTime"), TestDateTime.ToOADate()));
                root.Add(new XElement(XName.Get("Additional_Data"), Additional_Data));

                // Enum values become their member names, and bools become "true"/"false". LoadXml
                // reads these back with Enum.Parse and bool.Parse.
                root.Add(new XElement(XName.Get("CoreType"), CoreType));
                root.Add(new XElement(XName.Get("TestSettingClass"), TestSettingClass));
                root.Add(new XElement(XName.Get("ClassMultiplier"), ClassMultiplier));
                root.Add(new XElement(XName.Get("AppliedStandard"), AppliedStandard));
                root.Add(new XElement(XName.Get("PrimaryCurrent"), PrimaryCurrent));
                root.Add(new XElement(XName.Get("SecondaryCurrent"), SecondaryCurrent));
                root.Add(new XElement(XName.Get("Frequency_TestObject"), Frequency_TestObject));
                root.Add(new XElement(XName.Get("Burden"), Burden));
                root.Add(new XElement(XName.Get("MaxRct"), MaxRct));
                root.Add(new XElement(XName.Get("Fs"), Fs));
                root.Add(new XElement(XName.Get("ALF"), ALF));
                root.Add(new XElement(XName.Get("Kssc"), Kssc));
                root.Add(new XElement(XName.Get("Ktd"), Ktd));
                root.Add(new XElement(XName.Get("CosPhi"), CosPhi));
                root.Add(new XElement(XName.Get("KneePoint_e_m_f"), KneePoint_e_m_f));
                root.Add(new XElement(XName.Get("ExcitingCurrent"), ExcitingCurrent));
                root.Add(new XElement(XName.Get("ActualBurden"), ActualBurden));
                root.Add(new XElement(XName.Get("Ts"), Ts));
                root.Add(new XElement(XName.Get("Tp"), Tp));
                root.Add(new XElement(XName.Get("Duty"), Duty));
                root.Add(new XElement(XName.Get("t1"), t1));
                root.Add(new XElement(XName.Get("t2"), t2));
                root.Add(new XElement(XName.Get("Tfr"), Tfr));
                root.Add(new XElement(XName.Get("AmbientTemperature"), AmbientTemperature));
                root.Add(new XElement(XName.Get("TolRelativeExcitationTest"), TolRelativeExcitationTest));
                root.Add(new XElement(XName.Get("TolRelativeRatioTest"), TolRelativeRatioTest));
                root.Add(new XElement(XName.Get("TolRelativeResistanceTest"), TolRelativeResistanceTest));
                root.Add(new XElement(XName.Get("WindingMaterial"), WindingMaterial));
                root.Add(new XElement(XName.Get("WindingTemp"), WindingTemp));
                root.Add(new XElement(XName.Get("ReferenceTemp"), ReferenceTemp));
                // CorrectionFactor is written as a stored value, and LoadXml assigns it directly
                // instead of calling CTCorrectionFactorTemp.
                root.Add(new XElement(XName.Get("CorrectionFactor"), CorrectionFactor));
				root.Add(new XElement(XName.Get("NumberOfPeriod"), NumberOfPeriod));
				root.Add(new XElement(XName.Get("EasyMode"), EasyMode));
				root.Add(new XElement(XName.Get("ISResistance"), ISResistance));
				root.Add(new XElement(XName.Get("Rdc_manufacture"), Rdc_manufacture));
                return root;
			}

            /// <summary>
            /// Overwrites only the fields whose child elements are present; absent ones keep their
            /// current values, for example the constructor defaults. Nothing is thrown to the
            /// caller: every failure becomes a Warning in ErrorWarnings.
            /// </summary>
            public void LoadXml(XElement xElement)
			{
				// Used both as the required root name and as the owner label in every warning
				// raised below.
				var ownerElementName = "TestObject";
                		try
				{
                    // A root with another name loads nothing and only records an "Invalid element"
                    // warning. A null xElement throws at this line and is reported by the catch
                    // below.
                    if (xElement.Name == ownerElementName)
					{
                        // Walks the direct children one by one. Each node is cast to XElement, so
                        // a comment or text node between children throws InvalidCastException and
                        // ends the walk through the catch. An element with no children skips the
                        // loop entirely.
                        for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
						{
							// Only the local name is matched, so a namespace prefix on a child
							// does not stop it being recognised.
							var tmpStr = element.Name.LocalName;
                            switch (tmpStr)
							{
                                
								case "Company":
									Company = element.Value;
									break;
								case "Country":
									Country = element.Value;
									break;
								case "Station":
									Station = element.Value;
									break;
								case "Feeder_Bay":
									Feeder_Bay = element.Value;
									break;
								case "Phase":
									Phase = element.Value;
									break;
								case "IEC_ID":
									IEC_ID = element.Value;
									break;
								case "Manufacturer":
									Manufacturer = element.Value;
									break;
								case "Type":
									Type = element.Value;
									break;
                                case "CTSerialNumber":
                                    CTSerialNumber = element.Value;
									break;
								case "Core_number":
                                    Core_number = element.Value;
									break;
								case "Tap":
                                    Tap = element.Value;
									break;
								case "Additional_Data":
                                    Additional_Data = element.Value;
									break;
								case "ApprovedBy":
                                    ApprovedBy = element.Value;
									break;
								case "TestedBy":
                                    TestedBy = element.Value;
									break;
								case "PrimaryCurrent":
                                    // Numeric fields go through Utilities.ParseDouble, which is
                                    // handed the element, owner name and this object's error list.
                                    PrimaryCurrent = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
                                case "SecondaryCurrent":
                                    SecondaryCurrent = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
                                    break;
								// The older tag "Frequency" is accepted as an alias and fills the
								// same field as "Frequency_TestObject", which GetXml writes.
								case "Frequency":
								case "Frequency_TestObject":
                                    Frequency_TestObject = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "Burden":
                                    Burden = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "MaxRct":
                                    MaxRct = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "Fs":
                                    Fs = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "ALF":
                                    ALF = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "Kssc":
                                    Kssc = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "Ktd":
                                    Ktd = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "CosPhi":
                                    CosPhi = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "KneePoint_e_m_f":
                                    KneePoint_e_m_f = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "ExcitingCurrent":
                                    ExcitingCurrent = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "ActualBurden":
                                    ActualBurden = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "Ts":
                                    Ts = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "Tp":
                                    Tp = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "t1":
                                    t1 = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "t2":
                                    t2 = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "Tfr":
                                    Tfr = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "AmbientTemperature":
                                    AmbientTemperature = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "TolRelativeExcitationTest":
                                    TolRelativeExcitationTest = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "TolRelativeRatioTest":
                                    TolRelativeRatioTest = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "TolRelativeResistanceTest":
                                    TolRelativeResistanceTest = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "WindingTemp":
                                    WindingTemp = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
								case "ReferenceTemp":
                                    ReferenceTemp = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
                                case "CorrectionFactor":
                                    CorrectionFactor = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
									break;
							    case "EasyMode":
									// bool.Parse accepts "true"/"false" in any letter case. Other
									// text throws, ends the loop and leaves later children unread.
									EasyMode = bool.Parse(element.Value);
									break;						
								// "ISRedidtance" falls through to the same assignment as
								// "ISResistance", so files using either tag load into
								// ISResistance.
								case "ISRedidtance":
									case "ISResistance":
									ISResistance = bool.Parse(element.Value);
									break;
								case "Rdc_manufacture":
				                    Rdc_manufacture = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
				                    break;
                                case "TestDateTime":
                                    // The literal text "0" means "now" and skips parsing. Any
                                    // other value is read as an OLE Automation date, and an
                                    // out-of-range value throws into the catch below.
                                    TestDateTime = element.Value == "0" ? DateTime.Now : DateTime.FromOADate(Utilities.ParseDouble(element, ownerElementName, ErrorWarnings));
                                    break;
                                case "CoreType":
                                    // Enum.Parse is case-sensitive here and also accepts a numeric
                                    // string such as "1". An unknown name throws and stops loading
                                    // the remaining children.
                                    CoreType = (CoreTypes)Enum.Parse(typeof(CoreTypes), element.Value);
                                    break;
                                case "TestSettingClass":
                                    TestSettingClass = (TestSettingClasss)Enum.Parse(typeof(TestSettingClasss), element.Value);
                                    break;
							    case "ClassMultiplier":
							        ClassMultiplier = Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
                                    break;
                                case "AppliedStandard":
                                    AppliedStandard = (AppliedStandards)Enum.Parse(typeof(AppliedStandards), element.Value);
                                    break;
                                case "Duty":
                                    Duty = (Dutys)Enum.Parse(typeof(Dutys), element.Value);
                                    break;
                                case "WindingMaterial":
                                    WindingMaterial = (WindingMaterial)Enum.Parse(typeof(WindingMaterial), element.Value);
                                    break;
								case "NumberOfPeriod":
								    // The parsed double is truncated toward zero by the cast, so
								    // "2.9" becomes 2 and "-0.5" becomes 0.
								    NumberOfPeriod = (int)Utilities.ParseDouble(element, ownerElementName, ErrorWarnings);
                                    break;
                                default:
                                    // Unrecognised tags are reported with their XML path, and the
                                    // loop moves on to the next child instead of stopping.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", ownerElementName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
									break;
							}
						}
					}
					else
					{//Error
                        ErrorWarnings.Add(new ErrorWarning ("Invalid element", ownerElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

					}

				}
				catch
				{//Error
                    // Reached on a null root, a non-element child or a failed bool, enum or date
                    // parse. Fields assigned before the failure keep their new values, so the
                    // object may be partly loaded.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", ownerElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
				}
			}

			#endregion

            /// <summary>
            /// Recomputes CorrectionFactor as (k + ReferenceTemp) / (k + WindingTemp), with k =
            /// 234.5 for copper and 225.0 for every other material. For example, a non-copper
            /// winding at 20 °C with a 75 °C reference gives 300 / 245 ≈ 1.224. If WindingTemp
            /// equals −k the divisor is zero and the result is infinite.
            /// </summary>
            public void CTCorrectionFactorTemp()
			{
			    switch (WindingMaterial)
				{
                    case WindingMaterial.Copper:
				        CorrectionFactor = (234.5 + ReferenceTemp) / (234.5 + WindingTemp);
                        break;
					default:
				        CorrectionFactor = (225.0 + ReferenceTemp) / (225.0 + WindingTemp);
						break;
				}
			}
		}

		public partial class CT_ExcitationTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
		{
			/// <summary>
			/// Starts a test with default settings and zeroed outputs, then derives the formula
			/// values and builds the extra-data table. xRioData must not be null, because the test
			/// frequency is read through it without a check.
			/// </summary>
			public CT_ExcitationTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CT_TestObject testObject)
			{
                ErrorWarnings = new List<ErrorWarning>();
				XRioData = xRioData;
				HardwareData = hardwareData;
				GlobalSetting = globalSetting;
				// The test object is held by reference; TestState reads its CoreType and
				// Frequency_TestObject on every call.
				TestObject = testObject;
				Assessment_Class = "";
				Assessment_FS = "";
                // Defaults to the device's nominal frequency. TestState uses
                // Calc_Vexc_with_Vmax320 only while this equals TestObject.Frequency_TestObject
                // exactly.
                Exc_Frequency_Test = XRioData.XRio.Rio.Device.NominalValues.FNom; //Hz
				Calc_Vexc_with_Vmax320 = 0;
				VMax = 0;
				IExc_For_Calc_IPrimary = 0.03;
				RL = 4;
				CalcFromTestObject = true;
                Demagnetize=false;
				ISRatioTable=false;
				ISRatioTable_Calibration=true;
				ISRatioTable_PolChack = true;
                ISRDC = false;
                ISCoreInfo = false;
                DemagnetizeTime = 10;
                DemagnetizeVoltage = 50;

				//Output
                VexAct = 0;
                IexAct = 0;
                NTurn = 0;
                RDC = 0;
                RDC_Temperature = 0;
                Lm = 0;
                RatioPrim = 0;
                RatioSec = 0;
                RatioDev = 0;
                RCF = 0;
                Phase = 0;
                Composite = 0;
				Polarity = "";
                LS = 0;
                TS = 0;
                Kr = 0;

				//IEC variable
                CurrentMeasurmentModes = CTEXCtMeasurmentModes.LowCurrent;
                DeexitationTime_Or_StepTime = 30; //For saturation test is DemagnetisationTime, for step test is StepTime.
                TimeTest_Or_ResTime = 30;
                StepNumber =  10;

				Assess_Excitation = PolAssessment.Not_Tested;
				Exc_ActRct = 4;
				CorrectionFactor = 1;
				PolAssess = PolAssessment.Not_Tested;
				DontChangeHardwareSettings = false;
				ExtraData = false;
                // Runs only after the test object, the settings and the output fields are
                // assigned, so the formula step sees the final inputs rather than uninitialised
                // values.
                RunCTFormula();
				// Builds the three default extra-data rows last, after the configuration
				// references it passes to each row are set.
				InitDtblExtraData();
			}

            /// <summary>
            /// Copy constructor used by Clone. TestObject and the configuration objects are
            /// assigned as the same objects the source holds, so the copy evaluates TestState
            /// against the same test object. DtblExtraData and the error list go through
            /// Utilities.Clone.
            /// </summary>
            public CT_ExcitationTest(CT_ExcitationTest other)
			{
                ErrorWarnings?.Clear();
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
				XRioData = other.XRioData;
				HardwareData = other.HardwareData;
				GlobalSetting = other.GlobalSetting;
				TestObject = other.TestObject;
				Exc_Frequency_Test = other.Exc_Frequency_Test;
				Calc_Vexc_with_Vmax320 = other.Calc_Vexc_with_Vmax320;
				VMax = other.VMax;
				CalcFromTestObject = other.CalcFromTestObject;
				Demagnetize = other.Demagnetize;
				ISRatioTable = other.ISRatioTable;
				ISRatioTable_Calibration = other.ISRatioTable_Calibration;
				ISRatioTable_PolChack = other.ISRatioTable_PolChack;
				ISRDC = other.ISRDC;
				ISCoreInfo = other.ISCoreInfo;
				RL = other.RL;
				VExc_For_Calc_IPrimary = other.VExc_For_Calc_IPrimary;
				IExc_For_Calc_IPrimary = other.IExc_For_Calc_IPrimary;
				VexAct = other.VexAct;
                DemagnetizeTime = other.DemagnetizeTime;
                DemagnetizeVoltage = other.DemagnetizeVoltage;
				IexAct = other.IexAct;
				NTurn = other.NTurn;
				RDC = other.RDC;
				RDC_Temperature = other.RDC_Temperature;
				Lm = other.Lm;
				RatioPrim = other.RatioPrim;
				RatioSec = other.RatioSec;
				RatioDev = other.RatioDev;
				RCF = other.RCF;
				Phase = other.Phase;
				Composite = other.Composite;
				Polarity = other.Polarity;
				LS = other.LS;
				TS = other.TS;
				Kr = other.Kr;
				CurrentMeasurmentModes = other.CurrentMeasurmentModes;
                DeexitationTime_Or_StepTime = other.DeexitationTime_Or_StepTime;
				TimeTest_Or_ResTime = other.TimeTest_Or_ResTime;
                StepNumber = other.StepNumber;
                VExcTime = other.VExcTime;
                Calc_Vexc_Nominal = other.Calc_Vexc_Nominal;
				Assessment_Class = other.Assessment_Class;
				Assessment_FS = other.Assessment_FS;
				DontChangeHardwareSettings = other.DontChangeHardwareSettings;
				Assess_Excitation = other.Assess_Excitation;
				Exc_ActRct = other.Exc_ActRct;
				EquivalentVMax = other.EquivalentVMax;
				CorrectionFactor = other.CorrectionFactor;
				K1 = other.K1;
				K2 = other.K2;
				X = other.X;
				Re = other.Re;
				PolAssess = other.PolAssess;
				ExtraData = other.ExtraData;
				DtblExtraData = Utilities.Clone(other.DtblExtraData,true);

			}

            public XRioDataContainer XRioData{ get; set; }
			public HardwareConfiguration HardwareData{ get; set; }
			public GlobalSetting GlobalSetting { get; set; }
            /// <summary>
            /// Must be non-null before TestState is read, since its getter dereferences it.
            /// </summary>
            public CT_TestObject TestObject{ get; set; }
			public double CorrectionFactor {get; set; }
			public string Assessment_Class{ get; set; }
			public string Assessment_FS{ get; set; }
			/// <summary>
			/// Candidate limit voltage for TestState. It counts only while it is at most 320 V and
			/// the test and object frequencies match; otherwise Calc_Vexc_Nominal is used.
			/// </summary>
			public double Calc_Vexc_with_Vmax320 {get; set; }
			public double DemagnetizeTime {get; set; }
			public double DemagnetizeVoltage{ get; set; }
            public bool Demagnetize{ get; set; }
			public bool ISRatioTable{ get; set; }
			public bool ISRatioTable_Calibration{ get; set; }
			public bool ISRatioTable_PolChack{ get; set; }
			public bool CalcFromTestObject{ get; set; }
			public double Exc_Frequency_Test{ get; set; }
            public double VMax{ get; set; }
			public double DeexitationTime_Or_StepTime {get; set; }
			public double TimeTest_Or_ResTime{ get; set; }
		    public int StepNumber{ get; set; }
			public CTEXCtMeasurmentModes CurrentMeasurmentModes{ get; set; }
			/// <summary>
			/// Measured excitation voltage that TestState compares against the selected limit.
			/// </summary>
			public double VexAct { get; set; }
			public double IexAct { get; set; }
			public double NTurn { get; set; }
			public double RDC { get; set; }
			public double RDC_Temperature { get; set; }
			public bool ISRDC { get; set; }
			public double Lm { get; set; }
			public double RatioPrim { get; set; }
			public double RatioSec { get; set; }
			public double RatioDev { get; set; }
			public double RCF { get; set; }
			public double Phase { get; set; }
			public double Composite { get; set; }
			public string Polarity { get; set; }
            public double LS { get; set; }
            public double TS { get; set; }
            public double Kr { get; set; }
            public double VExc_For_Calc_IPrimary { get; set; }
            public double IExc_For_Calc_IPrimary { get; set; }
			public double RL { get; set; }
			public double CTR{get; set; }
			public double CTRUser{get; set; }
			public double IPrim_for_Saturation_CT{ get; set; }
		    public double VExcTime{ get; set; }
            /// <summary>
            /// Fallback limit voltage for TestState, used when Calc_Vexc_with_Vmax320 exceeds 320 V
            /// or the frequencies differ.
            /// </summary>
            public double Calc_Vexc_Nominal {get; set; }
			public PolAssessment Assess_Excitation{ get; set; }
			public double Exc_ActRct{ get; set; }
			public double EquivalentVMax{ get; set; } //area
			public bool ExtraData{ get; set; }
			/// <summary>
			/// Five object-typed columns; each row keeps its ExtraDataResult in colObject next to
			/// the Name, Voltage, Current and Dev members placed in their own columns.
			/// </summary>
			public DataTable DtblExtraData{ get; set; }

            public bool ISCoreInfo { get; set; }
            public double K1 { get; set; }
            public double K2 { get; set; }
            public double X { get; set; }
            public double Re { get; set; }
            public PolAssessment PolAssess { get; set; }

			public List<ErrorWarning> ErrorWarnings { get; set; }

			/// <summary>
			/// return the final result of excitation test
			/// </summary>
		    public TestState TestState
		    {
		        // Picks the limit voltage first, then applies the core-type rule. Example: a
		        // Protection core with Calc_Vexc_with_Vmax320 = 250 V, both frequencies 50 Hz and
		        // VexAct = 260 V passes because 260 ≥ 250. If Calc_Vexc_with_Vmax320 were 400 V,
		        // Calc_Vexc_Nominal would be the limit instead.
		        get
		        {

					double Vexc;
					// The frequency check is exact double equality, so 50 and 50.0001 count as
					// different and force the nominal limit.
					if (Calc_Vexc_with_Vmax320 <= 320.0 && Exc_Frequency_Test == TestObject.Frequency_TestObject)
					{
						Vexc = Calc_Vexc_with_Vmax320;
					}
					else
					{
						Vexc = Calc_Vexc_Nominal;
					}


                    switch (TestObject.CoreType)
                    {
                        // A measuring core passes when its measured excitation voltage stays at or
                        // below the limit.
                        case CoreTypes.Measuring:
                            if (VexAct <= Vexc)
                                return TestState.Passed;
                            else
                                return TestState.Failed;
                            
                        // A protection core passes in the opposite case, when the measured voltage
                        // reaches at least the limit.
                        case CoreTypes.Protection:
                            if (VexAct >= Vexc)
                                return TestState.Passed;
                            else
                                return TestState.Failed;
                            
                        // Any other core type is reported as not tested rather than failed.
                        default:
                            return TestState.Not_Tested;
                            
                    }
                }
		    }

            public bool DontChangeHardwareSettings { get; set; }


            #region Implement of Members

	        /// <summary>
	        /// Replaces any existing table with a new one that has fixed columns and three rows in
	        /// this order: Uk, UK_110, Custom.
	        /// </summary>
	        public void InitDtblExtraData()
			{
				DtblExtraData = new DataTable();
				DtblExtraData.Columns.Add(CTExctExtraDataColumn.colName.ToString(), typeof(object));
				DtblExtraData.Columns.Add(CTExctExtraDataColumn.colVoltage.ToString(), typeof(object));
				DtblExtraData.Columns.Add(CTExctExtraDataColumn.colCurrent.ToString(), typeof(object));
				DtblExtraData.Columns.Add(CTExctExtraDataColumn.colDev.ToString(), typeof(object));
				DtblExtraData.Columns.Add(CTExctExtraDataColumn.colObject.ToString(), typeof(object));

				// The nested initialiser sets SText on the Name object that the ExtraDataResult
				// constructor already created; it does not replace that object.
				var data = new ExtraDataResult(XRioData,HardwareData,GlobalSetting)
				{
					Name =
					{
						SText =
							CTExctExtraDataRows.Uk.GetDescription()
					}
				};
				AddNewRowToDtblExtraData(data);

				var data1 = new ExtraDataResult(XRioData,HardwareData,GlobalSetting)
				{
					Name =
					{
						SText =
							CTExctExtraDataRows.UK_110.GetDescription()
					}
				};
				AddNewRowToDtblExtraData(data1);

				var data2 = new ExtraDataResult(XRioData,HardwareData,GlobalSetting)
				{
					Name =
					{
						SText = CTExctExtraDataRows.Custom.GetDescription()
					},
					Voltage = { ReadOnly = false }
				};
				AddNewRowToDtblExtraData(data2);
			}

			/// <summary>
			/// Requires DtblExtraData to exist with the five columns from InitDtblExtraData. NewRow
			/// only creates a row with the table's schema, and Rows.Add is what attaches it.
			/// </summary>
			private void AddNewRowToDtblExtraData(ExtraDataResult data)
			{
				var newrow = DtblExtraData.NewRow();
				newrow[CTExctExtraDataColumn.colName.ToString()] = data.Name;
				newrow[CTExctExtraDataColumn.colVoltage.ToString()] = data.Voltage;
				newrow[CTExctExtraDataColumn.colCurrent.ToString()] = data.Current;
				newrow[CTExctExtraDataColumn.colDev.ToString()] = data.Dev;
				newrow[CTExctExtraDataColumn.colObject.ToString()] = data;

				DtblExtraData.Rows.Add(newrow);
			}
			
			/// <summary>
			/// Empties the list in place and does nothing when it is null.
			/// </summary>
			public void ClearErrors()
			{
                ErrorWarnings?.Clear();
			}
			#endregion

            #region ICloneable Members

            /// <summary>
            /// Returns a copy built by the copy constructor, so it keeps pointing at the same
            /// TestObject as this instance.
            /// </summary>
            public object Clone()
            {
                return new CT_ExcitationTest(this);
            }

            #endregion

		}
		// ReSharper restore InconsistentNaming


		#endregion
	}
}

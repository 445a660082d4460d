/*
 * Groups one transformer's full test set into one object that can be copied and written out as
 * XML: the device description and each test type. The main constructor builds every part from the
 * same data container, hardware settings and global settings. It creates the device description
 * first and hands it to most test parts, so they all refer to one shared instance. Cloning
 * rebuilds the set, then swaps each part for a clone of the source's part and relinks the clones
 * to the new device description. GetXml walks the same parts and nests each one's XML under a
 * named element.
 */
using QuareLia.Interfaces;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Includes all properties and methods for a transformer test
    /// </summary>
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Like HardwareData and GlobalSetting, this is passed by reference to the parts built
        /// below and is shared, not copied, by the copy constructor.
        /// </summary>
        public XRioDataContainer XRioData { get; set; }

        public HardwareConfiguration HardwareData { get; set; }

        public GlobalSetting GlobalSetting { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Selects the active test; Step reads it together with TestObject.SinglePhase.
        /// </summary>
        public TransformerTestTypes TransTestType { get; set; }

        public Transformer_TestObject TestObject { get; set; }

        public Transformer_WindingResistance WindingResistance { get; set; }

        public Transformer_VectorGroup_TurnRatio_NoLoadTest TTR { get; set; }

        public Transformer_MagneticBalance MagneticBalance { get; set; }

        public Transformer_Demagnetize Demagnetize { get; set; }

        public Transformer_UK UKPercent { get; set; }

        public Transformer_ContinuityTapChanger ContinuityTapChanger { get; set; }

        public MeggerTest Megger { get; set; }

        public Transformer_VectorGroupCheck VectorGroupCheck { get; set; }

        public TransformerTest(XRioDataContainer xRioData,
            HardwareConfiguration hardwareData,
            GlobalSetting globalSetting)
        {
            this.XRioData = xRioData;
            this.HardwareData = hardwareData;
            this.GlobalSetting = globalSetting;
            this.ErrorWarnings = new List<ErrorWarning>();

            // A new set starts on the winding resistance test, and the copy constructor overwrites
            // this with the source's value.
            TransTestType = TransformerTestTypes.WindingResistance;
            // Built first because most parts below take it as an argument, so they all refer to
            // this one instance.
            TestObject = new Transformer_TestObject(XRioData, HardwareData, GlobalSetting);
            WindingResistance = new Transformer_WindingResistance(XRioData, HardwareData, GlobalSetting, TestObject, true);
            TTR = new Transformer_VectorGroup_TurnRatio_NoLoadTest(XRioData, HardwareData, GlobalSetting, TestObject, true);
            // Must come after TTR, which it receives as a reference.
            MagneticBalance = new Transformer_MagneticBalance(XRioData, HardwareData, GlobalSetting, TestObject, TTR, true);
            Demagnetize = new Transformer_Demagnetize(XRioData, HardwareData, GlobalSetting, TestObject);
            UKPercent = new Transformer_UK(XRioData, HardwareData, GlobalSetting, TestObject);
            ContinuityTapChanger = new Transformer_ContinuityTapChanger(XRioData, HardwareData, GlobalSetting, TestObject);
            // Megger is the only test built without TestObject.
            Megger = new MeggerTest(XRioData, HardwareData, GlobalSetting);
            VectorGroupCheck = new Transformer_VectorGroupCheck(XRioData, HardwareData, GlobalSetting, TestObject);
            SetTTRVoltageCalc();
        }

        /// <summary>
        /// Runs the main constructor first, so every part exists before it is disposed and replaced
        /// by a clone of the matching part of other.
        /// </summary>
        public TransformerTest(TransformerTest other) : this(other.XRioData,
                other.HardwareData,
                other.GlobalSetting)
        {
            this.XRioData = other.XRioData;
            this.HardwareData = other.HardwareData;
            this.GlobalSetting = other.GlobalSetting;
            this.ErrorWarnings?.Clear();
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            this.TransTestType = other.TransTestType;

            // Each part the chained constructor just built is disposed before it is replaced.
            this.TestObject?.Dispose();
            // Each sub-test is cloned from other on its own and then pointed at this clone's
            // TestObject, and MagneticBalance at this clone's TTR, the way the main constructor
            // links them.
            this.TestObject = (Transformer_TestObject)other.TestObject.Clone();

            this.WindingResistance?.Dispose();
            this.WindingResistance = (Transformer_WindingResistance)other.WindingResistance.Clone();
            this.WindingResistance.TestObject = this.TestObject;

            this.UKPercent?.Dispose();
            this.UKPercent = (Transformer_UK)other.UKPercent.Clone();
            this.UKPercent.TestObject = this.TestObject;

            this.TTR?.Dispose();
            this.TTR = (Transformer_VectorGroup_TurnRatio_NoLoadTest)other.TTR.Clone();
            this.TTR.TestObject = this.TestObject;

            this.MagneticBalance?.Dispose();
            this.MagneticBalance = (Transformer_MagneticBalance)other.MagneticBalance.Clone();
            this.MagneticBalance.TestObject = this.TestObject;
            this.MagneticBalance.TransTTR = this.TTR;

            this.Demagnetize?.Dispose();
            this.Demagnetize = (Transformer_Demagnetize)other.Demagnetize.Clone();
            this.Demagnetize.TestObject = this.TestObject;

            this.ContinuityTapChanger?.Dispose();
            this.ContinuityTapChanger = (Transformer_ContinuityTapChanger)other.ContinuityTapChanger.Clone();
            this.ContinuityTapChanger.TestObject = this.TestObject;

            this.Megger?.Dispose();
            // No relinking follows, matching the main constructor, which gives Megger no
            // TestObject.
            this.Megger = (MeggerTest)other.Megger.Clone();

            this.VectorGroupCheck?.Dispose();
            this.VectorGroupCheck = (Transformer_VectorGroupCheck)other.VectorGroupCheck.Clone();
            this.VectorGroupCheck.TestObject = this.TestObject;
        }

        /// <summary>
        /// Gives 3 only when the active test is UkPercent or TurnsRatioAndVectorGroup on a
        /// transformer that is not single-phase, and 1 otherwise. For example,
        /// TurnsRatioAndVectorGroup with SinglePhase false gives 3, the same test with SinglePhase
        /// true gives 1, and WindingResistance gives 1 either way. For the first two test types it
        /// reads TestObject, which must then be set.
        /// </summary>
        public int Step
        {
            get
            {
                if ((TransTestType == TransformerTestTypes.UkPercent && !this.TestObject.SinglePhase)
                    || (TransTestType == TransformerTestTypes.TurnsRatioAndVectorGroup && !this.TestObject.SinglePhase))
                {
                    return 3;
                }
                return 1;
            }
        }

        /// <summary>
        /// The copy shares XRioData, HardwareData and GlobalSetting with this instance, while the
        /// device description and each test part come from their own Clone methods.
        /// </summary>
        public object Clone()
        {
            return new TransformerTest(this);
        }

        /// <summary>
        /// Each part's XML sits one level down inside an element named for that part. The elements
        /// appear in the order of the Add calls, so UKPercent comes before WindingResistanceTest,
        /// unlike the property order.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xmlReport = new XElement(XName.Get("TransformerTest"));

            // XElement writes the enum as its member name, for example WindingResistance for a new
            // instance.
            xmlReport.Add(new XElement(XName.Get("TransTestType"), TransTestType));
            xmlReport.Add(new XElement(XName.Get("TestObject"), TestObject.GetXml()));
            xmlReport.Add(new XElement(XName.Get("UKPercent"), UKPercent.GetXml()));
            xmlReport.Add(new XElement(XName.Get("WindingResistanceTest"), WindingResistance.GetXml()));
            xmlReport.Add(new XElement(XName.Get("TTRTest"), TTR.GetXml()));
            xmlReport.Add(new XElement(XName.Get("MagneticBalanceTest"), MagneticBalance.GetXml()));
            xmlReport.Add(new XElement(XName.Get("Demagnetize"), Demagnetize.GetXml()));
            xmlReport.Add(new XElement(XName.Get("ContinuityTapChanger"), ContinuityTapChanger.GetXml()));
            xmlReport.Add(new XElement(XName.Get("Megger"), Megger.GetXml()));
            xmlReport.Add(new XElement(XName.Get("VectorGroupCheck"), VectorGroupCheck.GetXml()));

            return xmlReport;
        }
    }
}

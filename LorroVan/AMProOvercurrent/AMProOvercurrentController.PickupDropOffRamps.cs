/*
 * Builds a three-frame pickup/drop-off ramp sequence for one overcurrent test point: a prefault
 * frame, a pickup ramp frame and a drop-off ramp frame. UpdatePDTest runs the shared test through
 * UpdateTest at five settings of the ramped quantity, which is either current magnitude or
 * directional angle, and snapshots the generated fragment after each one. From those snapshots it
 * derives start, end and per-step delta fragments, which are kept in cached fields reused across
 * calls. These fragments fill frame1 and frame2, which get space-key or binary-input triggers. All
 * three frames are then stored in the test point's FrameInfoList.
 */
using System;

using LorroVan.General;
using LorroVan.Medium;


using QuareLia;
using QuareLia.DataManager;
using QuareLia.Arithmetic;

namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController
    {
        /// <summary>
        /// Fragment generated at ip.StartVar; it becomes frame1.FragMain, the first state of the
        /// pickup ramp.
        /// </summary>
        _BaseFrag fragPickupStartKomak;
        /// <summary>
        /// Fragment generated at ip.EndPickup. It is both frame1.FragFinal and frame2.FragMain, so
        /// any ±360 phase shift applied to it in angle mode affects both ramps.
        /// </summary>
        _BaseFrag fragPickupEndOrDropOffStartKomak;
        /// <summary>
        /// Fragment generated at ip.EndDropOff; it becomes frame2.FragFinal.
        /// </summary>
        _BaseFrag fragDropOffEndKomak;
        /// <summary>
        /// Per-step change of the pickup ramp, computed as the first probe minus the start
        /// snapshot; it is copied into frame1.FragDelta after its RampTime is set from
        /// DeltaTPickup.
        /// </summary>
        _BaseFrag fragDeltaPickupKomak;
        /// <summary>
        /// Per-step change of the drop-off ramp, computed as the second probe minus the EndPickup
        /// snapshot; it is copied into frame2.FragDelta after its RampTime is set from
        /// DeltaTDropOff.
        /// </summary>
        _BaseFrag fragDeltaDropoffKomak;
        /// <summary>
        /// All-zero fragment used for FragReset, FragCopy and FragOffset of both ramp frames; this
        /// method never writes to it after creating it.
        /// </summary>
        _BaseFrag emptyFragKomak;
        /// <summary>
        /// Snapshot taken one DeltaVar step from StartVar toward EndPickup; it is read only to
        /// compute fragDeltaPickupKomak.
        /// </summary>
        _BaseFrag Komak_For_Calculate_Delta_Pickup;
        /// <summary>
        /// Snapshot taken one DeltaVar step from EndPickup back toward StartVar; it is read only to
        /// compute fragDeltaDropoffKomak.
        /// </summary>
        _BaseFrag Komak_For_Calculate_Delta_Dropoff;
        /// <summary>
        /// Rebuilds the ramp frames for one pickup/drop-off test point and returns that point. tpe
        /// must be an OvercurrentPickupDropoff, because the cast result ip is dereferenced with no
        /// null check. Every UpdateTest call changes test, so test ends in the state of the last
        /// call, which uses the EndDropOff setting.
        /// </summary>
        OvercurrentPickupDropoff UpdatePDTest(_Test test, BasePickUpDropOff tpe)
        {
            OvercurrentPickupDropoff ip;

            ip = tpe as OvercurrentPickupDropoff;
            // This holds the test settings that are varied step by step. Each change is pushed
            // through UpdateTest, and the resulting fragment is read back from
            // test.FrameList[1].
            OvercurrentTestPointElement testOptNew = new OvercurrentTestPointElement(XRioData, HardwareData, GlobalSetting);
            // FaultType is the only setting taken from tpe here; ITest and DirectionalAngle are
            // assigned inside each case below.
            testOptNew.FaultType = tpe.FaultType;

            // Each cached fragment is created on the first call with amplitude, phase and
            // frequency zeroed on all twelve channels (Va, Vb, Ia, Ib, three each). Later calls
            // reuse the same objects and overwrite only the values that each case assigns or
            // copies in.
            if (fragPickupStartKomak == null)
            {
                fragPickupStartKomak = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                fragPickupStartKomak.Va1AmplitudeDoub = fragPickupStartKomak.Va2AmplitudeDoub = fragPickupStartKomak.Va3AmplitudeDoub = fragPickupStartKomak.Vb1AmplitudeDoub = fragPickupStartKomak.Vb2AmplitudeDoub = fragPickupStartKomak.Vb3AmplitudeDoub = fragPickupStartKomak.Ia1AmplitudeDoub = fragPickupStartKomak.Ia2AmplitudeDoub = fragPickupStartKomak.Ia3AmplitudeDoub = fragPickupStartKomak.Ib1AmplitudeDoub = fragPickupStartKomak.Ib2AmplitudeDoub = fragPickupStartKomak.Ib3AmplitudeDoub = 0;
                fragPickupStartKomak.Va1PhaseDoub = fragPickupStartKomak.Va2PhaseDoub = fragPickupStartKomak.Va3PhaseDoub = fragPickupStartKomak.Vb1PhaseDoub = fragPickupStartKomak.Vb2PhaseDoub = fragPickupStartKomak.Vb3PhaseDoub = fragPickupStartKomak.Ia1PhaseDoub = fragPickupStartKomak.Ia2PhaseDoub = fragPickupStartKomak.Ia3PhaseDoub = fragPickupStartKomak.Ib1PhaseDoub = fragPickupStartKomak.Ib2PhaseDoub = fragPickupStartKomak.Ib3PhaseDoub = 0;
                fragPickupStartKomak.Va1FrequencyDoub = fragPickupStartKomak.Va2FrequencyDoub = fragPickupStartKomak.Va3FrequencyDoub = fragPickupStartKomak.Vb1FrequencyDoub = fragPickupStartKomak.Vb2FrequencyDoub = fragPickupStartKomak.Vb3FrequencyDoub = fragPickupStartKomak.Ia1FrequencyDoub = fragPickupStartKomak.Ia2FrequencyDoub = fragPickupStartKomak.Ia3FrequencyDoub = fragPickupStartKomak.Ib1FrequencyDoub = fragPickupStartKomak.Ib2FrequencyDoub = fragPickupStartKomak.Ib3FrequencyDoub = 0;
            }
            if (fragPickupEndOrDropOffStartKomak == null)
            {
                fragPickupEndOrDropOffStartKomak = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                fragPickupEndOrDropOffStartKomak.Va1AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Va2AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Va3AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Vb1AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Vb2AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Vb3AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Ia1AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Ia2AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Ia3AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Ib1AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Ib2AmplitudeDoub = fragPickupEndOrDropOffStartKomak.Ib3AmplitudeDoub = 0;
                fragPickupEndOrDropOffStartKomak.Va1PhaseDoub = fragPickupEndOrDropOffStartKomak.Va2PhaseDoub = fragPickupEndOrDropOffStartKomak.Va3PhaseDoub = fragPickupEndOrDropOffStartKomak.Vb1PhaseDoub = fragPickupEndOrDropOffStartKomak.Vb2PhaseDoub = fragPickupEndOrDropOffStartKomak.Vb3PhaseDoub = fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub = fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub = fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub = fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub = fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub = fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub = 0;
                fragPickupEndOrDropOffStartKomak.Va1FrequencyDoub = fragPickupEndOrDropOffStartKomak.Va2FrequencyDoub = fragPickupEndOrDropOffStartKomak.Va3FrequencyDoub = fragPickupEndOrDropOffStartKomak.Vb1FrequencyDoub = fragPickupEndOrDropOffStartKomak.Vb2FrequencyDoub = fragPickupEndOrDropOffStartKomak.Vb3FrequencyDoub = fragPickupEndOrDropOffStartKomak.Ia1FrequencyDoub = fragPickupEndOrDropOffStartKomak.Ia2FrequencyDoub = fragPickupEndOrDropOffStartKomak.Ia3FrequencyDoub = fragPickupEndOrDropOffStartKomak.Ib1FrequencyDoub = fragPickupEndOrDropOffStartKomak.Ib2FrequencyDoub = fragPickupEndOrDropOffStartKomak.Ib3FrequencyDoub = 0;
            }
            if (fragDropOffEndKomak == null)
            {
                fragDropOffEndKomak = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                fragDropOffEndKomak.Va1AmplitudeDoub = fragDropOffEndKomak.Va2AmplitudeDoub = fragDropOffEndKomak.Va3AmplitudeDoub = fragDropOffEndKomak.Vb1AmplitudeDoub = fragDropOffEndKomak.Vb2AmplitudeDoub = fragDropOffEndKomak.Vb3AmplitudeDoub = fragDropOffEndKomak.Ia1AmplitudeDoub = fragDropOffEndKomak.Ia2AmplitudeDoub = fragDropOffEndKomak.Ia3AmplitudeDoub = fragDropOffEndKomak.Ib1AmplitudeDoub = fragDropOffEndKomak.Ib2AmplitudeDoub = fragDropOffEndKomak.Ib3AmplitudeDoub = 0;
                fragDropOffEndKomak.Va1PhaseDoub = fragDropOffEndKomak.Va2PhaseDoub = fragDropOffEndKomak.Va3PhaseDoub = fragDropOffEndKomak.Vb1PhaseDoub = fragDropOffEndKomak.Vb2PhaseDoub = fragDropOffEndKomak.Vb3PhaseDoub = fragDropOffEndKomak.Ia1PhaseDoub = fragDropOffEndKomak.Ia2PhaseDoub = fragDropOffEndKomak.Ia3PhaseDoub = fragDropOffEndKomak.Ib1PhaseDoub = fragDropOffEndKomak.Ib2PhaseDoub = fragDropOffEndKomak.Ib3PhaseDoub = 0;
                fragDropOffEndKomak.Va1FrequencyDoub = fragDropOffEndKomak.Va2FrequencyDoub = fragDropOffEndKomak.Va3FrequencyDoub = fragDropOffEndKomak.Vb1FrequencyDoub = fragDropOffEndKomak.Vb2FrequencyDoub = fragDropOffEndKomak.Vb3FrequencyDoub = fragDropOffEndKomak.Ia1FrequencyDoub = fragDropOffEndKomak.Ia2FrequencyDoub = fragDropOffEndKomak.Ia3FrequencyDoub = fragDropOffEndKomak.Ib1FrequencyDoub = fragDropOffEndKomak.Ib2FrequencyDoub = fragDropOffEndKomak.Ib3FrequencyDoub = 0;
            }
            if (fragDeltaPickupKomak == null)
            {
                fragDeltaPickupKomak = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                fragDeltaPickupKomak.Va1AmplitudeDoub = fragDeltaPickupKomak.Va2AmplitudeDoub = fragDeltaPickupKomak.Va3AmplitudeDoub = fragDeltaPickupKomak.Vb1AmplitudeDoub = fragDeltaPickupKomak.Vb2AmplitudeDoub = fragDeltaPickupKomak.Vb3AmplitudeDoub = fragDeltaPickupKomak.Ia1AmplitudeDoub = fragDeltaPickupKomak.Ia2AmplitudeDoub = fragDeltaPickupKomak.Ia3AmplitudeDoub = fragDeltaPickupKomak.Ib1AmplitudeDoub = fragDeltaPickupKomak.Ib2AmplitudeDoub = fragDeltaPickupKomak.Ib3AmplitudeDoub = 0;
                fragDeltaPickupKomak.Va1PhaseDoub = fragDeltaPickupKomak.Va2PhaseDoub = fragDeltaPickupKomak.Va3PhaseDoub = fragDeltaPickupKomak.Vb1PhaseDoub = fragDeltaPickupKomak.Vb2PhaseDoub = fragDeltaPickupKomak.Vb3PhaseDoub = fragDeltaPickupKomak.Ia1PhaseDoub = fragDeltaPickupKomak.Ia2PhaseDoub = fragDeltaPickupKomak.Ia3PhaseDoub = fragDeltaPickupKomak.Ib1PhaseDoub = fragDeltaPickupKomak.Ib2PhaseDoub = fragDeltaPickupKomak.Ib3PhaseDoub = 0;
                fragDeltaPickupKomak.Va1FrequencyDoub = fragDeltaPickupKomak.Va2FrequencyDoub = fragDeltaPickupKomak.Va3FrequencyDoub = fragDeltaPickupKomak.Vb1FrequencyDoub = fragDeltaPickupKomak.Vb2FrequencyDoub = fragDeltaPickupKomak.Vb3FrequencyDoub = fragDeltaPickupKomak.Ia1FrequencyDoub = fragDeltaPickupKomak.Ia2FrequencyDoub = fragDeltaPickupKomak.Ia3FrequencyDoub = fragDeltaPickupKomak.Ib1FrequencyDoub = fragDeltaPickupKomak.Ib2FrequencyDoub = fragDeltaPickupKomak.Ib3FrequencyDoub = 0;
            }
            if (fragDeltaDropoffKomak == null)
            {
                fragDeltaDropoffKomak = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                fragDeltaDropoffKomak.Va1AmplitudeDoub = fragDeltaDropoffKomak.Va2AmplitudeDoub = fragDeltaDropoffKomak.Va3AmplitudeDoub = fragDeltaDropoffKomak.Vb1AmplitudeDoub = fragDeltaDropoffKomak.Vb2AmplitudeDoub = fragDeltaDropoffKomak.Vb3AmplitudeDoub = fragDeltaDropoffKomak.Ia1AmplitudeDoub = fragDeltaDropoffKomak.Ia2AmplitudeDoub = fragDeltaDropoffKomak.Ia3AmplitudeDoub = fragDeltaDropoffKomak.Ib1AmplitudeDoub = fragDeltaDropoffKomak.Ib2AmplitudeDoub = fragDeltaDropoffKomak.Ib3AmplitudeDoub = 0;
                fragDeltaDropoffKomak.Va1PhaseDoub = fragDeltaDropoffKomak.Va2PhaseDoub = fragDeltaDropoffKomak.Va3PhaseDoub = fragDeltaDropoffKomak.Vb1PhaseDoub = fragDeltaDropoffKomak.Vb2PhaseDoub = fragDeltaDropoffKomak.Vb3PhaseDoub = fragDeltaDropoffKomak.Ia1PhaseDoub = fragDeltaDropoffKomak.Ia2PhaseDoub = fragDeltaDropoffKomak.Ia3PhaseDoub = fragDeltaDropoffKomak.Ib1PhaseDoub = fragDeltaDropoffKomak.Ib2PhaseDoub = fragDeltaDropoffKomak.Ib3PhaseDoub = 0;
                fragDeltaDropoffKomak.Va1FrequencyDoub = fragDeltaDropoffKomak.Va2FrequencyDoub = fragDeltaDropoffKomak.Va3FrequencyDoub = fragDeltaDropoffKomak.Vb1FrequencyDoub = fragDeltaDropoffKomak.Vb2FrequencyDoub = fragDeltaDropoffKomak.Vb3FrequencyDoub = fragDeltaDropoffKomak.Ia1FrequencyDoub = fragDeltaDropoffKomak.Ia2FrequencyDoub = fragDeltaDropoffKomak.Ia3FrequencyDoub = fragDeltaDropoffKomak.Ib1FrequencyDoub = fragDeltaDropoffKomak.Ib2FrequencyDoub = fragDeltaDropoffKomak.Ib3FrequencyDoub = 0;
            }
            // Nothing in this method assigns emptyFragKomak after this block, so it keeps these
            // zeros on every call.
            if (emptyFragKomak == null)
            {
                emptyFragKomak = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                emptyFragKomak.Va1AmplitudeDoub = emptyFragKomak.Va2AmplitudeDoub = emptyFragKomak.Va3AmplitudeDoub = emptyFragKomak.Vb1AmplitudeDoub = emptyFragKomak.Vb2AmplitudeDoub = emptyFragKomak.Vb3AmplitudeDoub = emptyFragKomak.Ia1AmplitudeDoub = emptyFragKomak.Ia2AmplitudeDoub = emptyFragKomak.Ia3AmplitudeDoub = emptyFragKomak.Ib1AmplitudeDoub = emptyFragKomak.Ib2AmplitudeDoub = emptyFragKomak.Ib3AmplitudeDoub = 0;
                emptyFragKomak.Va1PhaseDoub = emptyFragKomak.Va2PhaseDoub = emptyFragKomak.Va3PhaseDoub = emptyFragKomak.Vb1PhaseDoub = emptyFragKomak.Vb2PhaseDoub = emptyFragKomak.Vb3PhaseDoub = emptyFragKomak.Ia1PhaseDoub = emptyFragKomak.Ia2PhaseDoub = emptyFragKomak.Ia3PhaseDoub = emptyFragKomak.Ib1PhaseDoub = emptyFragKomak.Ib2PhaseDoub = emptyFragKomak.Ib3PhaseDoub = 0;
                emptyFragKomak.Va1FrequencyDoub = emptyFragKomak.Va2FrequencyDoub = emptyFragKomak.Va3FrequencyDoub = emptyFragKomak.Vb1FrequencyDoub = emptyFragKomak.Vb2FrequencyDoub = emptyFragKomak.Vb3FrequencyDoub = emptyFragKomak.Ia1FrequencyDoub = emptyFragKomak.Ia2FrequencyDoub = emptyFragKomak.Ia3FrequencyDoub = emptyFragKomak.Ib1FrequencyDoub = emptyFragKomak.Ib2FrequencyDoub = emptyFragKomak.Ib3FrequencyDoub = 0;
            }
            if (Komak_For_Calculate_Delta_Pickup == null)
            {
                Komak_For_Calculate_Delta_Pickup = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                Komak_For_Calculate_Delta_Pickup.Va1AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Va2AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Va3AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Vb1AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Vb2AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Vb3AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Ia1AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Ia2AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Ia3AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Ib1AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Ib2AmplitudeDoub = Komak_For_Calculate_Delta_Pickup.Ib3AmplitudeDoub = 0;
                Komak_For_Calculate_Delta_Pickup.Va1PhaseDoub = Komak_For_Calculate_Delta_Pickup.Va2PhaseDoub = Komak_For_Calculate_Delta_Pickup.Va3PhaseDoub = Komak_For_Calculate_Delta_Pickup.Vb1PhaseDoub = Komak_For_Calculate_Delta_Pickup.Vb2PhaseDoub = Komak_For_Calculate_Delta_Pickup.Vb3PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ia1PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ia2PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ia3PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ib1PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ib2PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ib3PhaseDoub = 0;
                Komak_For_Calculate_Delta_Pickup.Va1FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Va2FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Va3FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Vb1FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Vb2FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Vb3FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Ia1FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Ia2FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Ia3FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Ib1FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Ib2FrequencyDoub = Komak_For_Calculate_Delta_Pickup.Ib3FrequencyDoub = 0;
            }
            if (Komak_For_Calculate_Delta_Dropoff == null)
            {
                Komak_For_Calculate_Delta_Dropoff = new _BaseFrag(XRioData, HardwareData, GlobalSetting, false);
                Komak_For_Calculate_Delta_Dropoff.Va1AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Va2AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Va3AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Vb1AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Vb2AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Vb3AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Ia1AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Ia2AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Ia3AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Ib1AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Ib2AmplitudeDoub = Komak_For_Calculate_Delta_Dropoff.Ib3AmplitudeDoub = 0;
                Komak_For_Calculate_Delta_Dropoff.Va1PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Va2PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Va3PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Vb1PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Vb2PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Vb3PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ia1PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ia2PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ia3PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ib1PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ib2PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ib3PhaseDoub = 0;
                Komak_For_Calculate_Delta_Dropoff.Va1FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Va2FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Va3FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Vb1FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Vb2FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Vb3FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Ia1FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Ia2FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Ia3FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Ib1FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Ib2FrequencyDoub = Komak_For_Calculate_Delta_Dropoff.Ib3FrequencyDoub = 0;
            }

            // Both delta fragments are flagged on every call, before the switch, so the flag is
            // set whichever branch runs.
            fragDeltaPickupKomak.IsRampOrQuickMidFrag = true;
            fragDeltaDropoffKomak.IsRampOrQuickMidFrag = true;
            // Only Current and Angle are handled. For any other TargetType, no snapshot or delta
            // is refreshed, and the frames below are built from whatever the cached fragments
            // hold: values from the previous call, or zeros on the first call.
            switch (ip.TargetType)
            {
                // Current mode holds the directional angle at ip.DirectionalAngle and steps ITest
                // through StartVar, a start probe, EndPickup, an end probe and EndDropOff.
                case PDTargetTypes.Current:
                    testOptNew.DirectionalAngle.Value = ip.DirectionalAngle.Value;
                    testOptNew.ITest.Value = ip.StartVar.Value;
                    // UpdateTest writes into test, and the result is read straight back from
                    // FrameList[1].FragMain. Each Copy must follow its own update before ITest
                    // changes again, or the snapshot captures the wrong point.
                    UpdateTest(test, testOptNew, null);
                    fragPickupStartKomak.Copy(test.FrameList[1].FragMain, true, true); // ---> start pickup

                    // The sign chooses the direction from StartVar toward EndPickup. For example,
                    // StartVar 2, EndPickup 5 and DeltaVar 0.1 give 2.1, while StartVar 5 and
                    // EndPickup 2 give 4.9. When StartVar equals EndPickup the sign is +1.
                    testOptNew.ITest.Value = ip.StartVar.Value + (ip.StartVar.Value > ip.EndPickup.Value ? -1 : 1) * ip.DeltaVar.Value;
                    UpdateTest(test, testOptNew, null);
                    Komak_For_Calculate_Delta_Pickup.Copy(test.FrameList[1].FragMain, true, true); // ---> start pickup + mizane tagheer

                    // The EndPickup snapshot is shared by both ramps, as the end of pickup and the
                    // start of drop-off.
                    testOptNew.ITest.Value = ip.EndPickup.Value;
                    UpdateTest(test, testOptNew, null);
                    fragPickupEndOrDropOffStartKomak.Copy(test.FrameList[1].FragMain, true, true); // ---> end pickup

                    // Steps back from EndPickup toward StartVar using the same sign, not toward
                    // EndDropOff. With StartVar 2, EndPickup 5 and DeltaVar 0.1 this gives 4.9;
                    // with the ends reversed it gives 2.1.
                    testOptNew.ITest.Value = ip.EndPickup.Value - (ip.StartVar.Value > ip.EndPickup.Value ? -1 : 1) * ip.DeltaVar.Value;
                    UpdateTest(test, testOptNew, null);
                    Komak_For_Calculate_Delta_Dropoff.Copy(test.FrameList[1].FragMain, true, true); // ---> end pickup - mizane tagheer

                    // This is the last UpdateTest call, so test keeps the EndDropOff setting after
                    // the method returns.
                    testOptNew.ITest.Value = ip.EndDropOff.Value;
                    UpdateTest(test, testOptNew, null);
                    fragDropOffEndKomak.Copy(test.FrameList[1].FragMain, true, true); // ---> dropoff end

                    // Only the current magnitude should change in this mode, so voltages and
                    // current phases at the pickup start and end must agree within IsEqual's third
                    // argument of 3. A mismatch only raises a message box; the method goes on and
                    // still builds the frames.
                    if (!Mathematics.IsEqual(fragPickupStartKomak.VL1Ea, fragPickupEndOrDropOffStartKomak.VL1Ea, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL2Ea, fragPickupEndOrDropOffStartKomak.VL2Ea, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL3Ea, fragPickupEndOrDropOffStartKomak.VL3Ea, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL1Eb, fragPickupEndOrDropOffStartKomak.VL1Eb, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL2Eb, fragPickupEndOrDropOffStartKomak.VL2Eb, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL3Eb, fragPickupEndOrDropOffStartKomak.VL3Eb, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ia1PhaseDoub, fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ia2PhaseDoub, fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ia3PhaseDoub, fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ib1PhaseDoub, fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ib2PhaseDoub, fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ib3PhaseDoub, fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub, 3))
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "Some Problem Happend in Ramp Calculation of Pickup" });
                    // The same consistency check, made between the drop-off end and the pickup
                    // end.
                    if (!Mathematics.IsEqual(fragDropOffEndKomak.VL1Ea, fragPickupEndOrDropOffStartKomak.VL1Ea, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL2Ea, fragPickupEndOrDropOffStartKomak.VL2Ea, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL3Ea, fragPickupEndOrDropOffStartKomak.VL3Ea, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL1Eb, fragPickupEndOrDropOffStartKomak.VL1Eb, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL2Eb, fragPickupEndOrDropOffStartKomak.VL2Eb, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL3Eb, fragPickupEndOrDropOffStartKomak.VL3Eb, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ia1PhaseDoub, fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ia2PhaseDoub, fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ia3PhaseDoub, fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ib1PhaseDoub, fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ib2PhaseDoub, fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ib3PhaseDoub, fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub, 3))
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "Some Problem Happend in Ramp Calculation of Dropoff" });
                    // Each current channel's pickup step is the probe amplitude minus the start
                    // amplitude, which is the change UpdateTest produced for one DeltaVar step.
                    // For example, Ia1 at 2.0 at the start and 2.1 at the probe gives a step of
                    // 0.1. The voltage channels of the delta fragments are not written in this
                    // method.
                    fragDeltaPickupKomak.Ia1_Amplitude.Value = Komak_For_Calculate_Delta_Pickup.Ia1_Amplitude.Value - fragPickupStartKomak.Ia1_Amplitude.Value;
                    fragDeltaPickupKomak.Ia2_Amplitude.Value = Komak_For_Calculate_Delta_Pickup.Ia2_Amplitude.Value - fragPickupStartKomak.Ia2_Amplitude.Value;
                    fragDeltaPickupKomak.Ia3_Amplitude.Value = Komak_For_Calculate_Delta_Pickup.Ia3_Amplitude.Value - fragPickupStartKomak.Ia3_Amplitude.Value;
                    fragDeltaPickupKomak.Ib1_Amplitude.Value = Komak_For_Calculate_Delta_Pickup.Ib1_Amplitude.Value - fragPickupStartKomak.Ib1_Amplitude.Value;
                    fragDeltaPickupKomak.Ib2_Amplitude.Value = Komak_For_Calculate_Delta_Pickup.Ib2_Amplitude.Value - fragPickupStartKomak.Ib2_Amplitude.Value;
                    fragDeltaPickupKomak.Ib3_Amplitude.Value = Komak_For_Calculate_Delta_Pickup.Ib3_Amplitude.Value - fragPickupStartKomak.Ib3_Amplitude.Value;
                    // The drop-off step is the probe minus EndPickup, so it has the opposite sign
                    // to the pickup step. For example, a channel at 5.0 at EndPickup and 4.9 at
                    // the probe gives −0.1.
                    fragDeltaDropoffKomak.Ia1_Amplitude.Value = Komak_For_Calculate_Delta_Dropoff.Ia1_Amplitude.Value - fragPickupEndOrDropOffStartKomak.Ia1_Amplitude.Value;
                    fragDeltaDropoffKomak.Ia2_Amplitude.Value = Komak_For_Calculate_Delta_Dropoff.Ia2_Amplitude.Value - fragPickupEndOrDropOffStartKomak.Ia2_Amplitude.Value;
                    fragDeltaDropoffKomak.Ia3_Amplitude.Value = Komak_For_Calculate_Delta_Dropoff.Ia3_Amplitude.Value - fragPickupEndOrDropOffStartKomak.Ia3_Amplitude.Value;
                    fragDeltaDropoffKomak.Ib1_Amplitude.Value = Komak_For_Calculate_Delta_Dropoff.Ib1_Amplitude.Value - fragPickupEndOrDropOffStartKomak.Ib1_Amplitude.Value;
                    fragDeltaDropoffKomak.Ib2_Amplitude.Value = Komak_For_Calculate_Delta_Dropoff.Ib2_Amplitude.Value - fragPickupEndOrDropOffStartKomak.Ib2_Amplitude.Value;
                    fragDeltaDropoffKomak.Ib3_Amplitude.Value = Komak_For_Calculate_Delta_Dropoff.Ib3_Amplitude.Value - fragPickupEndOrDropOffStartKomak.Ib3_Amplitude.Value;
                    // The phase steps are zeroed because these delta fragments persist between
                    // calls, and an earlier angle-mode call would have left nonzero phase steps in
                    // them.
                    fragDeltaPickupKomak.Ia1PhaseDoub = 0;
                    fragDeltaPickupKomak.Ia2PhaseDoub = 0;
                    fragDeltaPickupKomak.Ia3PhaseDoub = 0;
                    fragDeltaPickupKomak.Ib1PhaseDoub = 0;
                    fragDeltaPickupKomak.Ib2PhaseDoub = 0;
                    fragDeltaPickupKomak.Ib3PhaseDoub = 0;
                    fragDeltaDropoffKomak.Ia1PhaseDoub = 0;
                    fragDeltaDropoffKomak.Ia2PhaseDoub = 0;
                    fragDeltaDropoffKomak.Ia3PhaseDoub = 0;
                    fragDeltaDropoffKomak.Ib1PhaseDoub = 0;
                    fragDeltaDropoffKomak.Ib2PhaseDoub = 0;
                    fragDeltaDropoffKomak.Ib3PhaseDoub = 0;
                    // In current mode the reset ratio is an editable number field; the angle
                    // branch sets the same type but makes it read-only.
                    ip.ResetRatio.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                    ip.ResetRatio.ReadOnly = false;
                    break;

                // Angle mode holds ITest at ip.IPD and steps DirectionalAngle through the same
                // five points used in current mode.
                case PDTargetTypes.Angle:
                    testOptNew.ITest.Value = ip.IPD.Value;
                    testOptNew.DirectionalAngle.Value = ip.StartVar.Value;
                    UpdateTest(test, testOptNew, null);
                    fragPickupStartKomak.Copy(test.FrameList[1].FragMain, false, true); // ---> start pickup

                    // Uses the same direction rule in degrees. For example, StartVar 30, EndPickup
                    // 90 and DeltaVar 1 give 31; StartVar 90 and EndPickup 30 give 89.
                    testOptNew.DirectionalAngle.Value = ip.StartVar.Value + (ip.StartVar.Value > ip.EndPickup.Value ? -1 : 1) * ip.DeltaVar.Value;
                    UpdateTest(test, testOptNew, null);
                    Komak_For_Calculate_Delta_Pickup.Copy(test.FrameList[1].FragMain, false, true); // ---> start pickup + mizane tagheer

                    testOptNew.DirectionalAngle.Value = ip.EndPickup.Value;
                    UpdateTest(test, testOptNew, null);
                    fragPickupEndOrDropOffStartKomak.Copy(test.FrameList[1].FragMain, false, true); // ---> end pickup

                    // One step back from EndPickup toward StartVar: with StartVar 30, EndPickup 90
                    // and DeltaVar 1 this gives 89.
                    testOptNew.DirectionalAngle.Value = ip.EndPickup.Value - (ip.StartVar.Value > ip.EndPickup.Value ? -1 : 1) * ip.DeltaVar.Value;
                    UpdateTest(test, testOptNew, null);
                    Komak_For_Calculate_Delta_Dropoff.Copy(test.FrameList[1].FragMain, false, true); // ---> end pickup - mizane tagheer

                    testOptNew.DirectionalAngle.Value = ip.EndDropOff.Value;
                    UpdateTest(test, testOptNew, null);
                    fragDropOffEndKomak.Copy(test.FrameList[1].FragMain, false, true); // ---> dropoff end

                    // Only the angle is ramped here, so voltages and current amplitudes must match
                    // between start and end within tolerance 3. A mismatch shows a message box,
                    // and the method continues.
                    if (!Mathematics.IsEqual(fragPickupStartKomak.VL1Ea, fragPickupEndOrDropOffStartKomak.VL1Ea, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL2Ea, fragPickupEndOrDropOffStartKomak.VL2Ea, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL3Ea, fragPickupEndOrDropOffStartKomak.VL3Ea, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL1Eb, fragPickupEndOrDropOffStartKomak.VL1Eb, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL2Eb, fragPickupEndOrDropOffStartKomak.VL2Eb, 3) || !Mathematics.IsEqual(fragPickupStartKomak.VL3Eb, fragPickupEndOrDropOffStartKomak.VL3Eb, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ia1AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ia1AmplitudeDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ia2AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ia2AmplitudeDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ia3AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ia3AmplitudeDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ib1AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ib1AmplitudeDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ib2AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ib2AmplitudeDoub, 3) || !Mathematics.IsEqual(fragPickupStartKomak.Ib3AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ib3AmplitudeDoub, 3))
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "Some Problem Happend in Ramp Calculation of Pickup and Dropoff" });
                    // The same check, made between the drop-off end and the pickup end, with the
                    // same message text.
                    if (!Mathematics.IsEqual(fragDropOffEndKomak.VL1Ea, fragPickupEndOrDropOffStartKomak.VL1Ea, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL2Ea, fragPickupEndOrDropOffStartKomak.VL2Ea, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL3Ea, fragPickupEndOrDropOffStartKomak.VL3Ea, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL1Eb, fragPickupEndOrDropOffStartKomak.VL1Eb, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL2Eb, fragPickupEndOrDropOffStartKomak.VL2Eb, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.VL3Eb, fragPickupEndOrDropOffStartKomak.VL3Eb, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ia1AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ia1AmplitudeDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ia2AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ia2AmplitudeDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ia3AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ia3AmplitudeDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ib1AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ib1AmplitudeDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ib2AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ib2AmplitudeDoub, 3) || !Mathematics.IsEqual(fragDropOffEndKomak.Ib3AmplitudeDoub, fragPickupEndOrDropOffStartKomak.Ib3AmplitudeDoub, 3))
                        OnControllerShowMessageBox(new OnControllerShowMessageEventArgs { Message = "Some Problem Happend in Ramp Calculation of Pickup and Dropoff" });
                    // The phase step is the probe phase minus the start phase. The two ifs then
                    // move the end phase by 360 so that end minus start has the same sign as the
                    // step. For example, start 350 and probe 355 give a step of +5; an end of 10
                    // is below 350, so it becomes 370. If the step is exactly 0, neither if
                    // applies.
                    fragDeltaPickupKomak.Ia1PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ia1PhaseDoub - fragPickupStartKomak.Ia1PhaseDoub;
                    if (fragDeltaPickupKomak.Ia1PhaseDoub > 0 && fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub < fragPickupStartKomak.Ia1PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub += 360;
                    if (fragDeltaPickupKomak.Ia1PhaseDoub < 0 && fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub > fragPickupStartKomak.Ia1PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub -= 360;
                    // The step is normalised with Angle360 only after it has been used for the
                    // sign tests above, so those tests see the raw signed difference.
                    fragDeltaPickupKomak.Ia1PhaseDoub = Mathematics.Angle360(fragDeltaPickupKomak.Ia1PhaseDoub);
                    fragDeltaPickupKomak.Ia2PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ia2PhaseDoub - fragPickupStartKomak.Ia2PhaseDoub;
                    if (fragDeltaPickupKomak.Ia2PhaseDoub > 0 && fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub < fragPickupStartKomak.Ia2PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub += 360;
                    if (fragDeltaPickupKomak.Ia2PhaseDoub < 0 && fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub > fragPickupStartKomak.Ia2PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub -= 360;
                    fragDeltaPickupKomak.Ia2PhaseDoub = Mathematics.Angle360(fragDeltaPickupKomak.Ia2PhaseDoub);
                    fragDeltaPickupKomak.Ia3PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ia3PhaseDoub - fragPickupStartKomak.Ia3PhaseDoub;
                    if (fragDeltaPickupKomak.Ia3PhaseDoub > 0 && fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub < fragPickupStartKomak.Ia3PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub += 360;
                    if (fragDeltaPickupKomak.Ia3PhaseDoub < 0 && fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub > fragPickupStartKomak.Ia3PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub -= 360;
                    fragDeltaPickupKomak.Ia3PhaseDoub = Mathematics.Angle360(fragDeltaPickupKomak.Ia3PhaseDoub);
                    // The Ib channels get the same step, 360-shift and normalisation as the Ia
                    // channels above.
                    fragDeltaPickupKomak.Ib1PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ib1PhaseDoub - fragPickupStartKomak.Ib1PhaseDoub;
                    if (fragDeltaPickupKomak.Ib1PhaseDoub > 0 && fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub < fragPickupStartKomak.Ib1PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub += 360;
                    if (fragDeltaPickupKomak.Ib1PhaseDoub < 0 && fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub > fragPickupStartKomak.Ib1PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub -= 360;
                    fragDeltaPickupKomak.Ib1PhaseDoub = Mathematics.Angle360(fragDeltaPickupKomak.Ib1PhaseDoub);
                    fragDeltaPickupKomak.Ib2PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ib2PhaseDoub - fragPickupStartKomak.Ib2PhaseDoub;
                    if (fragDeltaPickupKomak.Ib2PhaseDoub > 0 && fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub < fragPickupStartKomak.Ib2PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub += 360;
                    if (fragDeltaPickupKomak.Ib2PhaseDoub < 0 && fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub > fragPickupStartKomak.Ib2PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub -= 360;
                    fragDeltaPickupKomak.Ib2PhaseDoub = Mathematics.Angle360(fragDeltaPickupKomak.Ib2PhaseDoub);
                    fragDeltaPickupKomak.Ib3PhaseDoub = Komak_For_Calculate_Delta_Pickup.Ib3PhaseDoub - fragPickupStartKomak.Ib3PhaseDoub;
                    if (fragDeltaPickupKomak.Ib3PhaseDoub > 0 && fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub < fragPickupStartKomak.Ib3PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub += 360;
                    if (fragDeltaPickupKomak.Ib3PhaseDoub < 0 && fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub > fragPickupStartKomak.Ib3PhaseDoub)
                        fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub -= 360;
                    fragDeltaPickupKomak.Ib3PhaseDoub = Mathematics.Angle360(fragDeltaPickupKomak.Ib3PhaseDoub);
                    // The drop-off phase steps follow the same rule, measured from
                    // fragPickupEndOrDropOffStartKomak as already shifted by the pickup block, and
                    // they may in turn shift fragDropOffEndKomak by ±360. The pickup block must
                    // therefore run before this one; swapping them changes the results.
                    fragDeltaDropoffKomak.Ia1PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ia1PhaseDoub - fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub;
                    if (fragDeltaDropoffKomak.Ia1PhaseDoub > 0 && fragDropOffEndKomak.Ia1PhaseDoub < fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub)
                        fragDropOffEndKomak.Ia1PhaseDoub += 360;
                    if (fragDeltaDropoffKomak.Ia1PhaseDoub < 0 && fragDropOffEndKomak.Ia1PhaseDoub > fragPickupEndOrDropOffStartKomak.Ia1PhaseDoub)
                        fragDropOffEndKomak.Ia1PhaseDoub -= 360;
                    fragDeltaDropoffKomak.Ia1PhaseDoub = Mathematics.Angle360(fragDeltaDropoffKomak.Ia1PhaseDoub);
                    fragDeltaDropoffKomak.Ia2PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ia2PhaseDoub - fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub;
                    if (fragDeltaDropoffKomak.Ia2PhaseDoub > 0 && fragDropOffEndKomak.Ia2PhaseDoub < fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub)
                        fragDropOffEndKomak.Ia2PhaseDoub += 360;
                    if (fragDeltaDropoffKomak.Ia2PhaseDoub < 0 && fragDropOffEndKomak.Ia2PhaseDoub > fragPickupEndOrDropOffStartKomak.Ia2PhaseDoub)
                        fragDropOffEndKomak.Ia2PhaseDoub -= 360;
                    fragDeltaDropoffKomak.Ia2PhaseDoub = Mathematics.Angle360(fragDeltaDropoffKomak.Ia2PhaseDoub);
                    fragDeltaDropoffKomak.Ia3PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ia3PhaseDoub - fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub;
                    if (fragDeltaDropoffKomak.Ia3PhaseDoub > 0 && fragDropOffEndKomak.Ia3PhaseDoub < fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub)
                        fragDropOffEndKomak.Ia3PhaseDoub += 360;
                    if (fragDeltaDropoffKomak.Ia3PhaseDoub < 0 && fragDropOffEndKomak.Ia3PhaseDoub > fragPickupEndOrDropOffStartKomak.Ia3PhaseDoub)
                        fragDropOffEndKomak.Ia3PhaseDoub -= 360;
                    fragDeltaDropoffKomak.Ia3PhaseDoub = Mathematics.Angle360(fragDeltaDropoffKomak.Ia3PhaseDoub);
                    fragDeltaDropoffKomak.Ib1PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ib1PhaseDoub - fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub;
                    if (fragDeltaDropoffKomak.Ib1PhaseDoub > 0 && fragDropOffEndKomak.Ib1PhaseDoub < fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub)
                        fragDropOffEndKomak.Ib1PhaseDoub += 360;
                    if (fragDeltaDropoffKomak.Ib1PhaseDoub < 0 && fragDropOffEndKomak.Ib1PhaseDoub > fragPickupEndOrDropOffStartKomak.Ib1PhaseDoub)
                        fragDropOffEndKomak.Ib1PhaseDoub -= 360;
                    fragDeltaDropoffKomak.Ib1PhaseDoub = Mathematics.Angle360(fragDeltaDropoffKomak.Ib1PhaseDoub);
                    fragDeltaDropoffKomak.Ib2PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ib2PhaseDoub - fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub;
                    if (fragDeltaDropoffKomak.Ib2PhaseDoub > 0 && fragDropOffEndKomak.Ib2PhaseDoub < fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub)
                        fragDropOffEndKomak.Ib2PhaseDoub += 360;
                    if (fragDeltaDropoffKomak.Ib2PhaseDoub < 0 && fragDropOffEndKomak.Ib2PhaseDoub > fragPickupEndOrDropOffStartKomak.Ib2PhaseDoub)
                        fragDropOffEndKomak.Ib2PhaseDoub -= 360;
                    fragDeltaDropoffKomak.Ib2PhaseDoub = Mathematics.Angle360(fragDeltaDropoffKomak.Ib2PhaseDoub);
                    fragDeltaDropoffKomak.Ib3PhaseDoub = Komak_For_Calculate_Delta_Dropoff.Ib3PhaseDoub - fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub;
                    if (fragDeltaDropoffKomak.Ib3PhaseDoub > 0 && fragDropOffEndKomak.Ib3PhaseDoub < fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub)
                        fragDropOffEndKomak.Ib3PhaseDoub += 360;
                    if (fragDeltaDropoffKomak.Ib3PhaseDoub < 0 && fragDropOffEndKomak.Ib3PhaseDoub > fragPickupEndOrDropOffStartKomak.Ib3PhaseDoub)
                        fragDropOffEndKomak.Ib3PhaseDoub -= 360;
                    fragDeltaDropoffKomak.Ib3PhaseDoub = Mathematics.Angle360(fragDeltaDropoffKomak.Ib3PhaseDoub);
                    // The amplitude steps are zeroed for the same reason the current branch zeroes
                    // phases: the shared delta fragments may still hold amplitude steps from an
                    // earlier current-mode call.
                    fragDeltaPickupKomak.Ia1AmplitudeDoub = 0;
                    fragDeltaPickupKomak.Ia2AmplitudeDoub = 0;
                    fragDeltaPickupKomak.Ia3AmplitudeDoub = 0;
                    fragDeltaPickupKomak.Ib1AmplitudeDoub = 0;
                    fragDeltaPickupKomak.Ib2AmplitudeDoub = 0;
                    fragDeltaPickupKomak.Ib3AmplitudeDoub = 0;
                    fragDeltaDropoffKomak.Ia1AmplitudeDoub = 0;
                    fragDeltaDropoffKomak.Ia2AmplitudeDoub = 0;
                    fragDeltaDropoffKomak.Ia3AmplitudeDoub = 0;
                    fragDeltaDropoffKomak.Ib1AmplitudeDoub = 0;
                    fragDeltaDropoffKomak.Ib2AmplitudeDoub = 0;
                    fragDeltaDropoffKomak.Ib3AmplitudeDoub = 0;
                    ip.ResetRatio.TypeOfTextNumber = TypeOfTextNumbers.NumberWithoutEmpty;
                    // Unlike current mode, the reset ratio cannot be edited when the angle is
                    // ramped.
                    ip.ResetRatio.ReadOnly = true;
                    break;
            }
            // The pickup ramp time is placed on the delta fragment before frame1.FragDelta is
            // filled from it below.
            fragDeltaPickupKomak.RampTime.Value = ip.DeltaTPickup.Value;
            // A new prefault frame is built on every call. Its single fragment becomes FragMain,
            // and its timeout and binary-output configuration come from test.FrameList[0].
            _Frame frameprefault = new _Frame("Prefault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            frameprefault.Type = FrameType.Normal;
            frameprefault.AddFrag(new _BaseFrag(XRioData, HardwareData, GlobalSetting, false));
            frameprefault.TriggerSetting.TimeOut.Value = test.FrameList[0].TriggerSetting.TimeOut.Value;
            frameprefault.BinOutConfig = test.FrameList[0].BinOutConfig.Clone();
            {

                _BaseFrag fragNewPreFault = frameprefault.FragMain;
                // Prefault voltages form a balanced set at the nominal line-to-neutral voltage,
                // with phases 0, −120 and +120. When voltage output is disabled, amplitude and
                // frequency are 0 instead. The Vb channels are not set in this block.
                fragNewPreFault.Va1_Amplitude.Value = IsVoltageEnable ? RioData.Device.NominalValues.VNomLN : 0;
                fragNewPreFault.Va1_Frequency.Value = IsVoltageEnable ? RioData.Device.NominalValues.FNom : 0;
                fragNewPreFault.Va1_Phase.Value = 0;
                fragNewPreFault.Va2_Amplitude.Value = IsVoltageEnable ? RioData.Device.NominalValues.VNomLN : 0;
                fragNewPreFault.Va2_Frequency.Value = IsVoltageEnable ? RioData.Device.NominalValues.FNom : 0;
                fragNewPreFault.Va2_Phase.Value = -120;
                fragNewPreFault.Va3_Amplitude.Value = IsVoltageEnable ? RioData.Device.NominalValues.VNomLN : 0;
                fragNewPreFault.Va3_Frequency.Value = IsVoltageEnable ? RioData.Device.NominalValues.FNom : 0;
                fragNewPreFault.Va3_Phase.Value = 120;

                // amp and ang start at 0; ang stays 0 unless the load angle is configured as
                // fixed.
                double amp;
                amp = 0;
                double ang;
                ang = 0;

                // The load current amplitude is either the fixed ILoadAmplitude or ILoadAmplitude
                // scaled by ip.IPD. For example, IPD 2 and ILoadAmplitude 0.5 give 1.0.
                if (PreFaultCurrentAmplitudeIsFixedCurrent)
                {
                    amp = ILoadAmplitude.Value;
                }
                else
                {
                    amp = ip.IPD.Value * ILoadAmplitude.Value;
                }
                if (PreFaultCurrentAngleIsFixedAngle)
                {
                    // The fixed load angle is negated.
                    ang = -ILoadAngle.Value;
                }

                // Builds a balanced three-phase current set around ang. With a fixed ILoadAngle of
                // 30, this gives Ia1 −30, Ia2 −150 and Ia3 +90. The Ib channels are not assigned.
                fragNewPreFault.Ia1_Amplitude.Value = amp;
                fragNewPreFault.Ia1_Phase.Value = ang;
                fragNewPreFault.Ia2_Amplitude.Value = amp;
                fragNewPreFault.Ia2_Phase.Value = ang - 120;
                fragNewPreFault.Ia3_Amplitude.Value = amp;
                fragNewPreFault.Ia3_Phase.Value = ang + 120;

                // All twelve channel frequencies are set to nominal after the assignments above,
                // whatever the value of IsVoltageEnable.
                fragNewPreFault.Va1FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Va2FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Va3FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Vb1FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Vb2FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Vb3FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Ia1FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Ia2FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Ia3FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Ib1FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Ib2FrequencyDoub = RioData.Device.NominalValues.FNom;
                fragNewPreFault.Ib3FrequencyDoub = RioData.Device.NominalValues.FNom;

            }


            // frame1 is the pickup ramp. It starts at the StartVar snapshot, steps by
            // fragDeltaPickupKomak and finishes at the EndPickup snapshot.
            frame1.Type = FrameType.StepRamp;

            frame1.FragMain.Copy(fragPickupStartKomak, false, false);
            frame1.FragDelta.Copy(fragDeltaPickupKomak, false, false);
            frame1.FragReset.Copy(emptyFragKomak, false, false);
            frame1.FragFinal.Copy(fragPickupEndOrDropOffStartKomak, false, false);
            frame1.FragCopy.Copy(emptyFragKomak, false, false);
            frame1.FragOffset.Copy(emptyFragKomak, false, false);

            // Runs only after all six fragments of frame1 are filled.
            frame1.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber(null);
            // The frame ends on a space-key press when SpacekeyIsActive is set, otherwise on the
            // binary-input conditions below.
            if (SpacekeyIsActive)
                frame1.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress;
            else
                frame1.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.BinaryInput;
            // Only the input at triggerOnIndexOfPickupTrip gets a real condition, _01 for pickup;
            // every other input is _X. If that index is outside 0 to BinaryInputCount − 1, no
            // input receives _01.
            for (int i = 0; i < QuareLia.DataManager.Constants.BinaryInputCount; i++)
            {
                frame1.TriggerSetting.Conditions[i] = i == triggerOnIndexOfPickupTrip ? QuareLia.DataManager.Trigger.TriggerConditions._01 : QuareLia.DataManager.Trigger.TriggerConditions._X;
            }
            // The binary outputs for the pickup frame are cloned from test.FrameList[1], and those
            // for drop-off from test.FrameList[2].
            frame1.BinOutConfig = test.FrameList[1].BinOutConfig.Clone();


            // The drop-off ramp time is set before frame2.FragDelta is copied from this fragment.
            fragDeltaDropoffKomak.RampTime.Value = ip.DeltaTDropOff.Value;
            // frame2 is the drop-off ramp. It starts from the same EndPickup snapshot that frame1
            // ends on, including any ±360 shift from angle mode, and finishes at the EndDropOff
            // snapshot.
            frame2.Type = FrameType.StepRamp;

            frame2.FragMain.Copy(fragPickupEndOrDropOffStartKomak, false, false);
            frame2.FragDelta.Copy(fragDeltaDropoffKomak, false, false);
            frame2.FragReset.Copy(emptyFragKomak, false, false);
            frame2.FragFinal.Copy(fragDropOffEndKomak, false, false);
            frame2.FragCopy.Copy(emptyFragKomak, false, false);
            frame2.FragOffset.Copy(emptyFragKomak, false, false);

            frame2.CalculateRampAndCorrectLinkToXRioandCalculateStepNumber(null);
            if (SpacekeyIsActive)
                frame2.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress;
            else
                frame2.TriggerSetting.StateTerminationType = QuareLia.DataManager.Trigger.StateTerminationTypes.BinaryInput;
            // Watches the same input as frame1, but with the opposite condition, _10.
            for (int i = 0; i < QuareLia.DataManager.Constants.BinaryInputCount; i++)
            {
                frame2.TriggerSetting.Conditions[i] = i == triggerOnIndexOfPickupTrip ? QuareLia.DataManager.Trigger.TriggerConditions._10 : QuareLia.DataManager.Trigger.TriggerConditions._X;
            }
            frame2.BinOutConfig = test.FrameList[2].BinOutConfig.Clone();

            #region FragDunamic = Ramp

            // Only in current mode does frame2 take ContinueLastStateAmplitudeStatus from
            // TestNear.FrameList[2]; in angle mode the property is left unchanged.
            if (ip.TargetType == PDTargetTypes.Current)
            {
                frame2.ContinueLastStateAmplitudeStatus = TestNear.FrameList[2].ContinueLastStateAmplitudeStatus;
            }
            #endregion

            // On first use, three FrameInfo entries are appended in the order prefault, pickup,
            // drop-off. Later calls reload indexes 0 to 2 in place, so a non-empty list must
            // already hold at least three entries.
            if (ip.TestInfo.FrameInfoList.Count == 0)
            {
                ip.TestInfo.FrameInfoList.Add(new FrameInfo(frameprefault, FragNew, FragDelta, FragFinal, Type, TesterSampleRate));
                ip.TestInfo.FrameInfoList.Add(new FrameInfo(frame1, FragNew, FragDelta, FragFinal, Type, TesterSampleRate));
                ip.TestInfo.FrameInfoList.Add(new FrameInfo(frame2, FragNew, FragDelta, FragFinal, Type, TesterSampleRate));
            }
            else
            {
                ip.TestInfo.FrameInfoList[0].Load(frameprefault, Type, TesterSampleRate);
                ip.TestInfo.FrameInfoList[1].Load(frame1, Type, TesterSampleRate);
                ip.TestInfo.FrameInfoList[2].Load(frame2, Type, TesterSampleRate);
            }
            // Returns the same object that was passed as tpe, with its FrameInfoList and
            // ResetRatio updated.
            return ip;
        }
    }
}

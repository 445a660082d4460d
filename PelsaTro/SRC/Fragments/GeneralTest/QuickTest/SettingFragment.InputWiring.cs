/*
 * Prepares the quick-test settings screen by switching the shared frame to quick mode, hooking
 * focus and editor-action handlers onto 64 entry fields, and building five string-array adapters
 * that feed the unit and trigger spinners. ConstructorInit does all of this in one pass, and the
 * entries, spinners and adapter fields it uses belong to other parts of the same partial class.
 * The adapters are built before they are assigned, and each adapter is shared by several spinners
 * rather than copied per spinner.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using QuareLia;
using static Android.Views.ViewGroup;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{
    public partial class SettingFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {

        /// <summary>
        /// Because the handlers are attached with +=, each further call adds another subscription
        /// to the same 64 entries, so this is meant to run once per fragment instance.
        /// </summary>
        private void ConstructorInit()
        {
            // Sets the shared Frame to the quick type before any field handlers are attached.
            Frame.ChangeType(FrameType.Quick);

            // GetEntries must return an entry for every index from 0 through 63, since each one is
            // subscribed in turn.
            for (int i = 0; i < 64; i++)
            {
                GetEntries(i).FocusChange += Entries_Focused;
                GetEntries(i).EditorAction += EditText_EditorAction;
            }

            // Each adapter reads its items from a string-array resource, with
            // MainActivity.Instance as the context, so that instance must already exist when this
            // runs.
            adapterTriggerArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.Logic, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            // The collapsed spinner and its open drop-down list both use the same built-in layout.
            adapterTriggerArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterTimeArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.StepUnit, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterTimeArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterVoltageArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.V, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterVoltageArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterFrequencyArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.Hz, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterFrequencyArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterCurrentArray = ArrayAdapter.CreateFromResource(MainActivity.Instance, Resource.Array.A, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterCurrentArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            // Voltage amplitude step spinners share the single voltage adapter, so any change to
            // that adapter's items appears in all four.
            spVa1AmpStepUnit.Adapter = adapterVoltageArray;
            spVa2AmpStepUnit.Adapter = adapterVoltageArray;
            spVa3AmpStepUnit.Adapter = adapterVoltageArray;
            spVb1AmpStepUnit.Adapter = adapterVoltageArray;

            spVa1FreqStepUnit.Adapter = adapterFrequencyArray;
            spVa2FreqStepUnit.Adapter = adapterFrequencyArray;
            spVa3FreqStepUnit.Adapter = adapterFrequencyArray;
            spVb1FreqStepUnit.Adapter = adapterFrequencyArray;

            // The current amplitude spinners cover six channels (a1 to a3 and b1 to b3), while the
            // voltage groups cover only four.
            spIa1AmpStepUnit.Adapter = adapterCurrentArray;
            spIa2AmpStepUnit.Adapter = adapterCurrentArray;
            spIa3AmpStepUnit.Adapter = adapterCurrentArray;
            spIb1AmpStepUnit.Adapter = adapterCurrentArray;
            spIb2AmpStepUnit.Adapter = adapterCurrentArray;
            spIb3AmpStepUnit.Adapter = adapterCurrentArray;

            spIa1FreqStepUnit.Adapter = adapterFrequencyArray;
            spIa2FreqStepUnit.Adapter = adapterFrequencyArray;
            spIa3FreqStepUnit.Adapter = adapterFrequencyArray;
            spIb1FreqStepUnit.Adapter = adapterFrequencyArray;
            spIb2FreqStepUnit.Adapter = adapterFrequencyArray;
            spIb3FreqStepUnit.Adapter = adapterFrequencyArray;

            // Reset units reuse the same adapters and grouping as the step units.
            spVa1AmpResetUnit.Adapter = adapterVoltageArray;
            spVa2AmpResetUnit.Adapter = adapterVoltageArray;
            spVa3AmpResetUnit.Adapter = adapterVoltageArray;
            spVb1AmpResetUnit.Adapter = adapterVoltageArray;

            spVa1FreqResetUnit.Adapter = adapterFrequencyArray;
            spVa2FreqResetUnit.Adapter = adapterFrequencyArray;
            spVa3FreqResetUnit.Adapter = adapterFrequencyArray;
            spVb1FreqResetUnit.Adapter = adapterFrequencyArray;

            spIa1AmpResetUnit.Adapter = adapterCurrentArray;
            spIa2AmpResetUnit.Adapter = adapterCurrentArray;
            spIa3AmpResetUnit.Adapter = adapterCurrentArray;
            spIb1AmpResetUnit.Adapter = adapterCurrentArray;
            spIb2AmpResetUnit.Adapter = adapterCurrentArray;
            spIb3AmpResetUnit.Adapter = adapterCurrentArray;

            spIa1FreqResetUnit.Adapter = adapterFrequencyArray;
            spIa2FreqResetUnit.Adapter = adapterFrequencyArray;
            spIa3FreqResetUnit.Adapter = adapterFrequencyArray;
            spIb1FreqResetUnit.Adapter = adapterFrequencyArray;
            spIb2FreqResetUnit.Adapter = adapterFrequencyArray;
            spIb3FreqResetUnit.Adapter = adapterFrequencyArray;

            // Every time-valued setting (timeout, delta, reset, binary trigger delay and trigger
            // minimum time) picks its unit from the one time adapter.
            spTimeOutUnit.Adapter = adapterTimeArray;
            spDeltaTimeUnit.Adapter = adapterTimeArray;
            spResetTimeUnit.Adapter = adapterTimeArray;
            spDelayBinaryTriggerUnit.Adapter = adapterTimeArray;
            spTriggerLogicMinTimeUnit.Adapter = adapterTimeArray;

            // The eight binary input trigger spinners all take their choices from the logic array
            // adapter.
            spBin1Trigger.Adapter = adapterTriggerArray;
            spBin2Trigger.Adapter = adapterTriggerArray;
            spBin3Trigger.Adapter = adapterTriggerArray;
            spBin4Trigger.Adapter = adapterTriggerArray;
            spBin5Trigger.Adapter = adapterTriggerArray;
            spBin6Trigger.Adapter = adapterTriggerArray;
            spBin7Trigger.Adapter = adapterTriggerArray;
            spBin8Trigger.Adapter = adapterTriggerArray;
        }

    }

}

/*
 * Shows or hides the sequencer table's voltage, current and binary-output rows to match the
 * hardware configuration held at Splash.SplashActivity.OwnerController.HardwareData. Each method
 * reads that shared configuration at the moment it is called and caches nothing, so calling it
 * again after the configuration changes brings the rows back in line. The voltage and current
 * methods first switch on the output type, which fixes how many channel rows can appear at all;
 * within that set, each row follows its own channel's Target. Every channel drives two views, a
 * main row and a transient-table row, and both always get the same visibility.
 */
using System.Timers;

using Android.Content;
using Android.OS;

using Android.Views;
using Android.Widget;

using LorroVan.AMProSequencer;
using LorroVan.Master;

using QuareLia;
using Android.App;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Runtime;
using Splash = PelsaTro.SRC.Activities.Splash;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
	public partial class TableViewFragment : Android.Support.V4.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener, AdapterView.IOnItemSelectedListener
	{
		/// <summary>
		/// Channel slots Va1, Va2, Va3 and Vb1 map to ChannelsForDTBL indices 0 to 3. If the output
		/// type matches none of the cases below, none of the eight views is touched, so they keep
		/// whatever visibility they had. Example: with type _1_1x150V_120VA and
		/// ChannelsForDTBL[0].Target set to anything but Not_Used, lnVa1 and lnVa1TransientTable
		/// become Visible and the other six views become Gone.
		/// </summary>
		void VoltageHardware()
		{
			// The type is read once for the switch, but every line in a case reads ChannelsForDTBL
			// again through the full path. A case may only index entries that the collection
			// actually holds.
			switch(Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.AnalogVoltageOutputType)
			{
				// This is the only voltage type with four channels, so it reads indices 0 to 3 and
				// needs at least four entries in ChannelsForDTBL.
				case AnalogVoltageOutputTypes._0_4x150V_60VA:

					// A row is hidden only when its channel's Target is AnalogOutputV.Not_Used; any
					// other target shows it. Gone removes the row from layout as well as from
					// view, so the remaining rows close up.
					lnVa1.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa2.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa3.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVb1.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;

					// The transient rows repeat the exact test used for the main rows, so a
					// channel's two views always agree. If the index changes in one line, change
					// it in the matching line as well.
					lnVa1TransientTable.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa2TransientTable.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa3TransientTable.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVb1TransientTable.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					break;
				// A single-channel type. Only index 0 is read. Rows 2 to 4 are forced Gone
				// whatever their Target holds, so this case works even if ChannelsForDTBL has just
				// one entry.
				case AnalogVoltageOutputTypes._1_1x150V_120VA:

					lnVa1.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa2.Visibility = ViewStates.Gone;
					lnVa3.Visibility = ViewStates.Gone;
					lnVb1.Visibility = ViewStates.Gone;

					lnVa1TransientTable.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa2TransientTable.Visibility = ViewStates.Gone;
					lnVa3TransientTable.Visibility = ViewStates.Gone;
					lnVb1TransientTable.Visibility = ViewStates.Gone;

					break;

				// Same body as the previous single-channel case. In this method the three
				// single-channel types differ only in their label.
				case AnalogVoltageOutputTypes._2_1x300V_120VA:

					lnVa1.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa2.Visibility = ViewStates.Gone;
					lnVa3.Visibility = ViewStates.Gone;
					lnVb1.Visibility = ViewStates.Gone;

					lnVa1TransientTable.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa2TransientTable.Visibility = ViewStates.Gone;
					lnVa3TransientTable.Visibility = ViewStates.Gone;
					lnVb1TransientTable.Visibility = ViewStates.Gone;

					break;

				// Third single-channel type, handled the same way: only slot 0 can show.
				case AnalogVoltageOutputTypes._3_1x450V_200VA:
					lnVa1.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa2.Visibility = ViewStates.Gone;
					lnVa3.Visibility = ViewStates.Gone;
					lnVb1.Visibility = ViewStates.Gone;

					lnVa1TransientTable.Visibility = (AnalogOutputV)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target == AnalogOutputV.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnVa2TransientTable.Visibility = ViewStates.Gone;
					lnVa3TransientTable.Visibility = ViewStates.Gone;
					lnVb1TransientTable.Visibility = ViewStates.Gone;

					break;

				// Every voltage view is hidden and ChannelsForDTBL is never read, so its contents
				// don't matter for this type.
				case AnalogVoltageOutputTypes._6_NotUsed:

					lnVa1.Visibility = ViewStates.Gone;
					lnVa2.Visibility = ViewStates.Gone;
					lnVa3.Visibility = ViewStates.Gone;
					lnVb1.Visibility = ViewStates.Gone;

					lnVa1TransientTable.Visibility = ViewStates.Gone;
					lnVa2TransientTable.Visibility = ViewStates.Gone;
					lnVa3TransientTable.Visibility = ViewStates.Gone;
					lnVb1TransientTable.Visibility = ViewStates.Gone;

					break;
			}
		}

		/// <summary>
		/// Channel slots Ia1, Ia2, Ia3, Ib1, Ib2 and Ib3 map to ChannelsForDTBL indices 0 to 5. The
		/// cases allow six, three, two, one or no rows. If the output type matches none of them, no
		/// view is changed.
		/// </summary>
		void CurrentHardware()
		{
			switch(Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType)
			{
				// The six-channel type reads indices 0 to 5 and needs at least six entries.
				case AnalogCurrentOutputTypes._0_6x32A_100VA:
					// A current row is hidden only when its Target is AnalogOutputI.Not_Used; any
					// other target shows it.
					lnIa1.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa2.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa3.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIb1.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIb2.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIb3.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;

					// Each transient row copies the test of its main row, so the two views of a
					// channel agree.
					lnIa1TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa2TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa3TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIb1TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIb2TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIb3TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;


					break;
				// Three channels. Ia1 to Ia3 follow indices 0 to 2, and all Ib rows are forced
				// Gone. Example: if only index 1 has Target Not_Used, lnIa1 and lnIa3 show and
				// lnIa2 is Gone. Because Gone frees its space, the Ia3 row moves up beside Ia1.
				case AnalogCurrentOutputTypes._1_3x64A_200VA:
					lnIa1.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa2.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa3.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIb1.Visibility = ViewStates.Gone;
					lnIb2.Visibility = ViewStates.Gone;
					lnIb3.Visibility = ViewStates.Gone;

					lnIa1TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa2TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa3TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIb1TransientTable.Visibility = ViewStates.Gone;
					lnIb2TransientTable.Visibility = ViewStates.Gone;
					lnIb3TransientTable.Visibility = ViewStates.Gone;

					break;
				// Two channels. Only indices 0 and 1 are read, and the other four slots are hidden
				// without checking their Target.
				case AnalogCurrentOutputTypes._2_2x32A_200VA:
					lnIa1.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa2.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa3.Visibility = ViewStates.Gone;
					lnIb1.Visibility = ViewStates.Gone;
					lnIb2.Visibility = ViewStates.Gone;
					lnIb3.Visibility = ViewStates.Gone;

					lnIa1TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa2TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa3TransientTable.Visibility = ViewStates.Gone;
					lnIb1TransientTable.Visibility = ViewStates.Gone;
					lnIb2TransientTable.Visibility = ViewStates.Gone;
					lnIb3TransientTable.Visibility = ViewStates.Gone;

					break;
				// Two empty case labels stacked in C# share one body, so both types show at most
				// the Ia1 row and its transient row.
				case AnalogCurrentOutputTypes._3_1x32A_400VA:
				case AnalogCurrentOutputTypes._4_1x128A_400VA:
					lnIa1.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa2.Visibility = ViewStates.Gone;
					lnIa3.Visibility = ViewStates.Gone;
					lnIb1.Visibility = ViewStates.Gone;
					lnIb2.Visibility = ViewStates.Gone;
					lnIb3.Visibility = ViewStates.Gone;

					lnIa1TransientTable.Visibility = (AnalogOutputI)Splash.SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target == AnalogOutputI.Not_Used ? ViewStates.Gone : ViewStates.Visible;
					lnIa2TransientTable.Visibility = ViewStates.Gone;
					lnIa3TransientTable.Visibility = ViewStates.Gone;
					lnIb1TransientTable.Visibility = ViewStates.Gone;
					lnIb2TransientTable.Visibility = ViewStates.Gone;
					lnIb3TransientTable.Visibility = ViewStates.Gone;


					break;
				// All twelve current views are hidden without reading ChannelsForDTBL.
				case AnalogCurrentOutputTypes._5_NotUsed:
					lnIa1.Visibility = ViewStates.Gone;
					lnIa2.Visibility = ViewStates.Gone;
					lnIa3.Visibility = ViewStates.Gone;
					lnIb1.Visibility = ViewStates.Gone;
					lnIb2.Visibility = ViewStates.Gone;
					lnIb3.Visibility = ViewStates.Gone;

					lnIa1TransientTable.Visibility = ViewStates.Gone;
					lnIa2TransientTable.Visibility = ViewStates.Gone;
					lnIa3TransientTable.Visibility = ViewStates.Gone;
					lnIb1TransientTable.Visibility = ViewStates.Gone;
					lnIb2TransientTable.Visibility = ViewStates.Gone;
					lnIb3TransientTable.Visibility = ViewStates.Gone;

					break;
			}
		}

		/// <summary>
		/// Binary outputs don't depend on any output type. ContactDataList indices 0 to 3 each
		/// control a layout (lnBinOutN) and a text view (tvBinOutN), so the list needs at least
		/// four entries. Contacts past index 3, if there are any, affect no view here.
		/// </summary>
		void BinOutputHardware()
		{
			// The layout and the text view of a contact get the same test, so they are hidden or
			// shown together. A contact whose Target is Not_Used disappears completely, and the
			// rows below it close up.
			lnBinOut1.Visibility = Splash.SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			tvBinOut1.Visibility = Splash.SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[0].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBinOut2.Visibility = Splash.SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			tvBinOut2.Visibility = Splash.SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[1].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			lnBinOut3.Visibility = Splash.SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			tvBinOut3.Visibility = Splash.SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[2].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;

			// Fourth and last contact: index 3 drives lnBinOut4 and tvBinOut4.
			lnBinOut4.Visibility = Splash.SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
			tvBinOut4.Visibility = Splash.SplashActivity.OwnerController.HardwareData.BinaryOutputConfig.ContactDataList[3].Target == BinaryOutputContactTargets.Not_Used ? ViewStates.Gone : ViewStates.Visible;
		}
	}
}

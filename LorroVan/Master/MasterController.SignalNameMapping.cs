/*
 * Turns a displayed signal name into the calculation type and index that a signal view reads from,
 * and resets the operation slots that feed those calculations.
 * CalculateCalcTypeAndSignalAnalogDigital tests the name against a fixed sequence of prefixes and
 * exact labels and returns at the first hit, so the order of the checks decides which branch wins
 * when names share a prefix. Bare channel names map to analog indices, "Actual: " and "Actual
 * Current: " forms map to Comtrade indices, and binary input labels map to digital indices.
 * Quantity prefixes such as "Voltage: " map to graph indices, and a channel of the loaded Comtrade
 * file can be a final transient match. UpdateAllOperationForCalculate walks the operation list in
 * SignalViewData, refreshing the active slots and returning the unused ones to the same empty
 * values the mapping method starts from.
 */
using System;
using LorroVan.Room;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;

namespace LorroVan.Master
{
	public partial class MasterController : RoomController
	{
		#region CalculateCalcTypeAndSignalAnalogDigital
		/// <summary>
		/// All outputs are set before any check, so a name that matches nothing comes back as
		/// AnalogSignal with signalAnalog, signalDigital and operationIndex all -1, and callers can
		/// tell a miss by those -1 values. A match writes only one index: signalAnalog for analog,
		/// Comtrade, graph and transient; signalDigital for digital; operationIndex for calculated.
		/// signal_Name must not be null, because StartsWith is called on it at once.
		/// </summary>
		public void CalculateCalcTypeAndSignalAnalogDigital(string signal_Name, out SignalViewCalculateType calcType, out int signalAnalog, out int signalDigital, out int operationIndex)
		{
			calcType = SignalViewCalculateType.AnalogSignal;
			signalAnalog = -1;
			signalDigital = -1;
			operationIndex = -1;

			// The negative StartsWith keeps a name that begins with the VLn_L1E description out of
			// this branch, so it reaches the index 3 check further down instead of being claimed
			// here first.
			if (signal_Name.StartsWith("VL1Ea: ") || (signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputV.VLa_L1E_mag)) && !signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag))))
			{
				signalAnalog = 0;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			// "Actual: " names keep the bare channel index but switch the type to Comtrade; a bare
			// name can never reach this check because it lacks the prefix.
			if (signal_Name.StartsWith("Actual: VL1Ea: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputV.VLa_L1E_mag)))
			{
				signalAnalog = 0;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}
			if (signal_Name.StartsWith("Actual Current: VL1Ea: ") || signal_Name.StartsWith("Actual Current: " + EnumExtentions.GetDescription(AnalogOutputV.VLa_L1E_mag)))
			{
				// "Actual Current: " names are placed after the first block of Comtrade entries by
				// adding NumberOFSignalsBeforActualInMainLineItem, so channel n becomes n plus
				// that constant; for example, the L3a channel at 2 becomes 2 plus the constant.
				signalAnalog = 0 + Constants.NumberOFSignalsBeforActualInMainLineItem;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			// The same three-step pattern (bare name, then "Actual: ", then "Actual Current: ")
			// repeats for each voltage channel, with bare indices 0 to 5 in the order L1a, L2a,
			// L3a, L1b, L2b, L3b.
			if (signal_Name.StartsWith("VL2Ea: ") || signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputV.VLb_L2E_mag)))
			{
				signalAnalog = 1;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: VL2Ea: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputV.VLb_L2E_mag)))
			{
				signalAnalog = 1;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}
			if (signal_Name.StartsWith("Actual Current: VL2Ea: ") || signal_Name.StartsWith("Actual Current: " + EnumExtentions.GetDescription(AnalogOutputV.VLb_L2E_mag)))
			{
				signalAnalog = 1 + Constants.NumberOFSignalsBeforActualInMainLineItem;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			if (signal_Name.StartsWith("VL3Ea: ") || signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputV.VLc_L3E_mag)))
			{
				signalAnalog = 2;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: VL3Ea: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputV.VLc_L3E_mag)))
			{
				signalAnalog = 2;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}
			if (signal_Name.StartsWith("Actual Current: VL3Ea: ") || signal_Name.StartsWith("Actual Current: " + EnumExtentions.GetDescription(AnalogOutputV.VLc_L3E_mag)))
			{
				signalAnalog = 2 + Constants.NumberOFSignalsBeforActualInMainLineItem;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			// Names that begin with the VLn_L1E description arrive here because the first branch
			// excluded them.
			if (signal_Name.StartsWith("VL1Eb: ") || signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
			{
				signalAnalog = 3;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: VL1Eb: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
			{
				signalAnalog = 3;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}
			if (signal_Name.StartsWith("Actual Current: VL1Eb: ") || signal_Name.StartsWith("Actual Current: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
			{
				signalAnalog = 3 + Constants.NumberOFSignalsBeforActualInMainLineItem;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			if (signal_Name.StartsWith("VL2Eb: ") || signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputV.VLn_L2E_mag)))
			{
				signalAnalog = 4;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: VL2Eb: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L2E_mag)))
			{
				signalAnalog = 4;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}
			if (signal_Name.StartsWith("Actual Current: VL2Eb: ") || signal_Name.StartsWith("Actual Current: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L2E_mag)))
			{
				signalAnalog = 4 + Constants.NumberOFSignalsBeforActualInMainLineItem;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			if (signal_Name.StartsWith("VL3Eb: ") || signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputV.VLn_L3E_mag)))
			{
				signalAnalog = 5;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: VL3Eb: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L3E_mag)))
			{
				signalAnalog = 5;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}
			if (signal_Name.StartsWith("Actual Current: VL3Eb: ") || signal_Name.StartsWith("Actual Current: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L3E_mag)))
			{
				signalAnalog = 5 + Constants.NumberOFSignalsBeforActualInMainLineItem;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			// Current channels follow at indices 6 to 11 with only bare and "Actual: " forms, and
			// no "Actual Current: " variant is mapped for them; the ILb exclusion does the same
			// job as the one on the first voltage check.
			if (signal_Name.StartsWith("IL1a: ") || (signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILa_L1_mag)) && !signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag))))
			{
				signalAnalog = 6;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: IL1a") || (signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L1_mag)) && !signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag))))
			{
				signalAnalog = 6;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			if (signal_Name.StartsWith("IL2a: ") || (signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILa_L2_mag)) && !signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILb_L2_mag))))
			{
				signalAnalog = 7;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: IL2a") || (signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L2_mag)) && !signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L2_mag))))
			{
				signalAnalog = 7;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			if (signal_Name.StartsWith("IL3a: ") || (signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILa_L3_mag)) && !signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILb_L3_mag))))
			{
				signalAnalog = 8;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: IL3a") || (signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L3_mag)) && !signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L3_mag))))
			{
				signalAnalog = 8;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			// Names that begin with the ILb_L1 description reach this branch only because the
			// earlier ILa_L1 checks excluded them.
			if (signal_Name.StartsWith("IL1b: ") || signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag)))
			{
				signalAnalog = 9;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: IL1b: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag)))
			{
				signalAnalog = 9;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			if (signal_Name.StartsWith("IL2b: ") || signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILa_L2_mag)))
			{
				signalAnalog = 10;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: IL2b: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L2_mag)))
			{
				signalAnalog = 10;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			if (signal_Name.StartsWith("IL3b: ") || signal_Name.StartsWith(EnumExtentions.GetDescription(AnalogOutputI.ILa_L3_mag)))
			{
				signalAnalog = 11;
				calcType = SignalViewCalculateType.AnalogSignal;
				return;
			}
			if (signal_Name.StartsWith("Actual: IL3b: ") || signal_Name.StartsWith("Actual: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L3_mag)))
			{
				signalAnalog = 11;
				calcType = SignalViewCalculateType.Comtrade;
				return;
			}

			// Contains is used rather than StartsWith, so "Calculated" anywhere in the name
			// selects this branch. Because it comes after every channel prefix, a channel name
			// that contains the word still maps as a channel. operationIndex is found by looking
			// up the whole name in CalculatedTypes, while signalAnalog stays -1.
			if (signal_Name.Contains("Calculated"))
			{
				calcType = SignalViewCalculateType.Calculated;
				operationIndex = (int)EnumExtentions.GetValue<CalculatedTypes>(signal_Name);
				return;
			}
			// Binary inputs are matched by exact equality against "Analog Input: " plus the
			// configured label of contacts 0 to 9, so the index follows each contact's position in
			// ContactDataList, and changing a label changes which names match. The list must hold
			// at least ten entries for these lookups, and if two contacts share a label the lower
			// index wins.
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label)
			{
				signalDigital = 0;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label)
			{
				signalDigital = 1;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[2].Label)
			{
				signalDigital = 2;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[3].Label)
			{
				signalDigital = 3;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[4].Label)
			{
				signalDigital = 4;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[5].Label)
			{
				signalDigital = 5;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[6].Label)
			{
				signalDigital = 6;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[7].Label)
			{
				signalDigital = 7;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[8].Label)
			{
				signalDigital = 8;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			if (signal_Name == "Analog Input: " + HardwareData.BinaryInputConfig.ContactDataList[9].Label)
			{
				signalDigital = 9;
				calcType = SignalViewCalculateType.Digital;
				return;
			}
			// Graph names carry a quantity prefix; the channel-specific branches give fixed
			// indices, and any other name under the prefix is resolved by looking up the full name
			// in PresentableSignals.
			if (signal_Name.StartsWith("Voltage: "))
			{
				if (signal_Name.StartsWith("Voltage: " + EnumExtentions.GetDescription(AnalogOutputV.VLa_L1E_mag)) && !signal_Name.StartsWith("Voltage: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
				{
					signalAnalog = 0;
				}
				else if (signal_Name.StartsWith("Voltage: " + EnumExtentions.GetDescription(AnalogOutputV.VLb_L2E_mag)) && !signal_Name.StartsWith("Voltage: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L2E_mag)))
				{
					signalAnalog = 1;
				}
				else if (signal_Name.StartsWith("Voltage: " + EnumExtentions.GetDescription(AnalogOutputV.VLc_L3E_mag)) && !signal_Name.StartsWith("Voltage: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L3E_mag)))
				{
					signalAnalog = 2;
				}
				else if (signal_Name.StartsWith("Voltage: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
				{
					signalAnalog = 3;
				}
				else
				{
					signalAnalog = (int)EnumExtentions.GetValue<PresentableSignals>(signal_Name);
				}
				calcType = SignalViewCalculateType.Graph;
				return;
			}
			// Current graph indices run 11 to 16 for L1a to L3b; the ILb exclusions on the first
			// three tests route ILb names to 14, 15 and 16.
			if (signal_Name.StartsWith("Current: "))
			{
				if (signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L1_mag)) && !signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag)))
				{
					signalAnalog = 11;
				}
				else if (signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L2_mag)) && !signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L2_mag)))
				{
					signalAnalog = 12;
				}
				else if (signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L3_mag)) && !signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L3_mag)))
				{
					signalAnalog = 13;
				}
				else if (signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag)))
				{
					signalAnalog = 14;
				}
				else if (signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L2_mag)))
				{
					signalAnalog = 15;
				}
				else if (signal_Name.StartsWith("Current: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L3_mag)))
				{
					signalAnalog = 16;
				}
				else
				{
					signalAnalog = (int)EnumExtentions.GetValue<PresentableSignals>(signal_Name);
				}
				calcType = SignalViewCalculateType.Graph;
				return;
			}
			// Phase indices are 21 to 24 for the voltage channels and 32 to 37 for the current
			// channels, so they do not continue on from the magnitude indices.
			if (signal_Name.StartsWith("Phase: "))
			{
				if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputV.VLa_L1E_mag)) && !signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
				{
					signalAnalog = 21;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputV.VLb_L2E_mag)) && !signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L2E_mag)))
				{
					signalAnalog = 22;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputV.VLc_L3E_mag)) && !signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L3E_mag)))
				{
					signalAnalog = 23;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
				{
					signalAnalog = 24;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L1_mag)) && !signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag)))
				{
					signalAnalog = 32;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L2_mag)) && !signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L2_mag)))
				{
					signalAnalog = 33;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L3_mag)) && !signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L3_mag)))
				{
					signalAnalog = 34;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag)))
				{
					signalAnalog = 35;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L2_mag)))
				{
					signalAnalog = 36;
				}
				else if (signal_Name.StartsWith("Phase: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L3_mag)))
				{
					signalAnalog = 37;
				}
				else
				{
					signalAnalog = (int)EnumExtentions.GetValue<PresentableSignals>(signal_Name);
				}
				calcType = SignalViewCalculateType.Graph;
				return;
			}
			// Frequency indices run in one unbroken range, 56 to 59 for the voltage channels and
			// 60 to 65 for the current channels, in the same channel order as the phase branch.
			if (signal_Name.StartsWith("Frequency: "))
			{
				if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputV.VLa_L1E_mag)) && !signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
				{
					signalAnalog = 56;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputV.VLb_L2E_mag)) && !signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L2E_mag)))
				{
					signalAnalog = 57;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputV.VLc_L3E_mag)) && !signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L3E_mag)))
				{
					signalAnalog = 58;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputV.VLn_L1E_mag)))
				{
					signalAnalog = 59;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L1_mag)) && !signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag)))
				{
					signalAnalog = 60;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L2_mag)) && !signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L2_mag)))
				{
					signalAnalog = 61;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILa_L3_mag)) && !signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L3_mag)))
				{
					signalAnalog = 62;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L1_mag)))
				{
					signalAnalog = 63;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L2_mag)))
				{
					signalAnalog = 64;
				}
				else if (signal_Name.StartsWith("Frequency: " + EnumExtentions.GetDescription(AnalogOutputI.ILb_L3_mag)))
				{
					signalAnalog = 65;
				}
				else
				{
					signalAnalog = (int)EnumExtentions.GetValue<PresentableSignals>(signal_Name);
				}
				calcType = SignalViewCalculateType.Graph;
				return;
			}
			// Power, impedance, bias and differential names have no fixed index and are all looked
			// up in PresentableSignals by full name. "IBias" and "IDiff" are tested without the ":
			// " separator, so any name that starts with those letters matches.
			if (signal_Name.StartsWith("S: ") || signal_Name.StartsWith("P: ") || signal_Name.StartsWith("Q: ") || signal_Name.StartsWith("Z: ") || signal_Name.StartsWith("IBias") || signal_Name.StartsWith("IDiff"))
			{
				signalAnalog = (int)EnumExtentions.GetValue<PresentableSignals>(signal_Name);
				calcType = SignalViewCalculateType.Graph;
				return;
			}
			// The transient fallback runs only when the current frame is transient in
			// current-state mode and has an original Comtrade with a non-empty file name; the &&
			// order makes sure OriginalComtrade is non-null before FileName is read.
			if (CurrentFrameIsTransientAndStateTypeIsCurrentState && CurrentFrame.OriginalComtrade != null && !string.IsNullOrEmpty(CurrentFrame.OriginalComtrade.FileName))
			{
				bool found = false;
				// The found flag ends the loop at the first channel whose name equals signal_Name
				// exactly, so with duplicate channel names the lowest index is returned; if none
				// matches, the -1 defaults set at the start remain.
				for (int i = 0; i < CurrentFrame.OriginalComtrade.AnalogSignals.Count && !found; i++)
				{
					if (CurrentFrame.OriginalComtrade.AnalogSignals[i].Channel == signal_Name)
					{
						signalAnalog = i;
						calcType = SignalViewCalculateType.Transient;
						found = true;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Brings every slot of SignalViewData.OperationList into line with NumberOfOperation:
		/// slots below that count are recomputed one by one, and slots from it up to
		/// Constants.MaxNumberOfOperation are cleared. OperationList must hold at least
		/// MaxNumberOfOperation entries, each with at least four Signals.
		/// </summary>
		public void UpdateAllOperationForCalculate()
		{
			for (int i = 0; i < SignalViewData.NumberOfOperation; i++)
			{
				// Each active operation is handed over together with its position i in the list.
				UpdateSelectedOperationForCalculate(SignalViewData.OperationList[i], i);
			}
			// For example, with NumberOfOperation 2 and MaxNumberOfOperation 5, slots 2, 3 and 4
			// are cleared; if NumberOfOperation already equals the maximum, this loop does
			// nothing.
			for (int j = SignalViewData.NumberOfOperation; j < Constants.MaxNumberOfOperation; j++)
			{
				// Each of the four signal entries of an unused slot gets AnalogSignal, NoneSignal
				// and -1 for both indices, the same values CalculateCalcTypeAndSignalAnalogDigital
				// returns for an unmatched name.
				for (int k = 0; k < 4; k++)
				{
					SignalViewData.OperationList[j].Signals[k].Operation_CalcType = SignalViewCalculateType.AnalogSignal;
					SignalViewData.OperationList[j].Signals[k].Operation_Signal = Constants.NoneSignal;
					SignalViewData.OperationList[j].Signals[k].Operation_Signal_Analog = -1;
					SignalViewData.OperationList[j].Signals[k].Operation_Signal_Digital = -1;
				}
			}
			// With no operations left, the calculated table rows are dropped and AutoAddTime goes
			// back to 0.0; with one or more operations, this method leaves both unchanged.
			if (SignalViewData.NumberOfOperation == 0)
			{
				SignalViewData.DtblCalculated.Rows.Clear();
				SignalViewData.AutoAddTime = 0.0;
			}
		}
	}
}

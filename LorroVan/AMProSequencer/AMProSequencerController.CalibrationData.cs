/*
 * Keeps four calibration groups (analog output, voltage/current, binary input, analog input) as
 * flat row-major lists of Content cells and wraps each row in a DataTable for display, with a row
 * label in the first column. Each group is always handled in that same order, so one flat sequence
 * of values can be turned into brace-grouped text, parsed back from text, or uploaded in a single
 * call. InitializeCalibrationDataSources builds every list, its defaults and its table before
 * taking a snapshot of the default values as text. LoadCalibrationData turns a device array into
 * the same text and reads the time clock value that follows the table values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using QuareLia;
using LorroVan.Master;
using QuareLia.Arithmetic;
using LorroVan.General;
using QuareLia.DataManager;
using QuareLia.ComponentModel;
using System.Drawing;

namespace LorroVan.AMProSequencer
{
	public partial class AMProSequencerController : MasterController
	{
		private SaveAndLoadZedGraphs graph;
		private bool _signal = false;
		private bool _magnitude = false;
		private bool _phase = false;
		private bool _real = false;
		private bool _imaginary = false;
		private bool _color = false;
		private bool _frequency = false;
		InstrumentReportElement instrumentReportElement;
		ExitationReportElement ctExitationReportElement;
		CBTimingReportElement cbTimingReportElement;
		Base_ReportElement _ReportElement;
		SequencerTestTypes sequencerTestTypes;

		public DetailViewTabs DetailViewSelectedTab;
		public double MaxX = 0;
		List<double> rctAct;
		DateTime dateTimeRctAct;

		public double resistanceCTCalculatedForCurrentCorrection;
		public double inductanceCTCalculatedForCurrentCorrection;
		#region xCTM
		double S1_A1;
		double S1_A2;
		double S1_A3;
		double S1_A4;
		double S1_A5;
		double S1_A6;
		double S1_A7;
		double S1_A8;
		double S1_A9;
		double S1_B1;
		double S1_B2;
		double S1_B3;
		double S1_B4;
		double S1_B5;
		double S1_B6;
		double S1_B7;
		double S1_B8;
		double S1_B9;
		double S1_C1;
		double S1_C2;
		double S1_C3;
		double S1_C4;
		double S1_C5;
		double S1_C6;
		double S1_C7;
		double S1_C8;
		double S1_C9;
		#endregion
		public bool isForQuickUpOrQuickDown;

		/// <summary>
		/// Text snapshots in the GetStringOfCalibrationData format: current values when
		/// GetStringOfCalibrationDataCurrentValues runs, defaults after initialization or a reset,
		/// and the values last read from the device.
		/// </summary>
		public string CalibrationDataCurrentValues { get; set; }
		public string CalibrationDataDefaultValues { get; set; }
		public string CalibrationDataDeviceValues { get; set; }
		/// <summary>
		/// Taken from the int that follows all four groups in the array passed to
		/// LoadCalibrationData.
		/// </summary>
		public int TimeClockCalibration { get; set; }
		/// <summary>
		/// Each cell holds a Content; column 0 is a label, and columns 1 onward are slices of the
		/// matching calibration list.
		/// </summary>
		public DataTable DtblCalibrationAnalogOutput { get; set; }

		public DataTable DtblCalibrationVoltageCurrent { get; set; }

		public DataTable DtblCalibrationBinaryInput { get; set; }

		public DataTable DtblCalibrationAnalogInput { get; set; }
		/// <summary>
		/// Initial lists with default values for calibration
		/// </summary>
		private void InitializeCalibrationDataSources()
		{
			// The four groups must all be built before the snapshot below, because
			// GetStringOfCalibrationData reads all four lists.
			InitialCalibrationAnalogOutput();
			InitialCalibrationVoltageCurrent();
			InitialCalibrationBinaryInput();
			InitialCalibrationAnalogInput();
			GetStringOfCalibrationDataDefaultValues();
		}

		/// <summary>
		/// load data contain calibration analog output,voltage/current,binary input,AnalogInput, time clock in one data to be set values of them
		/// for read sequencer after chanche calibration
		/// </summary>
		/// <param name="data">data to parse</param>
		public override void LoadCalibrationData(int[] data)
		{
			// The formatter reads only the first endData entries, so the trailing time clock value
			// is left out of this text.
			CalibrationDataDeviceValues = GetStringOfCalibrationData(data);
			// endData is the total count of table values, which is also the index of the time
			// clock. For example, group sizes of 40, 20, 30 and 50 give endData 140, so data[140]
			// is read; the array must be at least endData + 1 long.
			int endData = Constants.CountCalibrationAnalogOutputRows * Constants.CountCalibrationAnalogOutputColumns + Constants.CountCalibrationVoltageCurrentRows * Constants.CountCalibrationVoltageCurrentColumns + Constants.CountCalibrationBinaryInputRows * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationAnalogInputRows * Constants.CountCalibrationAnalogInputColumns; ;
			TimeClockCalibration = data[endData];
		}

		/// <summary>
		/// Get string of all calibration data
		/// </summary>
		public void GetStringOfCalibrationDataCurrentValues()
		{
			// Same computation as the default snapshot; the two differ only in when they are
			// called.
			CalibrationDataCurrentValues = GetStringOfCalibrationData();
		}

		/// <summary>
		/// Get string of all calibration data
		/// </summary>
		public void GetStringOfCalibrationDataDefaultValues()
		{
			CalibrationDataDefaultValues = GetStringOfCalibrationData();
		}

		/// <summary>
		/// Get string of all calibration data
		/// </summary>
		/// <returns></returns>
		public string GetStringOfCalibrationData()
		{
			List<int> data = new List<int>();
			// Each double is cast to int, which truncates toward zero: 3.7 becomes 3 and -3.7
			// becomes -3. The text therefore holds whole numbers only.
			data.AddRange(CalibrationAnalogOutputList.ConvertAll(r => (int)r.Value));
			data.AddRange(CalibrationVoltageCurrentList.ConvertAll(r => (int)r.Value));
			data.AddRange(CalibrationBinaryInputList.ConvertAll(r => (int)r.Value));
			data.AddRange(CalibrationAnalogInputList.ConvertAll(r => (int)r.Value));
			return GetStringOfCalibrationData(data.ToArray());
		}

		/// <summary>
		/// Get string of all calibration data
		/// </summary>
		/// <param name="data">if equals to null it's read from variaable</param>
		/// <returns></returns>
		public string GetStringOfCalibrationData(int[] data)
		{
			// index moves past each group in turn, so data must list the groups in the order
			// analog output, voltage/current, binary input, analog input.
			int index = 0;
			string str = "";

			for (int i = 0; i < Constants.CountCalibrationAnalogOutputRows * Constants.CountCalibrationAnalogOutputColumns; i++)
				str += (i == 0 ? "{" : (i % Constants.CountCalibrationAnalogOutputColumns == 0 ? "}" + ",\n{" : ",")) + data[index + i];
			// Groups are separated by "}," followed by blank lines. The parser removes the
			// newlines, so the groups become one flat comma-separated sequence again.
			str += "}" + ",\n" + "\n" + "\n" + "\n";
			index += Constants.CountCalibrationAnalogOutputRows * Constants.CountCalibrationAnalogOutputColumns;

			for (int i = 0; i < Constants.CountCalibrationVoltageCurrentRows * Constants.CountCalibrationVoltageCurrentColumns; i++)
				str += (i == 0 ? "{" : (i % Constants.CountCalibrationVoltageCurrentColumns == 0 ? "}" + ",\n{" : ",")) + data[index + i];
			str += "}" + ",\n" + "\n" + "\n" + "\n";

			int indexRow = 0;
			index += Constants.CountCalibrationVoltageCurrentRows * Constants.CountCalibrationVoltageCurrentColumns;
			for (int i = 0; i < Constants.CountCalibrationBinaryInputRows * Constants.CountCalibrationBinaryInputColumns; i++)
			{
				// At a row start, i / columns is the index of the row that is starting; rows 0 and
				// 1 are numbered the same way.
				indexRow = i / Constants.CountCalibrationBinaryInputColumns;
				// Rows with index 2, 5 and 8 get an extra blank line before them, which only
				// groups the text visually.
				str += (i == 0 ? "{" : (i % Constants.CountCalibrationBinaryInputColumns == 0 ? "}" + ",\n" + (indexRow == 2 || indexRow == 5 || indexRow == 8 ? "\n" : "") + "{" : ",")) + data[index + i];
			}
			str += "}" + ",\n" + "\n" + "\n" + "\n";


			index += Constants.CountCalibrationBinaryInputRows * Constants.CountCalibrationBinaryInputColumns;
			indexRow = 0;
			for (int i = 0; i < Constants.CountCalibrationAnalogInputRows * Constants.CountCalibrationAnalogInputColumns; i++)
			{
				indexRow = i / Constants.CountCalibrationAnalogInputColumns;
				// Rows 1–3 and 24–27 start on a new line, with an extra blank line before rows 3,
				// 24 and 27. All other rows continue on the same line as "},{". For example, row 3
				// begins "},\n\n{" and row 5 begins "},{".
				str += (i == 0 ? "{" : (i % Constants.CountCalibrationAnalogInputColumns == 0 ? "}" + "," + (indexRow <= 3 || indexRow >= 24 && indexRow <= 27 ? "\n" : "") + (indexRow == 3 || indexRow == 24 || indexRow == 27 ? "\n" : "") + "{" : ",")) + data[index + i];

			}
			str += "}";
			return str;
		}

		/// <summary>
		/// send calibration data in one list in one command to set all of them
		/// </summary>
		public void UploadCalibrationData()
		{
			List<Content> data = new List<Content>();
			// Concatenates the groups in the same order the text format and the parser use, so the
			// device receives one flat sequence.
			data.AddRange(CalibrationAnalogOutputList);
			data.AddRange(CalibrationVoltageCurrentList);
			data.AddRange(CalibrationBinaryInputList);
			data.AddRange(CalibrationAnalogInputList);
			UploadCalibration(data);
			// The list is cleared once UploadCalibration returns, so any reference that call kept
			// would see an empty list.
			data.Clear();
			data = null;
		}

		/// <summary>
		/// Load all calibration data from string and send UploadCalibration
		/// it's used for load data from file
		/// </summary>
		/// <param name="str"></param>
		public void LoadCalibrationDataFromStringAndUploadCalibration(string str, bool uploadCalibration, bool loadToVariable)
		{
			// When both flags are false the string is ignored entirely.
			if (uploadCalibration || loadToVariable)
			{
				try
				{
					List<double> data = new List<double>();
					// The brackets, semicolons and line breaks that the formatter adds are
					// removed, leaving one comma-separated token per value. Values that differ
					// only in layout therefore parse the same way. Tokens beyond the total count
					// of table values are ignored.
					string[] arrayValue = str.
						Replace("{", "").
						Replace(";", "").
						Replace("}", "").
						Replace("(", "").
						Replace(")", "").
						Replace("\r\n", "").
						Replace("\n", "").
						Split(',');
					int startIndex = 0;
					for (int i = 0; i < Constants.CountCalibrationAnalogOutputRows * Constants.CountCalibrationAnalogOutputColumns; i++)
					{
						// Values are assigned as they are parsed, so a bad token part-way through
						// leaves the earlier cells already changed.
						if (loadToVariable)
							CalibrationAnalogOutputList[i].Value = double.Parse(arrayValue[startIndex + i]);
						if (uploadCalibration)
							data.Add(double.Parse(arrayValue[startIndex + i]));
					}
					startIndex += Constants.CountCalibrationAnalogOutputRows * Constants.CountCalibrationAnalogOutputColumns;

					for (int i = 0; i < Constants.CountCalibrationVoltageCurrentRows * Constants.CountCalibrationVoltageCurrentColumns; i++)
					{
						if (loadToVariable)
							CalibrationVoltageCurrentList[i].Value = double.Parse(arrayValue[startIndex + i]);
						if (uploadCalibration)
							data.Add(double.Parse(arrayValue[startIndex + i]));
					}
					startIndex += Constants.CountCalibrationVoltageCurrentRows * Constants.CountCalibrationVoltageCurrentColumns;


					for (int i = 0; i < Constants.CountCalibrationBinaryInputRows * Constants.CountCalibrationBinaryInputColumns; i++)
					{
						if (loadToVariable)
							CalibrationBinaryInputList[i].Value = double.Parse(arrayValue[startIndex + i]);
						if (uploadCalibration)
							data.Add(double.Parse(arrayValue[startIndex + i]));
					}
					startIndex += Constants.CountCalibrationBinaryInputRows * Constants.CountCalibrationBinaryInputColumns;

					for (int i = 0; i < Constants.CountCalibrationAnalogInputRows * Constants.CountCalibrationAnalogInputColumns; i++)
					{
						if (loadToVariable)
							CalibrationAnalogInputList[i].Value = double.Parse(arrayValue[startIndex + i]);
						if (uploadCalibration)
							data.Add(double.Parse(arrayValue[startIndex + i]));
					}
					// The upload happens only after every group parsed, so a failure never sends
					// partial data.
					if (uploadCalibration)
						UploadCalibration(data);
				}
				catch
				{
					// Too few tokens (index out of range) or a non-numeric token (format error)
					// both end up here with the same message.
					OnControllerShowMessageBox(new OnControllerShowMessageEventArgs() { Message = "Data Is Not Correct to load" });
				}
			}

		}
		/// <summary>
		/// Set calibration contents to default.it's called chanching mode
		/// </summary>
		public void SetValueMinMaxOfContentForCalibrationData()
		{
			// Resets every group using the current NewOldTypeForCalibration, then refreshes the
			// default snapshot so it matches the new defaults.
			SetDefaultCalibrationAnalogOutputValues();
			SetDefaultCalibrationVoltageCurrentValues();
			SetDefaultCalibrationBinaryInputValues();
			SetDefaultCalibrationAnalogInputValues();
			GetStringOfCalibrationDataDefaultValues();
		}

		private void InitialCalibrationAnalogOutput()
		{
			// The list is row-major: the cell at row r, column c sits at r * columns + c.
			CalibrationAnalogOutputList = new List<Content>();
			for (int i = 0; i < Constants.CountCalibrationAnalogOutputColumns * Constants.CountCalibrationAnalogOutputRows; i++)
			{
				// The first AnalogVoltageOutputCount rows count as voltage rows; this check
				// affects only the cell format and background colour.
				bool IsVoltage = (i < Constants.AnalogVoltageOutputCount * Constants.CountCalibrationAnalogOutputColumns);
				// True for the last column of each row. For example, with 4 columns, i = 3 and i =
				// 7 give (i + 1) % 4 == 0.
				bool isValueColumn = ((i + 1) % Constants.CountCalibrationAnalogOutputColumns == 0);


				// The last column is unsigned and editable. The other columns are signed, editable
				// in voltage rows and read-only in the remaining rows. Voltage rows are shaded
				// LemonChiffon.
				CalibrationAnalogOutputList.Add(new Content(GlobalSetting, (isValueColumn ? FormatTypes.UnsignedEditableGrid : (IsVoltage ? FormatTypes.SignedEditable : FormatTypes.SignedReadOnlyGrid)), XRioData, TypeOfTextNumbers.NumberWithoutEmpty) { DefaultBackColor = (IsVoltage ? Color.LemonChiffon : Color.White) });

			}
			// Defaults are set before the table is built, so the rows wrap cells that already hold
			// their starting values.
			SetDefaultCalibrationAnalogOutputValues();
			DtblCalibrationAnalogOutput = new DataTable();
			// One more column than the data columns, for the row label; column names come from the
			// column-name enum cast by index.
			for (int i = 0; i < Constants.CountCalibrationAnalogOutputColumns + 1; i++)
				DtblCalibrationAnalogOutput.Columns.Add(((DtblCalibrationAnalogOutputColumnNames)i).ToString(), typeof(Content));
			for (int i = 0; i < Constants.CountCalibrationAnalogOutputRows; i++)
				DtblCalibrationAnalogOutput.Rows.Add(new List<Content>(new Content[] { new Content(((DtblCalibrationAnalogOutputRowNames)i).GetDescription(), XRioData, true) }).Concat<Content>(CalibrationAnalogOutputList.GetRange(i * Constants.CountCalibrationAnalogOutputColumns, Constants.CountCalibrationAnalogOutputColumns)).ToArray());
		}

		public void SetDefaultCalibrationAnalogOutputValues()
		{
			for (int rowIndex = 0; rowIndex < Constants.CountCalibrationAnalogOutputRows; rowIndex++)
				SetDefaultCalibrationAnalogOutputValuesByRowIndex(rowIndex);
		}

		public void SetDefaultCalibrationAnalogOutputValuesByRowIndex(int rowIndex)
		{

			// Rows 0–5 take the voltage constants and later rows take the current constants; this
			// limit is fixed here and does not use AnalogVoltageOutputCount. Only the first four
			// cells of a row are set.
			if (rowIndex <= 5)
			{
				// Row 3 uses the Aux DC constant for its two DC cells; its AC and time cells use
				// the same constants as the other voltage rows.
				if (rowIndex == 3)
				{
					Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns], Constants.CalibrationAnalogOutputVoltageValuesDC_Aux, NewOldTypeForCalibration, true);
					Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns + 1], Constants.CalibrationAnalogOutputVoltageValuesDC_Aux, NewOldTypeForCalibration, false);
				}
				else
				{
					Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns], Constants.CalibrationAnalogOutputVoltageValuesDC, NewOldTypeForCalibration, true);
					Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns + 1], Constants.CalibrationAnalogOutputVoltageValuesDC, NewOldTypeForCalibration, false);
				}
				Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns + 2], Constants.CalibrationAnalogOutputVoltageValuesAC, NewOldTypeForCalibration, false);
				Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns + 3], Constants.CalibrationAnalogOutputVoltageTime, NewOldTypeForCalibration, false);

			}
			else
			{
				Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns], Constants.CalibrationAnalogOutputCurrentValuesDC, NewOldTypeForCalibration, true);
				Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns + 1], Constants.CalibrationAnalogOutputCurrentValuesDC, NewOldTypeForCalibration, false);
				Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns + 2], Constants.CalibrationAnalogOutputCurrentValuesAC, NewOldTypeForCalibration, false);
				Utilities.SetValueMinMaxOfContentForCalibration(CalibrationAnalogOutputList[rowIndex * Constants.CountCalibrationAnalogOutputColumns + 3], Constants.CalibrationAnalogOutputCurrentTime, NewOldTypeForCalibration, false);
			}
		}
		private void InitialCalibrationVoltageCurrent()
		{
			CalibrationVoltageCurrentList = new List<Content>();
			for (int i = 0; i < Constants.CountCalibrationVoltageCurrentColumns * Constants.CountCalibrationVoltageCurrentRows; i++)
			{
				// The format follows the parity of the flat index: even indexes are unsigned, odd
				// ones signed. This matches column 0 versus column 1 when each row has two
				// columns, which is what SetDefaultCalibrationVoltageCurrentValuesByRowIndex
				// assumes.
				CalibrationVoltageCurrentList.Add(new Content(GlobalSetting, (i % 2 == 0 ? FormatTypes.UnsignedEditable : FormatTypes.SignedEditableGrid), XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, i % 2 == 0));
			}

			SetDefaultCalibrationVoltageCurrentValues();
			DtblCalibrationVoltageCurrent = new DataTable();
			for (int i = 0; i < Constants.CountCalibrationVoltageCurrentColumns + 1; i++)
				DtblCalibrationVoltageCurrent.Columns.Add(((DtblCalibrationVoltageCurrentColumnNames)i).ToString(), typeof(Content));
			for (int i = 0; i < Constants.CountCalibrationVoltageCurrentRows; i++)
				DtblCalibrationVoltageCurrent.Rows.Add(new List<Content>(new Content[] { new Content(((DtblCalibrationVoltageCurrentRowNames)i).GetDescription(), XRioData, true) }).Concat<Content>(CalibrationVoltageCurrentList.GetRange(i * Constants.CountCalibrationVoltageCurrentColumns, Constants.CountCalibrationVoltageCurrentColumns)).ToArray());
		}

		public void SetDefaultCalibrationVoltageCurrentValues()
		{
			for (int rowIndex = 0; rowIndex < Constants.CountCalibrationVoltageCurrentRows; rowIndex++)
				SetDefaultCalibrationVoltageCurrentValuesByRowIndex(rowIndex);
		}

		public void SetDefaultCalibrationVoltageCurrentValuesByRowIndex(int rowIndex)
		{
			// The flag passed is true for odd rows and false for even rows; for example, rowIndex
			// 3 passes true.
			Utilities.SetValueMinMaxOfContentForCalibration(CalibrationVoltageCurrentList[rowIndex * Constants.CountCalibrationVoltageCurrentColumns], Constants.CalibrationVoltageCurrentSPI, NewOldTypeForCalibration, !(rowIndex % 2 == 0));
			Utilities.SetValueMinMaxOfContentForCalibration(CalibrationVoltageCurrentList[rowIndex * Constants.CountCalibrationVoltageCurrentColumns + 1], Constants.CalibrationVoltageCurrentValue, NewOldTypeForCalibration, !(rowIndex % 2 == 0));

		}
		private void InitialCalibrationBinaryInput()
		{
			CalibrationBinaryInputList = new List<Content>();
			for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns * Constants.CountCalibrationBinaryInputRows; i++)
			{
				// The last column of each row is signed and all earlier columns are unsigned, both
				// editable.
				CalibrationBinaryInputList.Add(new Content(GlobalSetting, ((i + 1) % Constants.CountCalibrationBinaryInputColumns == 0 ? FormatTypes.SignedEditable : FormatTypes.UnsignedEditable), XRioData, TypeOfTextNumbers.NumberWithoutEmpty));
			}
			SetDefaultCalibrationBinaryInputValues();
			DtblCalibrationBinaryInput = new DataTable();
			for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns + 1; i++)
				DtblCalibrationBinaryInput.Columns.Add(((DtblCalibrationBinaryInputColumnNames)i).ToString(), typeof(Content));
			for (int i = 0; i < Constants.CountCalibrationBinaryInputRows; i++)
				DtblCalibrationBinaryInput.Rows.Add(new List<Content>(new Content[] { new Content(((DtblCalibrationBinaryInputRowNames)i).GetDescription(), XRioData, true) }).Concat<Content>(CalibrationBinaryInputList.GetRange(i * Constants.CountCalibrationBinaryInputColumns, Constants.CountCalibrationBinaryInputColumns)).ToArray());

		}

		public void SetDefaultCalibrationBinaryInputValues()
		{
			for (int rowIndex = 0; rowIndex < Constants.CountCalibrationBinaryInputRows; rowIndex++)
				SetDefaultCalibrationBinaryInputValuesByRowIndex(rowIndex);
		}
	}



}

/*
 * Holds the measured pick-up and drop-off results of one test point as Content values, on top of
 * the state, fault type and user comment kept by BaseTestPointElement. The constructor builds each
 * Content with its format, default and read-only flag. SetFrom copies another instance's values
 * into these existing objects. GetXml and LoadXml write and read them as child elements of a
 * BasePickUpDropOff element. ClearErrors, GetErrors and Dispose each start with the base and then
 * cover all six Content properties.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia.DataManager
{
	public class BasePickUpDropOff : BaseTestPointElement, IDisposable, IXmlProvider, IErrorWarningProvider
	{
		private Content TNom;

		private Content TNomDouble;

		private Content TMin;

		private Content TMinDouble;

		private Content TMax;

		private Content TMaxDouble;

		private Content TAct;

		private Content TActDouble;

		private Content Dev;

		[PropertyDescription("PickupAct", "", "")]
		public Content PickupAct
		{
			get;
			set;
		}

		[PropertyDescription("DropoffAct", "", "")]
		public Content DropoffAct
		{
			get;
			set;
		}

		[PropertyDescription("ErrorPickup", "", "")]
		public Content ErrorPickupAct
		{
			get;
			set;
		}

		[PropertyDescription("ErrorDropoff", "", "")]
		public Content ErrorDropoffAct
		{
			get;
			set;
		}

		[PropertyDescription("ResetRatioAct", "", "")]
		public Content RatioPickupDropoff
		{
			get;
			set;
		}

		[PropertyDescription("ResetRatio", "", "")]
		public Content ResetRatio
		{
			get;
			set;
		}

		public override bool IsVisible
		{
			get
			{
				return base.IsVisible;
			}
			set
			{
				base.IsVisible = value;
				// Applies the same visibility to the second curve so both curves show or hide
				// together; it relies on LineItem2, which the constructor creates and
				// RemoveGraphic sets to null.
				base.LineItem2.IsVisible = value;
			}
		}

		public BasePickUpDropOff(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
			: base(xRioData, hardwareData, globalSetting)
		{
			base.XRioData = xRioData;
			base.HardwareData = hardwareData;
			base.GlobalSetting = globalSetting;
			base.LineItem2 = new LineItem("");
			XRioDataContainer xRioData2 = base.XRioData;
			base.StateContent = new Content(base.State.ToString(), xRioData2, readOnly: true)
			{
				Tag = "StateContent"
			};
			base.UserComment = new Content("", base.XRioData)
			{
				Tag = "UserComment"
			};
			xRioData2 = base.XRioData;
			// The measured results are read-only and use NumberWithEmptyandNowIsEmpty, the same
			// type SetFrom checks to decide whether a source value is copied at all.
			PickupAct = new Content(base.GlobalSetting, FormatTypes.Current, xRioData2, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, readOnly: true, "No-Trip", "na")
			{
				Tag = "PickupAct"
			};
			xRioData2 = base.XRioData;
			DropoffAct = new Content(base.GlobalSetting, FormatTypes.Current, xRioData2, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, readOnly: true, "No-Trip", "na")
			{
				Tag = "DropoffAct"
			};
			xRioData2 = base.XRioData;
			RatioPickupDropoff = new Content(base.GlobalSetting, FormatTypes.NoUnit_Double, xRioData2, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, readOnly: true, "na", "na")
			{
				Tag = "RatioPickupDropoff"
			};
			xRioData2 = base.XRioData;
			// ResetRatio is the one editable setting here, with a default of 0.95 and
			// NumberWithoutEmpty instead of the type the results use.
			ResetRatio = new Content(base.GlobalSetting, FormatTypes.NoUnit_Double, xRioData2, TypeOfTextNumbers.NumberWithoutEmpty, 0.95, Constants.DoubleMax, Constants.DoubleMin, readOnly: false, "na", "na")
			{
				Tag = "ResetRatio"
			};
			xRioData2 = base.XRioData;
			ErrorPickupAct = new Content(base.GlobalSetting, FormatTypes.Percent_Dev, xRioData2, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, readOnly: true, "na", "na")
			{
				Tag = "ErrorPickupAct"
			};
			xRioData2 = base.XRioData;
			ErrorDropoffAct = new Content(base.GlobalSetting, FormatTypes.Percent_Dev, xRioData2, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, readOnly: true, "na", "na")
			{
				Tag = "ErrorDropoffAct"
			};
		}

		~BasePickUpDropOff()
		{
		}

		/// <summary>
		/// The data, hardware and setting objects are shared by reference, while text and numbers
		/// are written into this instance's own Content objects, which stay in place.
		/// </summary>
		public virtual void SetFrom(BasePickUpDropOff other)
		{
			base.XRioData = other.XRioData;
			base.HardwareData = other.HardwareData;
			base.GlobalSetting = other.GlobalSetting;
			base.State = other.State;
			base.FaultType = other.FaultType;
			base.UserComment.SText = other.UserComment.SText;
			base.StateContent.SText = other.StateContent.SText;
			// A source pickup result in the NumberWithEmptyandNowIsEmpty type only sets that type
			// here, and its value and format are not taken. Otherwise value and format are copied,
			// so a source holding 1.2 gives 1.2 here with the source format.
			if (other.PickupAct.TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
			{
				PickupAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
			}
			else
			{
				PickupAct.Value = other.PickupAct.Value;
				PickupAct.FormatType = other.PickupAct.FormatType;
			}
			if (other.DropoffAct.TypeOfTextNumber == TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty)
			{
				DropoffAct.TypeOfTextNumber = TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty;
			}
			else
			{
				DropoffAct.Value = other.DropoffAct.Value;
				DropoffAct.FormatType = other.DropoffAct.FormatType;
			}
			// The ratio, reset ratio and both errors are copied by value without that check.
			RatioPickupDropoff.Value = other.RatioPickupDropoff.Value;
			ResetRatio.Value = other.ResetRatio.Value;
			ErrorPickupAct.Value = other.ErrorPickupAct.Value;
			ErrorDropoffAct.Value = other.ErrorDropoffAct.Value;
		}

		public override void RemoveGraphic()
		{
			base.RemoveGraphic();
			base.LineItem2.Remove();
			base.LineItem2 = null;
		}

		public override void Dispose()
		{
			// Disposes the base first, then the state and comment texts and each result; an
			// exception from any step is caught and silently skips the remaining disposals.
			try
			{
				base.Dispose();
				base.StateContent.Dispose();
				base.UserComment.Dispose();
				PickupAct.Dispose();
				DropoffAct.Dispose();
				RatioPickupDropoff.Dispose();
				ResetRatio.Dispose();
				ErrorPickupAct.Dispose();
				ErrorDropoffAct.Dispose();
			}
			catch
			{
			}
		}

		public override XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get("BasePickUpDropOff"));
			// The base part comes first, followed by state, fault type as its int value, comment
			// and each Content wrapped in an element of its own name; LoadXml matches children by
			// name, so their order does not matter when reading.
			xElement.Add(base.GetXml());
			xElement.Add(new XElement(XName.Get("State"), base.State));
			xElement.Add(new XElement(XName.Get("FaultType"), base.FaultType));
			xElement.Add(new XElement(XName.Get("UserComment"), base.UserComment.SText));
			xElement.Add(new XElement(XName.Get("PickupAct"), PickupAct.GetXml()));
			xElement.Add(new XElement(XName.Get("DropoffAct"), DropoffAct.GetXml()));
			xElement.Add(new XElement(XName.Get("RatioPickupDropoff"), RatioPickupDropoff.GetXml()));
			xElement.Add(new XElement(XName.Get("ResetRatio"), ResetRatio.GetXml()));
			xElement.Add(new XElement(XName.Get("ErrorPickupAct"), ErrorPickupAct.GetXml()));
			xElement.Add(new XElement(XName.Get("ErrorDropoffAct"), ErrorDropoffAct.GetXml()));
			return xElement;
		}

		public override void LoadXml(XElement xElement)
		{
			string classsTag = "BasePickUpDropOff";
			try
			{
				// A null element throws on this line, and the catch reports it with an empty name
				// and path.
				if (xElement.Name == classsTag)
				{
					int result = -1;
					// Every child is cast to XElement, so a text or comment node among them
					// throws. The catch then records one Invalid element warning and stops
					// reading, while children read before that keep their values.
					for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
					{
						string localName = xElement2.Name.LocalName;
						if (localName != null)
						{
							switch (localName)
							{
							case "BaseTestPointElement":
								base.LoadXml(xElement2);
								continue;
							case "State":
								base.State = (TestState)Enum.Parse(typeof(TestState), xElement2.Value);
								continue;
							case "FaultType":
							{
								// Numeric text such as 3 is stored as is; other text is read as a
								// FaultTypesx name and stored as its int value.
								if (int.TryParse(xElement2.Value, out result))
								{
									base.FaultType = result;
									continue;
								}
								FaultTypesx faultTypesx = (FaultTypesx)Enum.Parse(typeof(FaultTypesx), xElement2.Value);
								base.FaultType = (int)faultTypesx;
								continue;
							}
							case "UserComment":
								base.UserComment.SText = xElement2.Value;
								continue;
							case "PickupAct":
								// The pickup result accepts either a nested Content element or a
								// plain number in the element text, which Utilities.ParseDouble
								// parses with the error list handed in.
								if (xElement2.FirstNode is XElement)
								{
									PickupAct.LoadXml(xElement2.FirstNode as XElement);
								}
								else
								{
									PickupAct.Value = Utilities.ParseDouble(xElement2, classsTag, base.ErrorWarnings);
								}
								continue;
							case "DropoffAct":
								if (xElement2.FirstNode is XElement)
								{
									DropoffAct.LoadXml(xElement2.FirstNode as XElement);
								}
								else
								{
									DropoffAct.Value = Utilities.ParseDouble(xElement2, classsTag, base.ErrorWarnings);
								}
								continue;
							case "RatioPickupDropoff":
								// These four results accept only the nested Content form; the
								// first child node is passed on as an XElement, or null when it is
								// not one.
								RatioPickupDropoff.LoadXml(xElement2.FirstNode as XElement);
								continue;
							case "ResetRatio":
								ResetRatio.LoadXml(xElement2.FirstNode as XElement);
								continue;
							case "ErrorPickupAct":
								ErrorPickupAct.LoadXml(xElement2.FirstNode as XElement);
								continue;
							case "ErrorDropoffAct":
								ErrorDropoffAct.LoadXml(xElement2.FirstNode as XElement);
								continue;
							}
						}
						// Reached only for names no case matched, since every case ends in
						// continue; the child is reported as a warning and reading goes on.
						base.ErrorWarnings.Add(new ErrorWarning("Unknown element", classsTag, xElement2.Name.LocalName, Utilities.GetPath(xElement2), ErrorWarningTypes.Warning));
					}
				}
				else
				{
					base.ErrorWarnings.Add(new ErrorWarning("Invalid element", classsTag, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				base.ErrorWarnings.Add(new ErrorWarning("Invalid element", classsTag, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
			}
		}

		public override void ClearErrors()
		{
			base.ClearErrors();
			PickupAct.ClearErrors();
			DropoffAct.ClearErrors();
			RatioPickupDropoff.ClearErrors();
			ResetRatio.ClearErrors();
			ErrorPickupAct.ClearErrors();
			ErrorDropoffAct.ClearErrors();
		}

		public override List<ErrorWarning> GetErrors()
		{
			// Starts from a copy of the base errors, so adding the Content errors leaves the list
			// the base returned unchanged.
			List<ErrorWarning> list = new List<ErrorWarning>(base.GetErrors());
			list.AddRange(PickupAct.GetErrors());
			list.AddRange(DropoffAct.GetErrors());
			list.AddRange(RatioPickupDropoff.GetErrors());
			list.AddRange(ResetRatio.GetErrors());
			list.AddRange(ErrorPickupAct.GetErrors());
			list.AddRange(ErrorDropoffAct.GetErrors());
			return list;
		}
	}
}

/*
 * Keeps a stability test point with no measured values of its own, only the state, fault type and
 * user comment from BaseTestPointElement. SetFrom copies another instance into these objects,
 * GetXml writes them under a BaseStability element and LoadXml reads them back. Error handling and
 * graphics go straight to the base.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
	public class BaseStability : BaseTestPointElement, IDisposable
	{
		public BaseStability(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
			: base(xRioData, hardwareData, globalSetting)
		{
			base.XRioData = xRioData;
			base.HardwareData = hardwareData;
			base.GlobalSetting = globalSetting;
			XRioDataContainer xRioData2 = base.XRioData;
			base.StateContent = new Content(base.State.ToString(), xRioData2)
			{
				Tag = "StateContent"
			};
			base.UserComment = new Content("", base.XRioData)
			{
				Tag = "UserComment"
			};
		}

		~BaseStability()
		{
		}

		/// <summary>
		/// Shares the data, hardware and setting objects by reference and copies state, fault type
		/// and both texts into this instance's own Content objects.
		/// </summary>
		public virtual void SetFrom(BaseStability other)
		{
			base.XRioData = other.XRioData;
			base.HardwareData = other.HardwareData;
			base.GlobalSetting = other.GlobalSetting;
			base.State = other.State;
			base.FaultType = other.FaultType;
			base.UserComment.SText = other.UserComment.SText;
			base.StateContent.SText = other.StateContent.SText;
		}

		public override void RemoveGraphic()
		{
			base.RemoveGraphic();
		}

		public override void Dispose()
		{
			// An exception from the base or either Content is caught and skips whatever disposals
			// remain.
			try
			{
				base.Dispose();
				base.StateContent.Dispose();
				base.UserComment.Dispose();
			}
			catch
			{
			}
		}

		public override XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get("BaseStability"));
			xElement.Add(base.GetXml());
			xElement.Add(new XElement(XName.Get("State"), base.State));
			xElement.Add(new XElement(XName.Get("FaultType"), base.FaultType));
			xElement.Add(new XElement(XName.Get("UserComment"), base.UserComment.SText));
			return xElement;
		}

		public override void LoadXml(XElement xElement)
		{
			string classsTag = "BaseStability";
			try
			{
				if (xElement.Name == classsTag)
				{
					int result = -1;
					// A child that is not an XElement fails the cast, and the catch records one
					// Invalid element warning and stops reading further children.
					for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
					{
						string localName = xElement2.Name.LocalName;
						// Children named BaseTestPointElement, and any with a null name, go to the
						// base loader; the others are matched by name below.
						if (localName != null && (!(localName == "BaseTestPointElement")))
						{
							if (localName == "State")
							{
								base.State = (TestState)Enum.Parse(typeof(TestState), xElement2.Value);
							}
							else if (localName == "FaultType")
							{
								// Numeric text is stored as is; otherwise the text is read as a
								// FaultTypesx name and its int value stored.
								if (int.TryParse(xElement2.Value, out result))
								{
									base.FaultType = result;
								}
								else
								{
									FaultTypesx faultTypesx = (FaultTypesx)Enum.Parse(typeof(FaultTypesx), xElement2.Value);
									base.FaultType = (int)faultTypesx;
								}
							}
							else if (localName == "UserComment")
							{
								base.UserComment.SText = xElement2.Value;
							}
							else
							{
								// An unmatched name only adds a warning, and the loop moves on to
								// the next child.
								base.ErrorWarnings.Add(new ErrorWarning("Unknown element", classsTag, xElement2.Name.LocalName, Utilities.GetPath(xElement2), ErrorWarningTypes.Warning));
							}
						}
						else
						{
							base.LoadXml(xElement2);
						}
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
		}

		public override List<ErrorWarning> GetErrors()
		{
			// Returns a new list copied from the base errors, since this class adds none of its
			// own.
			return new List<ErrorWarning>(base.GetErrors());
		}
	}
}

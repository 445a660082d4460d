/*
 * Groups three test sections (timing, contact resistance and minimum operating voltage) under one
 * node that is written to and read from XML. It also gathers the warnings raised while loading.
 * GetXml puts each section inside a wrapper element named after its property. LoadXml unwraps each
 * wrapper by name and passes the wrapper's first child to that section's own LoadXml, so the
 * wrapper names in both methods must stay identical. Warnings found at this level go into
 * ErrorWarnings, while ClearErrors and GetErrors also reach down into the three sections. The
 * _checked flag is computed from the sections and not stored here.
 */
#define Trace

using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    /// <summary>
    /// Circuit_BreakerClass class is used to hold MODULE 3: Circuit Breaker  
    /// that is both CIRCUIT_ 1 and CIRCUIT_ 2 node 
    /// </summary>
	public  class Circuit_BreakerClass : IDisposable
    {
        #region Public Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Circuit_BreakerClass()
        {
            // The three sections are created up front so that GetXml, LoadXml, ClearErrors and
            // _checked can call into them directly without null checks.
            ErrorWarnings = new List<ErrorWarning>();

        
              this.Timing_Test = new Timing_TestClass();
        
              this.Contact_Resistance = new Contact_ResistanceClass();
        
              this.Minimum_Voltage_To_Operate_Circuit_Breaker = new Minimum_Voltage_To_Operate_Circuit_BreakerClass();
        
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public Circuit_BreakerClass(Circuit_BreakerClass other)
        {
            // Each section is copied through its own Clone rather than by assigning the reference,
            // and the warning list is copied through Utilities.Clone.
            this.ErrorWarnings = QuareLia.Utilities.Clone(other.ErrorWarnings);
            this.Timing_Test = other.Timing_Test.Clone();
            this.Contact_Resistance = other.Contact_Resistance.Clone();
            this.Minimum_Voltage_To_Operate_Circuit_Breaker = other.Minimum_Voltage_To_Operate_Circuit_Breaker.Clone();
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Destructor
        /// </summary>
        ~Circuit_BreakerClass()
        {
        }
        #endregion

        #region Public properties

        public string TagName { get { return "Circuit_BreakerClass"; } }//Do not remove the comment.

        public List<ErrorWarning> ErrorWarnings { get; set; }
		public Timing_TestClass Timing_Test { get; set; }
		public Contact_ResistanceClass Contact_Resistance { get; set; }
		public Minimum_Voltage_To_Operate_Circuit_BreakerClass Minimum_Voltage_To_Operate_Circuit_Breaker { get; set; }
        /// <summary>
        /// Reading gives true as soon as any one of the three sections reports _checked. The
        /// internal setter chains the assignment, so all three sections receive the same value.
        /// </summary>
        public bool _checked 
        {
			get
			{
				return Timing_Test._checked  || Contact_Resistance._checked  || Minimum_Voltage_To_Operate_Circuit_Breaker._checked ;
			}
			internal set 
			{
				Timing_Test._checked = Contact_Resistance._checked = Minimum_Voltage_To_Operate_Circuit_Breaker._checked = value;
			}
		}
        #endregion

        #region Public methods
        public Circuit_BreakerClass Clone()
        {
            return new Circuit_BreakerClass(this);
        }
        /// <summary>
        /// This level writes no content of its own and only forwards forReport to the sections.
        /// Sections appear in a fixed order: timing, contact resistance, then minimum voltage.
        /// </summary>
        public XElement GetXml(bool forReport=false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            
        		    xElement.Add(new XElement(XName.Get("Timing_Test"),Timing_Test.GetXml(forReport)));
        		    xElement.Add(new XElement(XName.Get("Contact_Resistance"),Contact_Resistance.GetXml(forReport)));
        		    xElement.Add(new XElement(XName.Get("Minimum_Voltage_To_Operate_Circuit_Breaker"),Minimum_Voltage_To_Operate_Circuit_Breaker.GetXml(forReport)));
        		
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null argument also takes this branch, because xElement?.Name yields null; the
                // warning then carries an empty name and path. The comparison includes the
                // namespace, so a correctly named element that sits in a namespace is rejected.
                if (xElement?.Name != XName.Get(TagName))
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    return;
                }
                // Every child node is cast to XElement. A text or comment node among the children
                // makes the cast throw, which ends the loop in the catch below; sections loaded
                // before that point keep what they read.
                for (XElement xElement1 = (XElement)xElement.FirstNode; xElement1 != null; xElement1 = (XElement)xElement1.NextNode)
                {
                    switch (xElement1.Name.LocalName)
                    {
                        
        		        case "Timing_Test":
        		            // An empty wrapper has no FirstNode, so the section's LoadXml receives
        		            // null and records its own warning. A wrapper that appears twice is
        		            // loaded twice, and the later one wins.
        		            Timing_Test.LoadXml(xElement1.FirstNode as XElement);
        		            break;
        		        case "Contact_Resistance":
        		            Contact_Resistance.LoadXml(xElement1.FirstNode as XElement);
        		            break;
        		        case "Minimum_Voltage_To_Operate_Circuit_Breaker":
        		            Minimum_Voltage_To_Operate_Circuit_Breaker.LoadXml(xElement1.FirstNode as XElement);
        		            break;
        		
                
                        // Unrecognised children are reported and skipped, so later siblings still
                        // load. The warning holds this node's name together with the path of the
                        // offending child.
                        default:
                            ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement1), ErrorWarningTypes.Warning));
                            break;
                    }
                }
            }
            catch
            {
                // Any exception raised inside the loop, including one from a section's LoadXml, is
                // turned into a single warning on this node instead of propagating to the caller.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Clears this node's own warnings first and then each section's, so one call resets the
        /// whole subtree.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            
		          Timing_Test.ClearErrors();
		          Contact_Resistance.ClearErrors();
		          Minimum_Voltage_To_Operate_Circuit_Breaker.ClearErrors();
		 
        }
        /// <summary>
        /// Builds a new list containing this node's warnings, then those of timing, contact
        /// resistance and minimum voltage in that order. Editing the returned list leaves
        /// ErrorWarnings unchanged.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            
		          errorWarnings.AddRange(Timing_Test.GetErrors());
		          errorWarnings.AddRange(Contact_Resistance.GetErrors());
		          errorWarnings.AddRange(Minimum_Voltage_To_Operate_Circuit_Breaker.GetErrors());
		 	 return errorWarnings;
        }

        /// <summary>
        /// Disposes each section and nulls every reference. The ?. checks make a second call do
        /// nothing. Afterwards ErrorWarnings is null, so a later ClearErrors or GetErrors call
        /// throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                
        		        Timing_Test?.Dispose();
        		        Timing_Test = null;
        		        Contact_Resistance?.Dispose();
        		        Contact_Resistance = null;
        		        Minimum_Voltage_To_Operate_Circuit_Breaker?.Dispose();
        		        Minimum_Voltage_To_Operate_Circuit_Breaker = null;
        		
            }
            catch { }
        }
        #endregion
   }
}

/*
 * Holds one integer counter, which each new instance sets to zero.
 */
using System; using System.IO; using System.Xml.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class CounterClass
    {
        #region Parameters
        public int Counter { get; set; }
        #endregion
        public CounterClass()
        {
            this.Counter = 0;
        }
    }
}

/*
 * Groups a list of TestSet objects with three integer settings: TestMode, FaultType and RowNumber.
 * A TestStopAndDoNotAnalyzeResult flag is carried alongside them.
 */
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class TestPackage : System.IDisposable
    {
        public TestPackage()
        {
            TestSets = new List<TestSet>();
        }

        public TestPackage(int testMode, int faultType, int rowNumber) : this()
        {
            TestMode = testMode;
            FaultType = faultType;
            RowNumber = rowNumber;
        }

        /// <summary>
        /// Sets the three integers through the chained constructor and then starts the list with
        /// testSet.
        /// </summary>
        public TestPackage(TestSet testSet, int testMode, int faultType, int rowNumber) : this(testMode, faultType, rowNumber)
        {
            TestSets.Add(testSet);
        }

        ~TestPackage()
        {
        }

        public int TestMode { get; set; }

        public int FaultType { get; set; }

        public int RowNumber { get; set; }

        public bool TestStopAndDoNotAnalyzeResult { get; set; }

        public List<TestSet> TestSets { get; set; }

        /// <summary>
        /// The list is passed to Utilities.DisposeClear and then set to null, so TestSets must be
        /// null-checked after disposal.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (TestSets != null) Utilities.DisposeClear(TestSets);
                TestSets = null;
            }
            catch { }
        }
    }
}

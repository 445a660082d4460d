/*
 * Holds a list of TestInfo entries together with an integer TestFolkIndex.
 */
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class TestSet : System.IDisposable
    {
        public TestSet()
        {
            TestInfoList = new List<TestInfo>();
        }

        public TestSet(TestInfo testInfo) : this()
        {
            TestInfoList.Add(testInfo);
        }

        ~TestSet()
        {
        }

        public List<TestInfo> TestInfoList { get; set; }

        public int TestFolkIndex { get; set; }

        /// <summary>
        /// The list goes to Utilities.DisposeClear and is then set to null; exceptions are
        /// swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (TestInfoList != null) Utilities.DisposeClear(TestInfoList);
                TestInfoList = null;
            }
            catch { }
        }
    }
}

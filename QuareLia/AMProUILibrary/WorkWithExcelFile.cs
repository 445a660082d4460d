using System.Drawing;
using System;

namespace AMProUILibrary
{
    /// <summary>
    /// This class enables to you work with excel files in different fashions
    /// </summary>
    public class WorkWithExcelFile : IDisposable
    {

        /// <summary>
        /// Implements IDisposable so an instance can be wrapped in a using block; the class has no
        /// fields, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        public void CloseExcelFile()
        {
        }

        public void OpenExcelFile(string excelFileName)
        {
        }

        public void InsertinExcelFile(int v1, int v2, string v3, Color black)
        {
        }

        public void RunExcelFile(string excelFileName)
        {
        }

        public void InsertinExcelFile(int v1, int v2, string v3)
        {
        }

        public void OpenExcelFile(string cfgPath, int v)
        {
        }
    }
}

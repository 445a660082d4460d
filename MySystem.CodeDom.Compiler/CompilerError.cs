namespace MySystem.CodeDom.Compiler
{
    /// <summary>
    /// One error or warning of a compile, with its place in the source.
    /// </summary>
    public class CompilerError
    {
        public string FileName { get; set; } = "";
        public int Line { get; set; }
        public int Column { get; set; }
        public string ErrorNumber { get; set; } = "";
        public string ErrorText { get; set; } = "";
        public bool IsWarning { get; set; }

        /// <summary>
        /// "file(line,column) : error BC30451: text", or without the place when there is no file.
        /// </summary>
        public override string ToString()
        {
            string kind = IsWarning ? "warning" : "error";
            if (!string.IsNullOrEmpty(FileName))
                return string.Format("{0}({1},{2}) : {3} {4}: {5}", FileName, Line, Column, kind, ErrorNumber, ErrorText);
            return string.Format("{0} {1}: {2}", kind, ErrorNumber, ErrorText);
        }
    }
}

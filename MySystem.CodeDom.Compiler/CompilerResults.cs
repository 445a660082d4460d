using System.Reflection;

namespace MySystem.CodeDom.Compiler
{
    /// <summary>
    /// The outcome of a compile: its errors and warnings, and the loaded assembly when it succeeded.
    /// </summary>
    public class CompilerResults
    {
        public CompilerErrorCollection Errors { get; } = new CompilerErrorCollection();

        /// <summary>
        /// Null when the compile failed.
        /// </summary>
        public Assembly CompiledAssembly { get; set; }
    }
}

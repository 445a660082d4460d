using System.Collections.Specialized;

namespace MySystem.CodeDom.Compiler
{
    /// <summary>
    /// What a compile is asked for: the assemblies the source references beside the base ones
    /// (mscorlib, System, System.Core, Microsoft.VisualBasic) and where the result goes.
    /// </summary>
    public class CompilerParameters
    {
        /// <summary>
        /// Callers always ask for an in-memory assembly, which is what the provider makes.
        /// </summary>
        public bool GenerateInMemory { get; set; }

        /// <summary>
        /// File names or paths of referenced assemblies, e.g. "System.Xml.dll" or "\System.dll".
        /// </summary>
        public StringCollection ReferencedAssemblies { get; } = new StringCollection();
    }
}

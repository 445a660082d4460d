/*
 * Holds a compile's diagnostics; each entry's IsWarning flag decides whether HasErrors or
 * HasWarnings counts it.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace MySystem.CodeDom.Compiler
{
    public class CompilerErrorCollection : Collection<CompilerError>
    {
        /// <summary>
        /// An empty collection reports false here and for HasWarnings.
        /// </summary>
        public bool HasErrors { get { return this.Any(e => !e.IsWarning); } }

        public bool HasWarnings { get { return this.Any(e => e.IsWarning); } }
    }
}

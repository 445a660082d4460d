/*
 * Declares a Visual Basic code provider that inherits all behavior from CodeDomProvider.
 */
using MySystem.CodeDom.Compiler;

namespace Microsoft.VisualBasic
{
    public class VBCodeProvider : CodeDomProvider
    {
        public VBCodeProvider() { }
    }
}

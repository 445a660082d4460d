using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.CodeAnalysis.VisualBasic;

namespace MySystem.CodeDom.Compiler
{
    /// <summary>
    /// Compiles Visual Basic source into an assembly loaded in memory, the way the formula and XRio
    /// script evaluators use it. The compile is done by Roslyn (Microsoft.CodeAnalysis.VisualBasic),
    /// so no vbnc/vbc is needed. VBCodeProvider is the provider callers create.
    /// </summary>
    public abstract class CodeDomProvider
    {
        /// <summary>
        /// Late-bound operators of the compiled code need this runtime, so it is referenced by full
        /// name: a partial name does not load under Mono.
        /// </summary>
        const string VisualBasicRuntime = "Microsoft.VisualBasic, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

        /// <summary>
        /// mscorlib, System, System.Core and Microsoft.VisualBasic, always referenced.
        /// </summary>
        static readonly Lazy<string[]> baseAssemblies = new Lazy<string[]>(() => new[]
        {
            typeof(object).Assembly.Location,
            typeof(Uri).Assembly.Location,
            typeof(Enumerable).Assembly.Location,
            Assembly.Load(VisualBasicRuntime).Location
        });

        static readonly Lazy<MetadataReference[]> baseReferences = new Lazy<MetadataReference[]>(() =>
            baseAssemblies.Value.Select(path => (MetadataReference)MetadataReference.CreateFromFile(path)).ToArray());

        /// <summary>
        /// The templates declare x1..x30 for the formula to use, so an unused local is no warning
        /// here: callers reject every warning.
        /// </summary>
        static readonly VisualBasicCompilationOptions compileOptions = new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary)
            .WithSpecificDiagnosticOptions(new Dictionary<string, ReportDiagnostic> { { "BC42024", ReportDiagnostic.Suppress } });

        public virtual CompilerResults CompileAssemblyFromSource(CompilerParameters options, params string[] sources)
        {
            return Compile(options, sources.Select(source => VisualBasicSyntaxTree.ParseText(source)));
        }

        public virtual CompilerResults CompileAssemblyFromFile(CompilerParameters options, params string[] fileNames)
        {
            return Compile(options, fileNames.Select(fileName => VisualBasicSyntaxTree.ParseText(File.ReadAllText(fileName), path: fileName)));
        }

        CompilerResults Compile(CompilerParameters options, IEnumerable<SyntaxTree> trees)
        {
            CompilerResults results = new CompilerResults();
            List<MetadataReference> references = new List<MetadataReference>(baseReferences.Value);
            string runtimeDirectory = Path.GetDirectoryName(typeof(object).Assembly.Location);
            foreach (string name in options.ReferencedAssemblies)
            {
                // XRio files name references like "%GAC%\System.dll"; the caller strips %GAC%.
                string path = name.Replace('\\', '/');
                string fileName = Path.GetFileName(path);
                if (baseAssemblies.Value.Any(b => string.Equals(Path.GetFileName(b), fileName, StringComparison.OrdinalIgnoreCase)))
                    continue;
                if (!File.Exists(path))
                    path = Path.Combine(runtimeDirectory, fileName);
                if (File.Exists(path))
                    references.Add(MetadataReference.CreateFromFile(path));
                else
                    results.Errors.Add(new CompilerError { ErrorNumber = "BC2017", ErrorText = "could not find library '" + name + "'" });
            }
            if (results.Errors.HasErrors)
                return results;

            VisualBasicCompilation compilation = VisualBasicCompilation.Create("dValuate" + Guid.NewGuid().ToString("N"), trees, references, compileOptions);
            using (MemoryStream stream = new MemoryStream())
            {
                EmitResult emitted = compilation.Emit(stream);
                foreach (Diagnostic diagnostic in emitted.Diagnostics)
                {
                    if (diagnostic.Severity != DiagnosticSeverity.Error && diagnostic.Severity != DiagnosticSeverity.Warning)
                        continue;
                    CompilerError error = new CompilerError
                    {
                        ErrorNumber = diagnostic.Id,
                        ErrorText = diagnostic.GetMessage(),
                        IsWarning = diagnostic.Severity == DiagnosticSeverity.Warning
                    };
                    if (diagnostic.Location.IsInSource)
                    {
                        FileLinePositionSpan span = diagnostic.Location.GetLineSpan();
                        error.FileName = span.Path;
                        error.Line = span.StartLinePosition.Line + 1;
                        error.Column = span.StartLinePosition.Character + 1;
                    }
                    results.Errors.Add(error);
                }
                if (emitted.Success)
                    results.CompiledAssembly = Assembly.Load(stream.ToArray());
            }
            return results;
        }
    }
}

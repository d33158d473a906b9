// Stand-in for the csinterpretor C# script interpreter.
// Compiles the macro text as the body of a static method with CodeDom (csc, or mcs under Mono) and runs it.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using Microsoft.CSharp;

namespace csinterpretor
{
    public class CsInterpretor
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private readonly string code;

        public CsInterpretor(string code)
        {
            this.code = code;
        }

        // Makes a type usable in macro text under the given name.
        public static void AddType(string name, Type type)
        {
            types[name] = type;
        }

        public void runScript()
        {
            CSharpCodeProvider provider = new CSharpCodeProvider();
            CompilerParameters parameters = new CompilerParameters();
            parameters.GenerateInMemory = true;
            parameters.ReferencedAssemblies.Add("System.dll");

            StringBuilder source = new StringBuilder();
            source.AppendLine("using System;");
            foreach (KeyValuePair<string, Type> pair in types)
            {
                // C# keywords such as int or string need no alias.
                if (provider.IsValidIdentifier(pair.Key))
                    source.AppendLine("using " + pair.Key + " = " + pair.Value.FullName.Replace('+', '.') + ";");
                // The type's assembly and those it uses, where its base types may live.
                List<Assembly> needed = new List<Assembly> { pair.Value.Assembly };
                foreach (AssemblyName referenced in pair.Value.Assembly.GetReferencedAssemblies())
                    needed.Add(Assembly.Load(referenced));
                foreach (Assembly assembly in needed)
                    if (assembly != typeof(object).Assembly && !parameters.ReferencedAssemblies.Contains(assembly.Location))
                        parameters.ReferencedAssemblies.Add(assembly.Location);
            }
            source.AppendLine("public static class CsiMacro {");
            source.AppendLine("public static void Run() {");
            source.AppendLine("#line 1");
            source.AppendLine(code);
            source.AppendLine("}");
            source.AppendLine("}");

            CompilerResults results = provider.CompileAssemblyFromSource(parameters, source.ToString());
            if (results.Errors.HasErrors)
            {
                StringBuilder message = new StringBuilder("Macro compilation failed:");
                foreach (CompilerError error in results.Errors)
                    if (!error.IsWarning)
                        message.AppendLine().Append("line " + error.Line + ": " + error.ErrorNumber + " " + error.ErrorText);
                throw new Exception(message.ToString());
            }

            MethodInfo run = results.CompiledAssembly.GetType("CsiMacro").GetMethod("Run");
            try
            {
                run.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}

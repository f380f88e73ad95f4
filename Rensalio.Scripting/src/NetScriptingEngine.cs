/*
 * Compiles script text into an in-memory C# or VB.NET class and runs it with objects the host
 * registered by name. Prepare generates a global class named Script that implements IScriptProxy.
 * That class has an object[] field, one read-only property per registered object that casts a slot
 * of that field, and a Run method whose body is the user code. Script frames go in verbatim and
 * text frames go in through the line formatter. Run later hands the dictionary's values to that
 * method in enumeration order. Indices only line up if every object is registered before Prepare
 * and the set is left unchanged until Run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.CodeDom;
using System.IO;
using System.CodeDom.Compiler;
using Rensalio.Common;

namespace Rensalio.Scripting
{
    public sealed class NetScriptingEngine : IScriptEngine
    {
        /// <summary>
        /// Chosen by EngineCreator; it both generates the source text and compiles it, so the
        /// output language follows the provider.
        /// </summary>
        private CodeDomProvider myCodeProvider = null;
        /// <summary>
        /// Stays null until a Prepare call succeeds; Run dereferences it unchecked.
        /// </summary>
        IScriptProxy _proxy = null; //generated script compiled into this object
        string _textBlockFormatter = null; //C# string.format formatter
        /// <summary>
        /// Enumeration order fixes each object's index in the generated accessors and in the array
        /// Run builds.
        /// </summary>
        Dictionary<string, Object> _objects = new Dictionary<string, Object>(); //external objects

        public NetScriptingEngine(CodeDomProvider provider)
        {
            myCodeProvider = provider;
        }
        /// <summary>
        /// Copies the values in the same order Prepare enumerated them, so the object at position 2
        /// lands in _parameters[2], where the accessor built with index 2 reads it.
        /// </summary>
        public override void Run()
        {
            Object[] parameters = new Object[_objects.Values.Count];
            _objects.Values.CopyTo(parameters, 0);
            _proxy.Run(parameters);
        }
        public override void Prepare(String scriptText)
        {
            CodeCompileUnit compileUnit = new CodeCompileUnit();
            CodeGeneratorOptions codeGeneratorOptions = new CodeGeneratorOptions();
            List<string> netAssemblies = new List<string>();

            // Incremented per object, so the first registered object reads _parameters[0], the
            // next _parameters[1], and so on.
            int classMemberCount = 0; //for error line calculation
            int errorOffset; //for error line calculation

            // Members are emitted in the order they are added: the field, then the accessors, then
            // Run.
            codeGeneratorOptions.VerbatimOrder = true;
            codeGeneratorOptions.IndentString = "     ";
            codeGeneratorOptions.BlankLinesBetweenMembers = false;

            // An empty namespace name puts Script in the global namespace, so
            // CreateInstance("Script") below can find it by its bare name.
            CodeNamespace codeNamespace = new CodeNamespace("");

            Type scriptType = typeof(IScriptProxy);

            //add base assemblies
            netAssemblies.Add("System.dll");
            netAssemblies.Add("System.Windows.Forms.dll");
            // Needed because the generated class derives from IScriptProxy.
            netAssemblies.Add(scriptType.Assembly.Location);

            //add imports
            codeNamespace.Imports.Add(new CodeNamespaceImport("System"));
            codeNamespace.Imports.Add(new CodeNamespaceImport("System.Windows.Forms"));
            codeNamespace.Imports.Add(new CodeNamespaceImport(scriptType.Namespace));

            errorOffset = 3;

            //generate accessors from objects
            CodeTypeMemberCollection objectMembers = new CodeTypeMemberCollection();
            foreach (KeyValuePair<string, Object> o in _objects)
            {
                // A null registered value fails here with NullReferenceException, because its type
                // is needed for the accessor.
                Type type = o.Value.GetType();
                netAssemblies.Add(type.Assembly.Location);
                // Lets user code name the object's type and its namespace members without
                // qualification.
                codeNamespace.Imports.Add(new CodeNamespaceImport(type.Namespace));
                objectMembers.Add(CreateAccessor(type, o.Key, classMemberCount++));
                errorOffset += 2; // see CreateAccessor
                //add interfaces
                Type[] interfaces = type.GetInterfaces();
                foreach (Type i in interfaces)
                {
                    netAssemblies.Add(i.Assembly.Location);
                }
            }

            compileUnit.Namespaces.Add(codeNamespace);

            // This name must match the string passed to CreateInstance at the end of Prepare.
            CodeTypeDeclaration script = new CodeTypeDeclaration("Script");

            CodeTypeReference scriptReference = new CodeTypeReference(scriptType);
            script.BaseTypes.Add(scriptReference);

            codeNamespace.Types.Add(script);

            //add fields
            CodeMemberField parametersField = new CodeMemberField();
            parametersField.Name = "_parameters";
            parametersField.Attributes = MemberAttributes.Private;
            Type parametersType = typeof(object[]);
            parametersField.Type = new CodeTypeReference(parametersType);

            script.Members.Add(parametersField);
            script.Members.AddRange(objectMembers);

            //add methods
            CodeMemberMethod entryPoint = new CodeMemberMethod();
            entryPoint.Name = "Run";
            entryPoint.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(parametersType), "parameters"));
            entryPoint.Attributes = MemberAttributes.Public;
            // VB.NET maps interface members through an Implements clause built from this list.
            entryPoint.ImplementationTypes.Add(scriptReference);
            entryPoint.ReturnType = new CodeTypeReference(typeof(void));

            CodeStatementCollection scriptStatements = new CodeStatementCollection();
            //this._parameters = parameters;
            scriptStatements.Add(new CodeAssignStatement(
                new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_parameters"),
                new CodeArgumentReferenceExpression("parameters")));

            entryPoint.Statements.AddRange(scriptStatements);

            StringBuilder userCode = new StringBuilder();

            // Splits the text at the delimiters into alternating script and text frames, in source
            // order.
            ReadOnlyCollection<ScriptFrame> frames = ScriptFrame.GetFrameCollection(scriptText, BeginDelimeter, EndDelimeter);
            foreach (ScriptFrame frame in frames)
            {
                if (frame.FrameType == ScriptFrameType.Script)
                {
                    //add script data as is
                    userCode.Append(frame.Data);
                }
                else
                {
                    // Each line of the text frame becomes argument {0} of the formatter. For
                    // example, data "a\nb" appends the formatter once with "a" and once with "b".
                    // With CRLF text, each line keeps a trailing "\r".
                    if (TextBlockFormatter != "")
                    {
                        //apply formatter for each line
                        string[] parts = System.Text.RegularExpressions.Regex.Split(frame.Data, "\n");
                        foreach (string s in parts)
                            userCode.AppendFormat(TextBlockFormatter, s);
                    }
                    else
                    {
                        // With an empty formatter, the text is dropped and one line break takes
                        // its place.
                        userCode.AppendLine();
                    }
                }
            }

            // The snippet is emitted unchanged inside Run. Its region label "User code" is what
            // the line-offset search below looks for.
            CodeSnippetStatement userCodeStatement = new CodeSnippetStatement(userCode.ToString());
            userCodeStatement.StartDirectives.Add(new CodeRegionDirective(CodeRegionMode.Start, "User code"));
            userCodeStatement.EndDirectives.Add(new CodeRegionDirective(CodeRegionMode.End, "User code"));

            entryPoint.Statements.Add(userCodeStatement);
            script.Members.Add(entryPoint);

            //generate source code
            StringBuilder assembly = new StringBuilder();
            using (TextWriter outputWriter = new System.IO.StringWriter(assembly))
            {
                myCodeProvider.GenerateCodeFromNamespace(codeNamespace, outputWriter, codeGeneratorOptions);
            }
            //the user code starts on the line after the "User code" region line
            errorOffset = assembly.ToString().Substring(0, assembly.ToString().IndexOf("User code", StringComparison.Ordinal)).Split('\n').Length;

            //compile code to assembly
            CompilerParameters compilerParameters = new CompilerParameters(netAssemblies.ToArray());
            compilerParameters.GenerateExecutable = false;
            // Loads the compiled assembly into the current process, where CompiledAssembly exposes
            // it.
            compilerParameters.GenerateInMemory = true;

            CompilerResults results = myCodeProvider.CompileAssemblyFromSource(compilerParameters, new string[] { assembly.ToString() });
            if (results.Errors.HasErrors)
            {
                List<CompileError> compileErrors = new List<CompileError>();
                // When any error exists, the collection also includes warnings, and each entry is
                // converted.
                foreach (System.CodeDom.Compiler.CompilerError error in results.Errors)
                {
                    // Only the line is shifted back to user-code numbering; the column is passed
                    // unchanged.
                    CompileError compileError = new CompileError(
                        error.Column, 
                        (error.Line - errorOffset), 
                        error.ErrorText);
                    compileErrors.Add(compileError);
                }
                // Thrown before _proxy is reassigned, so a failed Prepare leaves any previously
                // compiled proxy in place.
                throw new ScriptException("Compilation error.", compileErrors.ToArray());
            }

            // Yields null if the type is missing or does not implement IScriptProxy, and Run would
            // then fail.
            _proxy = results.CompiledAssembly.CreateInstance("Script") as IScriptProxy;
        }
        /// <summary>
        /// A repeated name replaces the earlier object. The name becomes a property name in the
        /// generated class, so it must be a valid identifier in the chosen language.
        /// </summary>
        public override void RegisterExternalObject(string name, Object obj)
        {
            _objects[name] = obj;
        }
        /// <summary>
        /// Builds a private get-only property that casts one array slot; with idx 2 it returns
        /// (type)_parameters[2]. The bare variable reference emits just "_parameters", which
        /// resolves to the generated field.
        /// </summary>
        private CodeMemberProperty CreateAccessor(Type type, string name, int idx)
        {
            CodeMemberProperty property = new CodeMemberProperty();
            property.HasGet = true;
            property.HasSet = false;
            property.Type = new CodeTypeReference(type);
            property.Name = name;
            property.Attributes = MemberAttributes.Private;

            //return (<object type>) _parameters[<index>];
            CodeTypeReference castType = new CodeTypeReference(type);
            CodeVariableReferenceExpression field = new CodeVariableReferenceExpression("_parameters");
            CodeStatement returnStatement = new CodeMethodReturnStatement(
                    new CodeCastExpression(
                        castType,
                        new CodeIndexerExpression(field,
                            new CodeSnippetExpression(idx.ToString()))));

            property.GetStatements.Add(returnStatement);
            return property;
        }
        /// <summary>
        /// The type string is only checked when Create is called, so an unsupported name fails at
        /// that point, not here.
        /// </summary>
        public static IFactoryCreator<IScriptEngine> GetCreator(string type)
        {
            return new EngineCreator(type);
        }
        private class EngineCreator : IFactoryCreator<IScriptEngine>
        {
            string _type = "";
            public EngineCreator(string type)
            {
                _type = type;
            }
            public IScriptEngine Create()
            {
                // Matching is exact and case-sensitive; only "csharp" and "vbnet" are accepted.
                if (_type == "csharp")
                    return new NetScriptingEngine(new Microsoft.CSharp.CSharpCodeProvider());
                if (_type == "vbnet")
                    return new NetScriptingEngine(new Microsoft.VisualBasic.VBCodeProvider());

                throw new ScriptException("Engine isn't supported: " + _type);
            }
        }
    }
}

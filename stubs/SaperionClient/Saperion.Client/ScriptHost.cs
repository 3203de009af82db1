// Stand-in for the archive client (Saperion) as host of the suite's archive code: it runs a script
// file (SaperionClient <script file>), one statement a line, calling objects late bound by member name (case ignored), as the
// client's scripts do. Statements ([name =] is optional, '#' starts a comment):
//   name = new <type full name>            object of a type found in the program folder
//   name = service <interface full name>   service from the suite's service provider
//   name = <object>.<member> [args...]     call a method or read a property ('name.Member = value' writes one)
//   print <object>.<member> [args...]      the same, printing the result
// Arguments: "text" (a "" inside is one "), numbers, true/false, null, or a name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Saperion.Client
{
    public static class ScriptHost
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;

        /// <summary>Runs the script file; 0 when every statement ran, 1 at the first failing one (reported).</summary>
        public static int Run(string scriptFile)
        {
            var names = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            int number = 0;
            foreach (string line in File.ReadAllLines(scriptFile))
            {
                number++;
                string statement = line.Trim();
                if (statement.Length == 0 || statement.StartsWith("#"))
                    continue;
                try
                {
                    Run(statement, names);
                }
                catch (Exception ex)
                {
                    while (ex is TargetInvocationException && ex.InnerException != null)
                        ex = ex.InnerException;
                    Console.Error.WriteLine("line {0}: {1}: {2}", number, ex.GetType().Name, ex.Message);
                    return 1;
                }
            }
            return 0;
        }

        private static void Run(string statement, IDictionary<string, object> names)
        {
            var assignment = Regex.Match(statement, @"^(\w+)\s*=\s*(.+)$");
            bool print = statement.StartsWith("print ", StringComparison.OrdinalIgnoreCase);
            string expression = assignment.Success ? assignment.Groups[2].Value : print ? statement.Substring(6).Trim() : statement;
            var setter = Regex.Match(statement, @"^(\w+)\.(\w+)\s*=\s*(.+)$");
            if (setter.Success)
            {
                object target = names[setter.Groups[1].Value];
                target.GetType().InvokeMember(setter.Groups[2].Value, BindingFlags.SetProperty | Members, null, target,
                    new[] { Arguments(setter.Groups[3].Value, names).Single() });
                return;
            }
            object result = Evaluate(expression, names);
            if (assignment.Success)
                names[assignment.Groups[1].Value] = result;
            if (print || !assignment.Success)
                Console.WriteLine("{0} -> {1}", expression, Format(result));
        }

        private static object Evaluate(string expression, IDictionary<string, object> names)
        {
            var creation = Regex.Match(expression, @"^(new|service)\s+([\w.]+)$");
            if (creation.Success)
            {
                Type type = FindType(creation.Groups[2].Value);
                if (creation.Groups[1].Value == "new")
                    return Activator.CreateInstance(type);
                Type provider = FindType("Torderel.PeldeRel.Shared.Interfaces.DmsServiceProvider");
                return provider.GetMethod("GetService", new[] { typeof(Type), typeof(string) }).Invoke(null, new object[] { type, null });
            }
            var call = Regex.Match(expression, @"^(\w+)\.(\w+)\s*(.*)$");
            if (!call.Success)
                throw new FormatException("Not a statement: " + expression);
            object target = names[call.Groups[1].Value];
            object[] arguments = Arguments(call.Groups[3].Value, names).ToArray();
            try
            {
                return target.GetType().InvokeMember(call.Groups[2].Value, BindingFlags.InvokeMethod | BindingFlags.GetProperty | Members, null, target,
                    arguments.Length == 0 ? null : arguments);
            }
            catch (MissingMethodException)
            {
                // As the client's late binding does, a number is converted to the parameter's type (short, an enum).
                MethodInfo method = target.GetType().GetMethods(Members).FirstOrDefault(m =>
                    string.Equals(m.Name, call.Groups[2].Value, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == arguments.Length);
                if (method == null)
                    throw;
                return method.Invoke(target, method.GetParameters().Select((p, i) => !(arguments[i] is int) ? arguments[i]
                    : p.ParameterType.IsEnum ? Enum.ToObject(p.ParameterType, arguments[i])
                    : p.ParameterType.IsPrimitive ? Convert.ChangeType(arguments[i], p.ParameterType) : arguments[i]).ToArray());
            }
        }

        private static IEnumerable<object> Arguments(string text, IDictionary<string, object> names)
        {
            foreach (Match token in Regex.Matches(text, "\"((?:[^\"]|\"\")*)\"|\\S+"))
            {
                string value = token.Value;
                int integer;
                if (token.Groups[1].Success)
                    yield return token.Groups[1].Value.Replace("\"\"", "\"");
                else if (int.TryParse(value, out integer))
                    yield return integer;
                else if (value == "true" || value == "false")
                    yield return value == "true";
                else if (value == "null")
                    yield return null;
                else
                    yield return names[value];
            }
        }

        private static Type FindType(string fullName)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")))
            {
                try
                {
                    Type type = Assembly.LoadFrom(file).GetType(fullName, false, true);
                    if (type != null)
                        return type;
                }
                catch (BadImageFormatException)
                {
                }
            }
            throw new TypeLoadException("No type " + fullName + " in " + folder);
        }

        private static string Format(object result)
        {
            if (result is System.Collections.IEnumerable && !(result is string))
                return string.Join(", ", ((System.Collections.IEnumerable)result).Cast<object>().Select(Format));
            return result == null ? "null" : result.ToString();
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Text.RegularExpressions;

namespace AsureID.Tests
{
    /// <summary>
    /// A small program whose Main calls a static test method (returning its int): for starts that need
    /// an entry assembly, a domain or a process of their own.
    /// </summary>
    internal static class ProbeProgram
    {
        /// <summary>Saves NAME.exe in folder, calling entry; returns its path.</summary>
        internal static string Save(string folder, string name, MethodInfo entry)
        {
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, folder);
            var module = builder.DefineDynamicModule(name + ".exe", name + ".exe");
            var program = module.DefineType("Program", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            var main = program.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            var il = main.GetILGenerator();
            il.Emit(OpCodes.Call, entry);
            il.Emit(OpCodes.Ret);
            program.CreateType();
            builder.SetEntryPoint(main);
            builder.Save(name + ".exe");
            return Path.Combine(folder, name + ".exe");
        }

        /// <summary>
        /// Runs NAME.exe, saved beside the tests and calling entry, on a copy of the test registry
        /// whose values are changed as pairs of name and value say; its exit code and what it wrote.
        /// </summary>
        internal static int Run(string name, MethodInfo entry, out string output, out string error, params string[] values)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string registry = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine("LocalMachine", "software", "elbeto global", "asure id", "values.xml");
            string text = File.ReadAllText(Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), file));
            for (int i = 0; i < values.Length; i += 2)
                text = Regex.Replace(text, "(name=\"" + values[i] + "\"\\s+type=\"string\">)[^<]*", "${1}" + values[i + 1]);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(registry, file)));
            File.WriteAllText(Path.Combine(registry, file), text);
            Save(folder, name, entry);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, name + ".exe") + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            var probe = Process.Start(start);
            try
            {
                var outputRead = probe.StandardOutput.ReadToEndAsync();
                var errorRead = probe.StandardError.ReadToEndAsync();
                if (!probe.WaitForExit(60000))
                    throw new TimeoutException(name + " did not exit");
                output = outputRead.Result;
                error = errorRead.Result;
                return probe.ExitCode;
            }
            finally
            {
                if (!probe.HasExited)
                    probe.Kill();
                File.Delete(Path.Combine(folder, name + ".exe"));
                Directory.Delete(registry, true);
            }
        }
    }
}

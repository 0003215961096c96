using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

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
    }
}

using System;
using System.IO;
using System.Reflection;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RestApiCall.Tests
{
    static class ProgramRunner
    {
        /// <summary>
        /// Runs the assembly's entry point, which waits for the async Main to end, and returns
        /// what it wrote to the console.
        /// </summary>
        public static string Run(Assembly program, params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try { program.EntryPoint.Invoke(null, new object[] { args }); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }
    }
}

/*
 * Drives the ConsoleSample program through its assembly's entry point, passing an output file path
 * followed by risk-factor arguments. The tests then check the written file or the console message.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace VELNOMEX.EVDEZA.BCRA.Tests
{
    /// <summary>
    /// Runs the console through its own entry point
    /// </summary>
    public class ConsoleSampleTests
    {
        private static void Run(params string[] args)
        {
            // Loads the assembly by name at run time, so it must be resolvable from the test
            // output. The entry point receives args as its single parameter.
            Assembly.Load("ConsoleSample").EntryPoint.Invoke(null, new object[] { args });
        }

        [Theory]
        [InlineData("40 12 25 1 0 0 0 0", "1.1 0.6 2.7 1.5 4.5 2.8 6.6 4.2 9.1 5.8 11.7 7.5 14.2 9.2 16.4 10.7 17.9 11.8 18.8 12.4")]
        [InlineData("55 11 0 2 1 2 1 2", "7.2 1.4 13.9 2.8 20.5 4.3 26.1 5.6 30.4 6.8 33.3 7.6 34.7 8.1")]
        [InlineData("45 13 22 0 1 99 0 3", "0.8 0.6 1.5 1.4 2.4 2.3 3.3 3.3 4.3 4.4 5.4 5.5 6.3 6.5 7 7.2 7.4 7.7")]
        public void WritesAbsoluteAndAverageRiskForEachProjectionAge(string factors, string expected)
        {
            string file = Path.GetTempFileName();
            Run((file + " " + factors).Split(' '));
            // Each expected number must match one line of the file, in order.
            Assert.Equal(expected.Split(' '), File.ReadAllLines(file));
            File.Delete(file);
        }

        [Fact]
        public void RefusesOtherThanNineArguments()
        {
            // A fresh Guid name ensures the file did not exist beforehand.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            StringWriter output = new StringWriter();
            // The redirect is not restored for later tests.
            Console.SetOut(output);
            // Seven factors plus the path make eight arguments, one short of nine.
            Run(file, "40", "12", "25", "1", "0", "0", "0");
            Assert.Equal("Error - Please provide 9 arguments", output.ToString().Trim());
            Assert.False(File.Exists(file));
        }
    }
}

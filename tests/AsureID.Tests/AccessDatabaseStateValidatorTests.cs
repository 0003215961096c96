/*
 * Runs the AccessDatabaseStateValidator program's entry point in this process through reflection
 * and checks its return code for four inputs: 1 for a three-byte file, 0 for a file of
 * 1,900,000,000 bytes, -1 with no argument, and -2 for a path that does not exist.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace AsureID.Tests
{
    public class AccessDatabaseStateValidatorTests
    {
        /// <summary>
        /// The cast needs Main to take string[] and return int.
        /// </summary>
        private static int Run(params string[] args)
        {
            MethodInfo main = Assembly.Load("AccessDatabaseStateValidator").EntryPoint;
            return (int)main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void MainComparesTheFileSizeWithTheThreshold()
        {
            string small = Path.GetTempFileName();
            string large = Path.GetTempFileName();
            try
            {
                File.WriteAllText(small, "mdb");
                using (var stream = new FileStream(large, FileMode.Open)) stream.SetLength(1900000000);
                Assert.Equal(1, Run(small));
                Assert.Equal(0, Run(large));
                Assert.Equal(-1, Run());
                Assert.Equal(-2, Run(small + ".missing"));
            }
            finally
            {
                File.Delete(small);
                File.Delete(large);
            }
        }
    }
}

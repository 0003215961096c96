using System;
using System.IO;

namespace AccessDatabaseStateValidator
{
    class Program
    {
        /// <summary>
        /// The access file cannot be larger than 2GB.
        /// </summary>
        private const long AccessFileSizeLimit = 2147483648; // 2GB (2 * 1024 * 1024 * 1024)

        /// <summary>
        /// The threshold value the file size is compared against.
        /// </summary>
        private const long Threshold = 1900000000;

        /// <summary>
        /// Main method for tool, return 1 if file is smaller than threshold, 0 if it is not, -1 if wrong arguments and -2 for exception
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static int Main(string[] args)
        {
            try
            {
                if (args.Length == 0)
                {
                    return -1;
                }

                // Only the first argument is read; Length throws for a missing file, and the catch
                // turns that into -2.
                FileInfo info = new FileInfo(args[0]);

                // Threshold leaves 247,483,648 bytes below the 2 GB limit; a file of exactly the
                // threshold size already returns 0.
                return info.Length < Threshold ? 1 : 0;
            }
            catch(Exception)
            {
                return -2;
            }
        }
    }
}

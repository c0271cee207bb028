using System;
using System.IO;
using Xunit;

// The tests that touch the Analysis Server folder move the local application data folder: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    /// <summary>
    /// A temporary folder of the test's own that also stands as the local application data folder (XDG_DATA_HOME).
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// Read when the object is built, so Dispose can put back the caller's value; a null
        /// restores the variable as unset.
        /// </summary>
        private readonly string previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public TempFolder()
        {
            Root = Directory.CreateTempSubdirectory("as-tests-").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
        }

        public string Root { get; }

        public string Write(string fileName, string text)
        {
            string path = Path.Combine(Root, fileName);
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            // Restored before the folder is deleted, so later code never sees a data folder that
            // no longer exists.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", previousDataHome);
            Directory.Delete(Root, true);
        }
    }
}

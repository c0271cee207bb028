/*
 * Checks the folder layout under the application data: SeSiPro/Analysis Server, then
 * Instances/<instance>, then Analysis Procedures/<procedure>, together with the instance's
 * Configuration.json and the helpers that empty or remove a folder. Each test works inside a
 * TempFolder and builds its expected paths from temp.Root, so they hold only while the
 * application-data folder resolves there.
 */
using System.IO;
using Xunit;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Tests
{
    public class AsConfigurationTests
    {
        [Fact]
        public void FoldersAreLaidOutUnderTheApplicationDataAndMadeWhenMissing()
        {
            using TempFolder temp = new TempFolder();
            string appDir = Path.Combine(temp.Root, "SeSiPro", "Analysis Server");

            // The deepest folder is requested before any of its parents, so the Exists check below
            // shows that requesting it creates it.
            string procedureDir = AsConfiguration.GetInstanceAnalayisProcedureDirectory("inst", "proc");

            Assert.Equal(appDir, AsConfiguration.GetASApplicationDirectory());
            Assert.Equal(Path.Combine(appDir, "Instances"), AsConfiguration.GetInstancesDirectory());
            Assert.Equal(Path.Combine(appDir, "Instances", "inst"), AsConfiguration.GetInstanceDirectory("inst"));
            Assert.Equal(Path.Combine(appDir, "Instances", "inst", "Analysis Procedures"), AsConfiguration.GetInstanceAnalayisProceduresDirectory("inst"));
            Assert.Equal(Path.Combine(appDir, "Instances", "inst", "Analysis Procedures", "proc"), procedureDir);
            Assert.True(Directory.Exists(procedureDir));
        }

        [Fact]
        public void SettingsFileIsMadeOnceAndSaysWhetherItExisted()
        {
            using TempFolder temp = new TempFolder();

            // The first call creates the file and reports that it did not exist before; the second
            // call finds it, reports true and returns the same path.
            string first = AsConfiguration.GetInstanceSettingsFile("inst", out bool existedBefore);
            string second = AsConfiguration.GetInstanceSettingsFile("inst", out bool existedAfter);

            Assert.Equal(Path.Combine(temp.Root, "SeSiPro", "Analysis Server", "Instances", "inst", "Configuration.json"), first);
            Assert.False(existedBefore);
            Assert.True(existedAfter);
            Assert.Equal(first, second);
            Assert.True(File.Exists(first));
        }

        [Fact]
        public void ClearDirectoryDeletesTheFilesAndDeleteDirectoryTheWhole()
        {
            using TempFolder temp = new TempFolder();
            // The parent of dir/sub is dir, which gets one file directly and another inside sub.
            string dir = Directory.CreateDirectory(Path.Combine(temp.Root, "dir", "sub")).Parent.FullName;
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "b");

            // ClearDirectory removes only the files lying directly in the folder; the file in the
            // subfolder stays.
            AsConfiguration.ClearDirectory(dir);
            Assert.False(File.Exists(Path.Combine(dir, "a.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "sub", "b.txt")));

            AsConfiguration.DeleteDirectory(dir);
            Assert.False(Directory.Exists(dir));
            // Calling DeleteDirectory and ClearDirectory again on a folder that is already gone
            // must not throw.
            AsConfiguration.DeleteDirectory(dir);
            AsConfiguration.ClearDirectory(dir);
        }
    }
}

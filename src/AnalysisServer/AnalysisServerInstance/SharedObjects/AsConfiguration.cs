using NationalInstruments.TDM.Processing.Utils.Utils;
using System.IO;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    /// <summary>
    /// Provides access to the Analysis Server Application folder found 
    /// in the "Analysis Server" folder of the application data directory
    /// </summary>   
    public class AsConfiguration : SeSiProConfiguration
    {
        /// <summary>
        /// Gets the path to the Analysis Server application directory
        /// </summary>
        /// <returns></returns>
        public static string GetASApplicationDirectory()
        {
            string appDir = Path.Combine(GetApplicationDataDirectory() ,"Analysis Server");
            if (!Directory.Exists(appDir))
            {
                Directory.CreateDirectory(appDir);

                SetNormalDirectoryAttributes(appDir);
            }
            return appDir;
        }

        /// <summary>
        /// Gets the path to the directory that contains the <see cref="AsInstanceConfig"/> settings of each 
        /// Analysis Server instance.
        /// The settings are stored on a per Analysis Server Instance ID basis
        /// </summary>
        /// <returns></returns>
        public static string GetInstancesDirectory()
        {
            string instDir = Path.Combine(GetASApplicationDirectory(), "Instances");
            if (!Directory.Exists(instDir))
            {
                Directory.CreateDirectory(instDir);

                SetNormalDirectoryAttributes(instDir);
            }
            return instDir;
        }

        /// <summary>
        /// Gets the "instance directory" for a given Analysis Server Instance id
        /// </summary>
        /// <param name="instanceId"></param>
        /// <returns></returns>
        public static string GetInstanceDirectory(string instanceId)
        {
            string instanceDir = Path.Combine(GetInstancesDirectory(), instanceId);
            if (!Directory.Exists(instanceDir))
            {
                Directory.CreateDirectory(instanceDir);

                SetNormalDirectoryAttributes(instanceDir);
            }
            return instanceDir;
        }

        /// <summary>
        /// Gets the directory that contains the AnalysisProcedure directories
        /// </summary>
        /// <param name="instanceId"></param>
        /// <returns></returns>
        public static string GetInstanceAnalayisProceduresDirectory(string instanceId)
        {
            string analysisProcedures = Path.Combine(GetInstanceDirectory(instanceId), "Analysis Procedures");
            if (!Directory.Exists(analysisProcedures))
            {
                Directory.CreateDirectory(analysisProcedures);

                SetNormalDirectoryAttributes(analysisProcedures);
            }
            return analysisProcedures;
        }

        /// <summary>
        /// Gets the directory that contains the AnalysisProcedure data
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="analysisProcedureId"></param>
        /// <returns></returns>
        public static string GetInstanceAnalayisProcedureDirectory(string instanceId, string analysisProcedureId)
        {
            string analysisProcedure = Path.Combine(GetInstanceAnalayisProceduresDirectory(instanceId), analysisProcedureId);
            if (!Directory.Exists(analysisProcedure))
            {
                Directory.CreateDirectory(analysisProcedure);

                SetNormalDirectoryAttributes(analysisProcedure);
            }
            return analysisProcedure;
        }

        /// <summary>
        /// Gets the path to the setting file that holds <see cref="AsInstanceConfig"/> information
        /// </summary>
        /// <param name="instanceId"></param>
        /// <param name="exists"></param>
        /// <returns></returns>
        public static string GetInstanceSettingsFile(string instanceId, out bool exists)
        {
            exists = true;
            string pathToSettings = Path.Combine(GetInstanceDirectory(instanceId), "Configuration.json");
            if (!File.Exists(pathToSettings))
            {
                exists = false;
                File.Create(pathToSettings).Close();
                
                File.SetAttributes(pathToSettings, FileAttributes.Normal);
            }
            return pathToSettings;
        }

        /// <summary>
        /// Deletes a directory and all of its content
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                ClearDirectory(path);
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Deletes all the files in a directory
        /// </summary>
        /// <param name="path"></param>
        public static void ClearDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                foreach (var file in Directory.EnumerateFiles(path))
                {
                    File.Delete(file);
                }
            }
        }

        private static void SetNormalDirectoryAttributes(string path)
        {
            var dirInfo = new DirectoryInfo(path);
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                dirInfo.Attributes = dirInfo.Attributes & ~FileAttributes.ReadOnly;
            }
        }      
    }
}

/*
 * Takes one procedure-file path and returns 1 unless it is exactly one existing file; otherwise it
 * builds a configuration from the procedure. A fresh environment id ties the steps together: it is
 * set before the configuration is written, then turned into a string to locate the settings file
 * that is read back. The procedure is added before the manual task that refers to its Id.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Example
{
    /// <summary>
    /// Loads an analysis procedure, prints the JobRef that runs it, writes it with a manual task into the
    /// configuration of a new instance and reads the procedures back from that file.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("No analysis procedure file at that path. Usage: AnalysisServer.SharedObjects.Example <procedure.json>");
                return 1;
            }

            AnalysisProcedureInternal procedure = AnalysisProcedureInternal.NewFromJson(args[0]);
            Console.WriteLine("JobRef:");
            // StringEnumConverter prints enum values as their names instead of numbers.
            Console.WriteLine(JsonConvert.SerializeObject(procedure.CreateJobRef(), Formatting.Indented, new StringEnumConverter()));

            AsInstanceConfig config = new AsInstanceConfig();
            config.Info.EnvironmentId = Guid.NewGuid();
            config.AddProcedure(procedure);
            // The task points to the procedure by its Id and reuses its parameters.
            config.AddManualTask(new ManualTask
            {
                Id = Guid.NewGuid(),
                Name = "Run " + procedure.Name,
                AnalysisProcedureId = procedure.Id,
                AnalysisProcedureParameters = procedure.Parameters
            });
            config.WriteConfigToFile();

            string pathToSettings = AsConfiguration.GetInstanceSettingsFile(config.Info.EnvironmentId.ToString(), out _);
            Console.WriteLine("Configuration file: " + pathToSettings);
            Console.WriteLine("Analysis procedures read back:");
            Console.WriteLine(AsInstanceConfig.NewFromJson(pathToSettings).AnalysisProceduresToJson());
            return 0;
        }
    }
}

// Stand-in for NI's TDM Processing library (Utils), written from the calls of
// AnalysisServer.SharedObjects: only the members that the library names.
using System;
using System.IO;
using Newtonsoft.Json;

namespace NationalInstruments.TDM.Processing.Utils
{
    public static class TdmJsonConverter
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public static class TdmJsonInternalConverter
    {
        public static string SerializeObject(object value)
        {
            return TdmJsonConverter.SerializeObject(value);
        }

        public static T DeserializeObject<T>(string json)
        {
            return TdmJsonConverter.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// Identity of a configuration, and its loading from a JSON file.
    /// </summary>
    public class ConfigBase
    {
        public ConfigBase()
        {
        }

        public ConfigBase(Guid id, Guid nameId, string name)
        {
            Id = id;
            NameId = nameId;
            Name = name;
        }

        public Guid Id { get; set; }
        public Guid NameId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Reads the file and deserializes it; null where there is no file.
        /// </summary>
        public static T NewFromJson<T>(string pathToJson)
        {
            if (!File.Exists(pathToJson))
            {
                return default(T);
            }
            return TdmJsonConverter.DeserializeObject<T>(File.ReadAllText(pathToJson));
        }
    }
}

namespace NationalInstruments.TDM.Processing.Utils.Exceptions
{
    public class ProcessingException : Exception
    {
        public ProcessingException(string where, string what, string message) : this(where, what, message, null)
        {
        }

        public ProcessingException(string where, string what, string message, Exception innerException) : base($"{where} {what}: {message}", innerException)
        {
        }
    }

    public class ProcessingClientException : Exception
    {
        public ProcessingClientException(string message) : base(message)
        {
        }
    }
}

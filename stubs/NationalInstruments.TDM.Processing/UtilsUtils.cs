// Stand-in for NI's TDM Processing library (Utils.Utils), written from the calls of
// AnalysisServer.SharedObjects: only the members that the library names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    /// <summary>
    /// The product's folders.
    /// </summary>
    public class SeSiProConfiguration
    {
        /// <summary>
        /// The product's folder under the user's local application data, made where missing.
        /// </summary>
        public static string GetApplicationDataDirectory()
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            return Directory.CreateDirectory(Path.Combine(localAppData, "SeSiPro")).FullName;
        }
    }

    public static class AbsKey
    {
        /// <summary>
        /// The data link of a file read with a data plugin: its absolute path and the plugin name.
        /// </summary>
        public static string CreateAbsFromFileNameAndDataPlugin(string filePath, string dataPlugin)
        {
            return $"{Path.GetFullPath(filePath)}|{dataPlugin}";
        }
    }

    public static class Xml
    {
        /// <summary>
        /// Reads an XML fragment and returns, under each wanted key, the text of the first descendant element
        /// that the key names (ignoring case).
        /// </summary>
        public static Dictionary<string, string> GetDescendatsValuesFromPartialXml(string xml, List<string> keys)
        {
            XElement root = XElement.Parse("<root>" + xml + "</root>");
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string key in keys)
            {
                XElement element = root.Descendants().FirstOrDefault(e => string.Equals(e.Name.LocalName, key, StringComparison.OrdinalIgnoreCase));
                if (element != null)
                {
                    values[key] = element.Value;
                }
            }
            return values;
        }
    }
}

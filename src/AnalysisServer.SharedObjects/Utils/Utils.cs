/*
 * Static helpers that find task arguments differing from a procedure's, merge one argument
 * collection into another, add finalize-stage success flags to a batch's arguments, read port,
 * server and timeouts from partial XML, and turn assorted inputs into a Guid. The collection
 * helpers call EnsureAllocated before they touch DataItems. UpdateAndExtendArgumentCollenction
 * changes and returns inputOld itself, and GetDeltaArgumentCollection rewrites descriptions on the
 * task's own argument objects.
 */
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using NationalInstruments.TDM.Processing.Utils;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.Utils
{
    public static class Utils
    {

        /// <summary>
        /// Checks each task argument against every procedure argument. A pair that matches by name
        /// and type, ignoring case, but differs in value is added, with the procedure's description
        /// copied onto it. For example, task Gain=5 against procedure gain=3 adds Gain, while
        /// Gain=abc against GAIN=ABC adds nothing.
        /// </summary>
        public static ArgumentCollection GetDeltaArgumentCollection(ArgumentCollection taskParams, ArgumentCollection apParams)
        {
            ArgumentCollection deltaParams = new ArgumentCollection();
            deltaParams.EnsureAllocated();
            taskParams.EnsureAllocated();
            apParams.EnsureAllocated();

            foreach (var taskParam in taskParams.DataItems)
            {
                foreach (var procedureParam in apParams.DataItems)
                {
                    // Non-null task values are compared ignoring case; for a null task value, the
                    // else branch adds the argument only when the matching procedure value is not
                    // null.
                    if (taskParam.Value.Value != null)
                    {
                        if (string.Equals(taskParam.Value.Name, procedureParam.Value.Name, StringComparison.InvariantCultureIgnoreCase) &&
                            taskParam.Value.Type == procedureParam.Value.Type &&
                            !string.Equals(taskParam.Value.Value, procedureParam.Value.Value, StringComparison.InvariantCultureIgnoreCase))
                        {
                            taskParam.Value.Description = procedureParam.Value.Description;
                            deltaParams.Add(taskParam.Value.Name, taskParam.Value);
                        }
                    }
                    else //taskParam.Value.Value == null
                    {
                        if (string.Equals(taskParam.Value.Name, procedureParam.Value.Name, StringComparison.InvariantCultureIgnoreCase) &&
                            taskParam.Value.Type == procedureParam.Value.Type &&
                             taskParam.Value.Value != procedureParam.Value.Value)
                        {
                            taskParam.Value.Description = procedureParam.Value.Description;
                            deltaParams.Add(taskParam.Value.Name, taskParam.Value);
                        }
                    }
                }

                // Task arguments whose key is missing from the procedure collection count as
                // changes too. The same argument can reach Add twice, through a name match and a
                // missing key or through two case-variant matches; ArgumentCollection decides what
                // a duplicate does.
                if (!apParams.ContainsKey(taskParam.Key))
                {
                    deltaParams.Add(taskParam.Value.Name, taskParam.Value);
                }
            }
            return deltaParams;
        }

        /// <summary>
        /// Path.GetDirectoryName gives the path without its last part (a/b/c.txt gives a/b) and
        /// returns null for null input.
        /// </summary>
        public static string GetFolderFromFilePath(string filePath)
        {
            return Path.GetDirectoryName(filePath);
        }

        /// <summary>
        /// Keys found in both collections take the new value, new keys are added and old-only keys
        /// stay: old {A:1,B:2} with new {B:5,C:3} gives {A:1,B:5,C:3}. A null inputNew leaves
        /// inputOld as it is.
        /// </summary>
        public static ArgumentCollection UpdateAndExtendArgumentCollenction(ArgumentCollection inputOld, ArgumentCollection inputNew)
        {
            inputOld.EnsureAllocated();
            ArgumentCollection result = inputOld;
            if (inputNew != null)
            {
                inputNew.EnsureAllocated();
                if (inputNew.DataItems.Any())
                {
                    foreach (var item in inputNew.DataItems)
                    {
                        if (result.DataItems.ContainsKey(item.Key))
                        {
                            result.DataItems[item.Key] = item.Value;
                        }
                        else
                        {
                            result.DataItems.Add(item.Key, item.Value);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the init collection as the batch's Arguments, then adds the two success flags to
        /// it, and returns that same collection.
        /// </summary>
        public static ArgumentCollection CreateOnFinalizeDynamicArgumentCollection(BatchRef inBatchRef, ArgumentCollection onInitArgumentCollection, bool onInitSuccessful, bool onRunSuccessful)
        {
            //Init Args
            onInitArgumentCollection.EnsureAllocated();
            inBatchRef.Arguments = onInitArgumentCollection;
            //Common On Finalize DynamicArgs
            inBatchRef.Arguments.Add("On_Initialize_Success", onInitSuccessful);
            inBatchRef.Arguments.Add("On_Run_AnalysisProcedure_Success", onRunSuccessful);

            //DeInit Args
            return inBatchRef.Arguments;
        }

        /// <summary>
        /// Missing port name or server values come back null from TryGetValue, while missing
        /// timeouts default to 7000 and 20000.
        /// </summary>
        public static void GetPortNameAndServerFromXmlString(string input, out string portName, out string server, out int receivetimeout, out int querytimeout)
        {
            try
            {
                List<string> desiredKeys = new List<string>()
                {
                    "portname",
                    "server",
                    "receivetimeout",
                    "querytimeout"
                };
                //Parse the XML
                Dictionary<string, string> keyValues = Processing.Utils.Utils.Xml.GetDescendatsValuesFromPartialXml(input, desiredKeys);
                keyValues.TryGetValue("portname", out portName);
                keyValues.TryGetValue("server", out server);
                receivetimeout = 7000;
                keyValues.TryGetValue("receivetimeout", out string receivetimeoutString);
                if (receivetimeoutString != null)
                {
                    receivetimeout =  int.Parse(receivetimeoutString);
                }
                querytimeout = 20000;
                keyValues.TryGetValue("querytimeout", out string querytimeoutString);
                if (querytimeoutString != null)
                {
                    querytimeout = int.Parse(querytimeoutString);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a timeout text that int.Parse rejects, resets the outputs
                // to empty strings and default timeouts and then throws a ProcessingException that
                // includes the caught exception.
                portName = string.Empty;
                server = string.Empty;
                receivetimeout = 7000;
                querytimeout = 20000;
                throw new ProcessingException("utils", "",  $"GetPortNameAndServerFromXMLString error. Details: {ex}");
            }
        }

        /// <summary>
        /// Can be used to normalize a Guid from different sources
        /// </summary>
        public static Guid GetNormalizedGuid(object input)
        {
            // Null, and any object whose ToString is empty, give Guid.Empty. Only an exact
            // GuidString goes through AsGuid. Any other text goes to Guid.Parse, so text such as
            // "abc" throws FormatException.
            if (input == null)
            {
                return Guid.Empty;
            }
            else
            {
                if (input.GetType() == typeof(GuidString))
                {
                    return ((GuidString)input).AsGuid();
                }
                else
                {
                    if (input.ToString() == String.Empty)
                    {
                        return Guid.Empty;
                    }
                    else
                    {
                        return Guid.Parse(input.ToString());
                    }
                }
            }
        }
    }
}

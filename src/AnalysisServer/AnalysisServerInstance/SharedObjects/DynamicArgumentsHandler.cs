using System.Linq;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Utils;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects
{
    /// <summary>
    /// Provides helpers to concatenate the dynamic arguments added in the analysisprocedure code with the existing static ones
    /// </summary>
    public class DynamicArgumentsHandler
    {
        //used when invoked from within the analysisprocedure code
        public DynamicArgumentsHandler()
        {
        }

        //used from within the analysis server code
        public DynamicArgumentsHandler(BatchRef input)
        {
            BatchRef = input;
        }

        //batch containing the static args and the yet empty dynamic args
        private BatchRef BatchRef { get; set; }

        /// <summary>
        /// Resets the arguments of the existing BatchRef required for the analysis procedure
        /// </summary>
        public void InitializeDynamicArgs()
        {
            if (BatchRef == null)
            {
                throw new ProcessingException("DynamicArgumentsHandler", "DynamicArgumentsHandler", "batchRef is null", null);
            }

            BatchRef.Arguments = new ArgumentCollection();
        }
    }
}

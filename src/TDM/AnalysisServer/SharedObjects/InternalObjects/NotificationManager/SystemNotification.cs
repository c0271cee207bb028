using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// Simple notification data, internal used by <see cref="NotificationManagerService" />.
    /// </summary>
    public class SystemNotification
    {
        /// <summary>
        /// C-tor.
        /// </summary>
        public SystemNotification()
        {
        }

        /// <summary>
        /// Gets or sets the task id.
        /// </summary>
        public string TaskId { get; set; }

        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        public string TaskName { get; set; }

        /// <summary>
        /// Gets or sets the notification level.
        /// </summary>
        public IAMessageType Level { get; set; }

        /// <summary>
        /// Gets or sets the time the notification occurred.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the message that was send.
        /// </summary>
        public Message Message { get; set; }
    }
}

using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.AnalysisServer.SharedObjects.InternalObjects
{
    /// <summary>
    /// Complex notification data, used by <see cref="TaskCoordinatorService" />.
    /// </summary>
    public struct NotificationItem
    {
        /// <summary>
        /// The subtask id.
        /// </summary>
        public string SubTaskId;

        /// <summary>
        /// The name of the task.
        /// </summary>
        public string SubTaskName;

        /// <summary>
        /// The notification level.
        /// </summary>
        public IAMessageType Level;

        /// <summary>
        /// The time the notification occurred.
        /// </summary>
        public DateTime TimeStamp;

        /// <summary>
        /// The message that was send.
        /// </summary>
        public Message Message;
    }

    /// <summary>
    /// Simple notification data, used by <see cref="NotificationManagerService" />.
    /// </summary>
    public struct NotificationItemSimple
    {
        /// <summary>
        /// The notification level.
        /// </summary>
        public IAMessageType Level;

        /// <summary>
        /// The time the notification occurred.
        /// </summary>
        public DateTime TimeStamp;

        /// <summary>
        /// The message that was send.
        /// </summary>
        public Message Message;
    }
}

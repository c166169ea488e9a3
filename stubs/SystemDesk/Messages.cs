// Stand-in for the SystemDesk host: its messages and its message log.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Core
{
    /// <summary>
    /// Severity of a message.
    /// </summary>
    public enum Severity
    {
        Information,
        Warning,
        Error,
        CriticalError
    }

    /// <summary>
    /// How a message is shown to the user.
    /// </summary>
    public enum DialogFormat
    {
        Task,
        ContinueTaskCancelTask
    }

    /// <summary>
    /// A message of the host with its parameters and child messages.
    /// </summary>
    public class RawMessage
    {
        private readonly List<string> parameters = new List<string>();
        private readonly List<RawMessage> children = new List<RawMessage>();

        public RawMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; }

        public string ModuleName { get; set; }

        public int MainModuleNumber { get; set; }

        public int SubModuleNumber { get; set; }

        public int MessageCode { get; set; }

        public DialogFormat DialogFormat { get; set; }

        /// <summary>
        /// Gets the parameters in the order they were added.
        /// </summary>
        public IList<string> Parameters
        {
            get { return parameters.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the child messages.
        /// </summary>
        public IList<RawMessage> Children
        {
            get { return children.AsReadOnly(); }
        }

        /// <summary>
        /// Adds a plain parameter.
        /// </summary>
        public void AddParameter(string parameter)
        {
            parameters.Add(parameter);
        }

        /// <summary>
        /// Adds a parameter naming an element of the given kind.
        /// </summary>
        public void AddParameter(string resourceKey, string elementName)
        {
            parameters.Add(resourceKey + " '" + elementName + "'");
        }

        /// <summary>
        /// Adds a child message.
        /// </summary>
        public void AddChild(RawMessage message)
        {
            children.Add(message);
        }

        /// <summary>
        /// Submits the message to the host's message log.
        /// </summary>
        public void Submit()
        {
            MessageForwarder.Log.Add(this);
        }
    }

    /// <summary>
    /// The host's message log.
    /// </summary>
    public static class MessageForwarder
    {
        /// <summary>
        /// Gets the submitted messages in submission order.
        /// </summary>
        public static List<RawMessage> Log { get; } = new List<RawMessage>();

        /// <summary>
        /// Gets the text of a message: its parameters joined by ", ".
        /// </summary>
        public static string GetMessageText(RawMessage message)
        {
            return string.Join(", ", message.Parameters);
        }
    }

    /// <summary>
    /// Gives the message infos of an element.
    /// </summary>
    public static class EntityMessageHelper
    {
        public static void GetEntityMessageInfos(BaseElement element, out string elementName, out string resourceKey, out string fileContext)
        {
            elementName = element == null ? null : element.Name;
            resourceKey = element == null ? string.Empty : element.ElementType;
            fileContext = string.Empty;
        }
    }
}

namespace torneTec.SystemDesk.Core.Messages
{
    /// <summary>
    /// A message of severity Error.
    /// </summary>
    public class ErrorMessage : RawMessage
    {
        public ErrorMessage()
            : base(Severity.Error)
        {
        }
    }

    /// <summary>
    /// A message of severity Warning.
    /// </summary>
    public class WarningMessage : RawMessage
    {
        public WarningMessage()
            : base(Severity.Warning)
        {
        }
    }
}

namespace torneTec.SystemDesk.Core.MessageHelper
{
    /// <summary>
    /// The messages submitted to the log since the adapter was created, i.e. during one import.
    /// </summary>
    public class SubmittedMessageAdapter
    {
        private readonly int first = MessageForwarder.Log.Count;

        public IList<RawMessage> Messages
        {
            get { return MessageForwarder.Log.Skip(first).ToList(); }
        }
    }
}

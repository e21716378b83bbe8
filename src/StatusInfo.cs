/*
 * Carries status messages to subscribers through an event. Write passes the text unchanged and
 * WriteLine appends Environment.NewLine.
 */
using System;

namespace Fortress.Pronect
{
    public class StatusInfoEventArgs : EventArgs
    {
        public string Message { get; }

        public StatusInfoEventArgs(string message)
        {
            Message = message;
        }
    }

    public class StatusInfo
    {
        public event EventHandler<StatusInfoEventArgs> Logged;

        public void Write(string message)
        {
            OnLogged(new StatusInfoEventArgs(message));
        }

        public void WriteLine(string message)
        {
            OnLogged(new StatusInfoEventArgs(message + Environment.NewLine));
        }

        protected virtual void OnLogged(StatusInfoEventArgs args)
        {
            // With no subscribers, the message is silently dropped.
            Logged?.Invoke(this, args);
        }
    }
}

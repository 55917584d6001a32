using System;

namespace belviren
{
    public enum Message
    {
        onFullScreenClosed
    }

    /// <summary>
    /// Receives the platform's messages, which it sends by name with a string argument.
    /// </summary>
    public class UnityHandler : SingletonObject<UnityHandler>
    {
        public Action<Message> onHandle;
        public Action<long> onGetServerTime;

        public void OnMessage(string message)
        {
            if (onHandle != null)
            {
                onHandle((Message)Enum.Parse(typeof(Message), message));
            }
        }

        /// <summary>The server time, in seconds since 1970.</summary>
        public void OnServerTime(string seconds)
        {
            if (onGetServerTime != null)
            {
                onGetServerTime(long.Parse(seconds));
            }
        }
    }
}

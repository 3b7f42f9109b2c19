/*
 * Serializable copy of a LogEntry for sending log messages over WCF. FromLogEntry and ToLogEntry
 * copy the same nine fields in each direction, so a round trip keeps every value.
 */
using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace Service.BuildNotifications
{
    [ DataContract ]
    public class LogData
    {
        [ DataMember ]
        public int CharLength { get; set; }

        [ DataMember ]
        public int CharIndex { get; set; }

        [ DataMember ]
        public string File { get; set; }

        [ DataMember ]
        public int LineIndex { get; set; }

        [ DataMember ]
        public string LongMessage { get; set; }

        [ DataMember ]
        public string Message { get; set; }

        [ DataMember ]
        public string Subsystem { get; set; }

        [ DataMember ]
        public string Target { get; set; }

        [ DataMember ]
        public int ErrorID { get; set; }

        /// <summary>
        /// CharIndex, LineIndex and ErrorID start at -1, while CharLength stays 0.
        /// DataContractSerializer does not run this constructor when it deserializes, so on the
        /// receiving side any member absent from a message stays 0.
        /// </summary>
        public LogData ()
        {
            CharIndex   = -1;
            LineIndex   = -1;
            ErrorID     = -1;
        }

        /// <summary>
        /// e must not be null; each field is read from it directly.
        /// </summary>
        public static LogData FromLogEntry ( LogEntry e )
        {
            return new LogData ()
            {
                CharIndex   = e.CharIndex,
                CharLength  = e.CharLength,
                ErrorID     = e.ErrorID,
                File        = e.File,
                LineIndex   = e.LineIndex,
                LongMessage = e.LongMessage,
                Message     = e.Message,
                Subsystem   = e.Subsystem,
                Target      = e.Target
            };
        }

        /// <summary>
        /// Called by BuildNotificationService.Log to hand the message to the provider.
        /// </summary>
        public LogEntry ToLogEntry ()
        {
            return new LogEntry ()
            {
                CharIndex   = CharIndex,
                CharLength  = CharLength,
                ErrorID     = ErrorID,
                File        = File,
                LineIndex   = LineIndex,
                LongMessage = LongMessage,
                Message     = Message,
                Subsystem   = Subsystem,
                Target      = Target
            };
        }
    }
}

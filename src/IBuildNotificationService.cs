/*
 * Defines the WCF contract that build tools call to report progress, log messages, and the start,
 * completion and failure of builds, publishes, batch builds and targets. Every operation except
 * Ping takes a NotificationHeader identifying the source. None sets IsOneWay, so each call is
 * request-reply and the client waits for the service to return.
 */
using System.Threading.Tasks;
using System.ServiceModel;
using TELTATRO.CoreKit;

namespace Service.BuildNotifications
{
    [ ServiceContract ]
    public interface IBuildNotificationService
    {
        [ OperationContract ]
        bool    Ping ();

        [ OperationContract ]
        void IncProgress ( NotificationHeader header,
            int dx );

        /// <summary>
        /// IncProgress2 and SetProgress2 take the same arguments as IncProgress and SetProgress but
        /// are forwarded to the provider's separate methods of the same names.
        /// </summary>
        [ OperationContract ]
        void IncProgress2 ( NotificationHeader header,
            int dx );

        [ OperationContract ]
        void    SetProgress ( NotificationHeader header,
            int v, int max );

        [ OperationContract ]
        void    SetProgress2 ( NotificationHeader header,
            int v, int max );

        [ OperationContract ]
        void Log ( NotificationHeader header,
            LogData data, LogMessageType messageType );

        [ OperationContract ]
        void LogCompileStatus ( NotificationHeader header,
            string message, LogMessageType messageType );

        [ OperationContract ]
        void    BuildStart ( NotificationHeader header );

        /// <summary>
        /// The only operation returning Task; the service completes it after the provider has
        /// handled the notification.
        /// </summary>
        [ OperationContract ]
        Task BuildCompleteAsync ( NotificationHeader header, BuildStats buildStats );

        [ OperationContract ]
        void    BuildFailed ( NotificationHeader header, BuildStats buildStats );

        [ OperationContract ]
        void    PublishStart ( NotificationHeader header );

        [ OperationContract ]
        void    PublishComplete ( NotificationHeader header );

        [ OperationContract ]
        void    PublishFailed ( NotificationHeader header );

        [ OperationContract ]
        void    BatchBuildStarted ( NotificationHeader header );

        [ OperationContract ]
        void    BatchBuildComplete ( NotificationHeader header );

        [ OperationContract ]
        void    TargetStart ( NotificationHeader header );

        [ OperationContract ]
        void    TargetComplete ( NotificationHeader header );
    }
}

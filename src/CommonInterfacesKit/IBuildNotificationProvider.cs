/*
 * Declares the callbacks through which BuildNotificationService passes each build report on to the
 * hosting program; every method takes the BuildHeader naming the process, build and target the
 * report came from.
 */
using System.Threading.Tasks;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// What the hosting program hands to BuildNotificationService to receive every report.
    /// </summary>
    public interface IBuildNotificationProvider
    {
        void    IncProgress ( BuildHeader header, int dx );

        void    IncProgress2 ( BuildHeader header, int dx );

        /// <summary>
        /// v is the current value out of max; the example host prints them as v/max.
        /// </summary>
        void    SetProgress ( BuildHeader header, int v, int max );

        void    SetProgress2 ( BuildHeader header, int v, int max );

        void    Log ( BuildHeader header, LogEntry entry, LogMessageType messageType );

        void    LogCompileStatus ( BuildHeader header, string message, LogMessageType messageType );

        void    BuildStart ( BuildHeader header );

        /// <summary>
        /// The only callback returning a task; ServiceTests expects the service's own
        /// build-complete task to stay unfinished until this one completes.
        /// </summary>
        Task    BuildCompleteAsync ( BuildHeader header, ProcessInformation information );

        void    BuildFailed ( BuildHeader header, ProcessInformation information );

        void    PublishStart ( BuildHeader header );

        void    PublishComplete ( BuildHeader header );

        void    PublishFailed ( BuildHeader header );

        void    BatchBuildStart ( BuildHeader header );

        void    BatchBuildComplete ( BuildHeader header );

        void    TargetStart ( BuildHeader header );

        void    TargetComplete ( BuildHeader header );
    }
}

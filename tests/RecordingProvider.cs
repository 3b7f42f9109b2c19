/*
 * Acts as the provider in tests: each callback appends one entry to Calls, and the tests read
 * those entries back to check what the service passed on. The entry layout, name first, header
 * second, then the remaining arguments in order, is what WireTests.Args and ServiceTests index
 * into.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace Service.BuildNotifications.Tests
{
    /// <summary>
    /// Records each call as { method name, header, arguments... }; BuildCompleteAsync's task
    /// finishes when the test completes Completion.
    /// </summary>
    public class RecordingProvider : IBuildNotificationProvider
    {
        public List<object[]> Calls { get; } = new List<object[]> ();

        /// <summary>
        /// One source shared by every BuildCompleteAsync call, so all of them return the same task,
        /// and once a test sets it, later calls return an already finished task.
        /// </summary>
        public TaskCompletionSource<bool> Completion { get; } = new TaskCompletionSource<bool> ();

        private void Record ( string name, BuildHeader header, params object[] args )
        {
            // Calls is locked because a WCF host may dispatch callbacks on threads other than the
            // test's own.
            lock ( Calls )
            {
                // Example: SetProgress with 5 and 20 is stored as { "SetProgress", header, 5, 20
                // }, the ints boxed by params.
                Calls.Add ( new object[] { name, header }.Concat ( args ).ToArray () );
            }
        }

        public void IncProgress ( BuildHeader header, int dx ) => Record ( "IncProgress", header, dx );

        public void IncProgress2 ( BuildHeader header, int dx ) => Record ( "IncProgress2", header, dx );

        public void SetProgress ( BuildHeader header, int v, int max ) => Record ( "SetProgress", header, v, max );

        public void SetProgress2 ( BuildHeader header, int v, int max ) => Record ( "SetProgress2", header, v, max );

        public void Log ( BuildHeader header, LogEntry entry, LogMessageType messageType ) => Record ( "Log", header, entry, messageType );

        public void LogCompileStatus ( BuildHeader header, string message, LogMessageType messageType ) => Record ( "LogCompileStatus", header, message, messageType );

        public void BuildStart ( BuildHeader header ) => Record ( "BuildStart", header );

        public Task BuildCompleteAsync ( BuildHeader header, ProcessInformation information )
        {
            // Recorded before the task is returned, so a test can inspect the call while the task
            // is still pending.
            Record ( "BuildCompleteAsync", header, information );
            return Completion.Task;
        }

        public void BuildFailed ( BuildHeader header, ProcessInformation information ) => Record ( "BuildFailed", header, information );

        public void PublishStart ( BuildHeader header ) => Record ( "PublishStart", header );

        public void PublishComplete ( BuildHeader header ) => Record ( "PublishComplete", header );

        public void PublishFailed ( BuildHeader header ) => Record ( "PublishFailed", header );

        public void BatchBuildStart ( BuildHeader header ) => Record ( "BatchBuildStart", header );

        public void BatchBuildComplete ( BuildHeader header ) => Record ( "BatchBuildComplete", header );

        public void TargetStart ( BuildHeader header ) => Record ( "TargetStart", header );

        public void TargetComplete ( BuildHeader header ) => Record ( "TargetComplete", header );
    }
}

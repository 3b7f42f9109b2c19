/*
 * Checks BuildNotificationService used directly, without WCF: the build-complete task waits for
 * the provider's task, reports without a provider are dropped without failing, CreateShared swaps
 * the shared instance, and LogData keeps its defaults and carries every LogEntry field both ways.
 */
using System.Threading.Tasks;
using TELTATRO.CoreKit;
using Xunit;

namespace Service.BuildNotifications.Tests
{
    /// <summary>
    /// Shares an xUnit collection with WireTests, so tests that replace the static Shared instance
    /// never run in parallel with each other.
    /// </summary>
    [ Collection ( "Shared" ) ]
    public class ServiceTests
    {
        /// <summary>
        /// Id 8 and ProcessID 9 are what the first test expects to find again in the BuildHeader
        /// the provider receives.
        /// </summary>
        private readonly NotificationHeader mHeader = new NotificationHeader () { Id = 8, ProcessID = 9 };

        [ Fact ]
        public async Task BuildCompleteWaitsForProvider ()
        {
            RecordingProvider recorder = new RecordingProvider ();

            Task task = new BuildNotificationService ( recorder ).BuildCompleteAsync ( mHeader,
                new BuildStats () { OutputPath = "out", Warnings = 1, Errors = 2, IgnoredWarnings = 3 } );

            // Completion has not been set yet, so the service's task must still be pending while
            // the call is already recorded.
            Assert.False ( task.IsCompleted );
            object[] call = recorder.Calls[ 0 ];
            BuildHeader h = ( BuildHeader ) call[ 1 ];
            ProcessInformation info = ( ProcessInformation ) call[ 2 ];
            // The BuildStats values 1, 2 and 3 must arrive as Warnings, Errors and IgnoredWarnings
            // of the ProcessInformation, in that order.
            Assert.Equal ( new object[] { "BuildCompleteAsync", 8, 9, "out", 1, 2, 3 },
                new object[] { call[ 0 ], h.Id, h.ProcessID, info.OutputPath, info.Warnings, info.Errors, info.IgnoredWarnings } );
            // Without completing the provider's task here, the await below would never return.
            recorder.Completion.SetResult ( true );
            await task;
        }

        [ Fact ]
        public void WithoutProviderReportsAreDropped ()
        {
            // Built without a provider, so each call below must return without throwing, even with
            // null entries, messages and statistics.
            BuildNotificationService service = new BuildNotificationService ();

            service.IncProgress ( mHeader, 1 );
            service.IncProgress2 ( mHeader, 1 );
            service.SetProgress ( mHeader, 1, 2 );
            service.SetProgress2 ( mHeader, 1, 2 );
            service.Log ( mHeader, null, LogMessageType.Message );
            service.LogCompileStatus ( mHeader, null, LogMessageType.Message );
            service.BuildStart ( mHeader );
            // With nothing to wait on, the build-complete task is expected to be finished at once.
            Assert.True ( service.BuildCompleteAsync ( mHeader, null ).IsCompleted );
            service.BuildFailed ( mHeader, null );
            service.PublishStart ( mHeader );
            service.PublishComplete ( mHeader );
            service.PublishFailed ( mHeader );
            service.BatchBuildStarted ( mHeader );
            service.BatchBuildComplete ( mHeader );
            service.TargetStart ( mHeader );
            service.TargetComplete ( mHeader );
        }

        [ Fact ]
        public void CreateSharedReplacesShared ()
        {
            RecordingProvider first = new RecordingProvider ();
            RecordingProvider second = new RecordingProvider ();

            BuildNotificationService.CreateShared ( first );
            BuildNotificationService old = BuildNotificationService.Shared;
            BuildNotificationService.CreateShared ( second );
            BuildNotificationService.Shared.BuildStart ( mHeader );

            // After the second CreateShared only the second provider gets the report: one call,
            // none on the first.
            Assert.NotSame ( old, BuildNotificationService.Shared );
            Assert.Empty ( first.Calls );
            Assert.Single ( second.Calls );
        }

        [ Fact ]
        public void LogDataDefaultsAndRoundTrip ()
        {
            LogData empty = new LogData ();
            // An empty LogData is expected to hold -1 for both indexes and the error id, and 0 for
            // the length.
            Assert.Equal ( new[] { -1, -1, -1, 0 }, new[] { empty.CharIndex, empty.LineIndex, empty.ErrorID, empty.CharLength } );

            LogData data = LogData.FromLogEntry ( new LogEntry ()
            {
                CharIndex = 1, CharLength = 2, ErrorID = 3, LineIndex = 4, File = "a.cs",
                LongMessage = "long", Message = "short", Subsystem = "cs", Target = "Compile"
            } );
            LogEntry e = data.ToLogEntry ();
            Assert.Equal ( new object[] { 1, 2, 3, 4, "a.cs", "long", "short", "cs", "Compile" },
                new object[] { e.CharIndex, e.CharLength, e.ErrorID, e.LineIndex, e.File, e.LongMessage, e.Message, e.Subsystem, e.Target } );
        }
    }
}

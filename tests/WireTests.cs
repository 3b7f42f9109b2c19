/*
 * Sends each report through a real WCF channel: the constructor finds a free loopback port,
 * creates the shared service with a RecordingProvider, opens a ServiceHost on it and a client
 * channel to the same address, and Dispose tears both down. Tests send through the client, then
 * read the recorder's Calls via Args. As xUnit builds a new instance per test, every test gets its
 * own recorder, host and port.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using TELTATRO.CoreKit;
using Xunit;

namespace Service.BuildNotifications.Tests
{
    /// <summary>
    /// Serves the shared instance as the host program does, and reports to it as a build process.
    /// </summary>
    [ Collection ( "Shared" ) ]
    public class WireTests : IDisposable
    {
        private readonly RecordingProvider mRecorder = new RecordingProvider ();

        private readonly ServiceHost mHost;

        private readonly ChannelFactory<IBuildNotificationService> mFactory;

        private readonly IBuildNotificationService mClient;

        /// <summary>
        /// A fresh Guid and non-default text fields let Args check that every header field survives
        /// the trip, not just the numbers.
        /// </summary>
        private readonly NotificationHeader mHeader = new NotificationHeader ()
        {
            Id = 3, ProcessID = 4, Guid = Guid.NewGuid (), Target = "Build", ParentTarget = "Solution"
        };

        public WireTests ()
        {
            // Port 0 asks the system for any free port; the listener is stopped again so the host
            // can bind that port.
            TcpListener listener = new TcpListener ( IPAddress.Loopback, 0 );
            listener.Start ();
            int port = ( ( IPEndPoint ) listener.LocalEndpoint ).Port;
            listener.Stop ();

            Uri address = new Uri ( "http://localhost:" + port + "/BuildNotifications" );
            // Has to run before Shared is read on the next line, so the host serves the instance
            // that reports to this test's recorder.
            BuildNotificationService.CreateShared ( mRecorder );
            mHost = new ServiceHost ( BuildNotificationService.Shared, address );
            mHost.AddServiceEndpoint ( typeof ( IBuildNotificationService ), new BasicHttpBinding (), "" );
            mHost.Open ();
            mFactory = new ChannelFactory<IBuildNotificationService> ( new BasicHttpBinding (), address.ToString () );
            mClient = mFactory.CreateChannel ();
        }

        public void Dispose ()
        {
            // Abort drops the client channel without a closing exchange; the host is closed after
            // it.
            mFactory.Abort ();
            mHost.Close ();
        }

        /// <summary>
        /// Checks the name and header of the provider's call at index, and returns its other arguments.
        /// </summary>
        private object[] Args ( int index, string name )
        {
            object[] call = mRecorder.Calls[ index ];
            BuildHeader h = ( BuildHeader ) call[ 1 ];
            // Every recorded header must match mHeader's 3, 4, Guid, "Build" and "Solution"; the
            // name check also catches calls recorded out of order.
            Assert.Equal ( new object[] { name, 3, 4, mHeader.Guid, "Build", "Solution" },
                new object[] { call[ 0 ], h.Id, h.ProcessID, h.Guid, h.Target, h.ParentTarget } );
            // Drops the name and header, so for an entry { "SetProgress", header, 5, 20 } it
            // returns { 5, 20 }.
            return call.Skip ( 2 ).ToArray ();
        }

        [ Fact ]
        public void PingAnswersTrue ()
        {
            Assert.True ( mClient.Ping () );
        }

        [ Fact ]
        public void ProgressReachesProvider ()
        {
            mClient.SetProgress ( mHeader, 5, 20 );
            mClient.IncProgress ( mHeader, 2 );
            mClient.SetProgress2 ( mHeader, 6, 30 );
            mClient.IncProgress2 ( mHeader, 7 );

            // Indexes 0 to 3 follow the send order, so the test relies on each call being recorded
            // before the next is sent.
            Assert.Equal ( new object[] { 5, 20 }, Args ( 0, "SetProgress" ) );
            Assert.Equal ( new object[] { 2 }, Args ( 1, "IncProgress" ) );
            Assert.Equal ( new object[] { 6, 30 }, Args ( 2, "SetProgress2" ) );
            Assert.Equal ( new object[] { 7 }, Args ( 3, "IncProgress2" ) );
        }

        [ Fact ]
        public void LogCarriesEntryAndType ()
        {
            mClient.Log ( mHeader, new LogData ()
            {
                CharIndex = 1, CharLength = 2, ErrorID = 3, LineIndex = 4, File = "a.cs",
                LongMessage = "long", Message = "short", Subsystem = "cs", Target = "Compile"
            }, LogMessageType.Warning );
            mClient.LogCompileStatus ( mHeader, "compiling", LogMessageType.Error );

            object[] log = Args ( 0, "Log" );
            // The LogData sent over the wire reaches the provider as a LogEntry with the same nine
            // fields.
            LogEntry e = ( LogEntry ) log[ 0 ];
            Assert.Equal ( new object[] { 1, 2, 3, 4, "a.cs", "long", "short", "cs", "Compile", LogMessageType.Warning },
                new object[] { e.CharIndex, e.CharLength, e.ErrorID, e.LineIndex, e.File, e.LongMessage, e.Message, e.Subsystem, e.Target, log[ 1 ] } );
            Assert.Equal ( new object[] { "compiling", LogMessageType.Error }, Args ( 1, "LogCompileStatus" ) );
        }

        [ Fact ]
        public void BuildFailedCarriesStats ()
        {
            mClient.BuildFailed ( mHeader, new BuildStats () { OutputPath = "bin", Warnings = 1, Errors = 2, IgnoredWarnings = 3 } );

            ProcessInformation info = ( ProcessInformation ) Args ( 0, "BuildFailed" )[ 0 ];
            Assert.Equal ( new object[] { "bin", 1, 2, 3 },
                new object[] { info.OutputPath, info.Warnings, info.Errors, info.IgnoredWarnings } );
        }

        [ Fact ]
        public void StartsAndEndsReachMatchingMethods ()
        {
            mClient.BuildStart ( mHeader );
            mClient.PublishStart ( mHeader );
            mClient.PublishComplete ( mHeader );
            mClient.PublishFailed ( mHeader );
            // The client's BatchBuildStarted is expected to reach the provider's BatchBuildStart,
            // as the names list below shows.
            mClient.BatchBuildStarted ( mHeader );
            mClient.BatchBuildComplete ( mHeader );
            mClient.TargetStart ( mHeader );
            mClient.TargetComplete ( mHeader );

            string[] names = { "BuildStart", "PublishStart", "PublishComplete", "PublishFailed",
                "BatchBuildStart", "BatchBuildComplete", "TargetStart", "TargetComplete" };
            // The count check makes sure nothing was recorded beyond the eight reports sent.
            Assert.Equal ( names.Length, mRecorder.Calls.Count );
            for ( int i = 0; i < names.Length; i++ )
            {
                // None of these callbacks carries anything besides the header, so the remaining
                // arguments must be empty.
                Assert.Empty ( Args ( i, names[ i ] ) );
            }
        }
    }
}

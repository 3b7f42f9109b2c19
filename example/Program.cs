/*
 * Runs a console host that serves the shared BuildNotificationService over WCF with a basic HTTP
 * binding, and registers itself as that service's provider so every report passed on is printed.
 * Main creates the shared instance first and then builds the host around it, so Shared is set
 * before the host reads it. Each provider method turns its arguments into a report text and hands
 * it to Print, which puts the header fields in front.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Service.BuildNotifications;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace BuildNotificationsHost
{
    /// <summary>
    /// Plays the host program's part: serves the shared BuildNotificationService over WCF and, as its
    /// provider, prints each report on one line.
    /// </summary>
    class Program : IBuildNotificationProvider
    {
        static void Main ( string[] args )
        {
            // The first command-line argument, when given, replaces the default base address; a
            // value that is not an absolute URI makes the Uri constructor throw.
            string address = args.Length > 0 ? args[ 0 ] : "http://localhost:8733/BuildNotifications";

            BuildNotificationService.CreateShared ( new Program () );
            ServiceHost host = new ServiceHost ( BuildNotificationService.Shared, new Uri ( address ) );
            // The empty relative address puts the endpoint at the base address itself.
            host.AddServiceEndpoint ( typeof ( IBuildNotificationService ), new BasicHttpBinding (), "" );
            host.Open ();
            Console.WriteLine ( "Listening on " + address + "; press Enter to stop." );
            // Blocks until Enter is pressed, keeping the host open; Close then stops listening.
            Console.ReadLine ();
            host.Close ();
        }

        private static void Print ( BuildHeader h, string report )
        {
            // Example: Id 3, ProcessID 4, ParentTarget "Solution", Target "Build" and report
            // "BuildStart" print as 3, 4, the Guid, Solution and Build separated by spaces, then
            // ": BuildStart".
            Console.WriteLine ( "{0} {1} {2} {3} {4}: {5}", h.Id, h.ProcessID, h.Guid, h.ParentTarget, h.Target, report );
        }

        private static string Describe ( ProcessInformation i )
        {
            // For OutputPath "bin" and counts 1, 2 and 3 this gives "output bin, 1 warnings, 2
            // errors, 3 ignored warnings".
            return string.Format ( "output {0}, {1} warnings, {2} errors, {3} ignored warnings",
                i.OutputPath, i.Warnings, i.Errors, i.IgnoredWarnings );
        }

        public void IncProgress ( BuildHeader header, int dx ) => Print ( header, "IncProgress " + dx );

        public void IncProgress2 ( BuildHeader header, int dx ) => Print ( header, "IncProgress2 " + dx );

        public void SetProgress ( BuildHeader header, int v, int max ) => Print ( header, "SetProgress " + v + "/" + max );

        public void SetProgress2 ( BuildHeader header, int v, int max ) => Print ( header, "SetProgress2 " + v + "/" + max );

        public void Log ( BuildHeader header, LogEntry e, LogMessageType messageType )
        {
            Print ( header, string.Format ( "{0} {1}: {2} ({3}) in {4} line {5} char {6} length {7}, error {8}, {9}",
                messageType, e.Subsystem, e.Message, e.LongMessage, e.File, e.LineIndex, e.CharIndex, e.CharLength, e.ErrorID, e.Target ) );
        }

        public void LogCompileStatus ( BuildHeader header, string message, LogMessageType messageType ) => Print ( header, messageType + " " + message );

        public void BuildStart ( BuildHeader header ) => Print ( header, "BuildStart" );

        public Task BuildCompleteAsync ( BuildHeader header, ProcessInformation information )
        {
            Print ( header, "BuildComplete, " + Describe ( information ) );
            // Hands back an already completed task, so whatever waits on the build-complete report
            // goes on at once.
            return Task.FromResult ( true );
        }

        public void BuildFailed ( BuildHeader header, ProcessInformation information ) => Print ( header, "BuildFailed, " + Describe ( information ) );

        public void PublishStart ( BuildHeader header ) => Print ( header, "PublishStart" );

        public void PublishComplete ( BuildHeader header ) => Print ( header, "PublishComplete" );

        public void PublishFailed ( BuildHeader header ) => Print ( header, "PublishFailed" );

        public void BatchBuildStart ( BuildHeader header ) => Print ( header, "BatchBuildStart" );

        public void BatchBuildComplete ( BuildHeader header ) => Print ( header, "BatchBuildComplete" );

        public void TargetStart ( BuildHeader header ) => Print ( header, "TargetStart" );

        public void TargetComplete ( BuildHeader header ) => Print ( header, "TargetComplete" );
    }
}

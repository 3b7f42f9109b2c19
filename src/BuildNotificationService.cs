/*
 * Receives build and publish notifications over WCF and forwards each one to a pluggable
 * IBuildNotificationProvider, converting the wire types into the provider's types on the way.
 * Every operation follows the same path: check that a provider is set, convert the
 * NotificationHeader with ToBuildHeader (and LogData or BuildStats where passed), then call the
 * matching provider method. When no provider is set, calls are accepted and dropped without error,
 * and Ping still answers true. A process-wide instance can be created with CreateShared and read
 * through Shared.
 */
using System.Threading.Tasks;
using System.ServiceModel;
using System;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace Service.BuildNotifications
{
    /// <summary>
    /// One service object handles every client, and calls may run on several threads at once, so
    /// all callers share the single provider held in mProvider.
    /// </summary>
    [ ServiceBehavior( InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple ) ]
    public class BuildNotificationService : IBuildNotificationService
    {
        /// <summary>
        /// Target of every forwarded call; may be null, in which case every notification except
        /// Ping is ignored. Replacing it through Provider redirects only the calls made afterwards.
        /// </summary>
        private IBuildNotificationProvider mProvider;

        public IBuildNotificationProvider Provider { get =>  mProvider;  set => mProvider = value; }

        /// <summary>
        /// Null until CreateShared runs; each later CreateShared call replaces it with a new
        /// instance.
        /// </summary>
        private static BuildNotificationService smShared;

        public static BuildNotificationService Shared { get => smShared; }

        public BuildNotificationService ( IBuildNotificationProvider provider = null )
        {
            mProvider = provider;
        }

        public static void CreateShared ( IBuildNotificationProvider provider = null )
        {
            smShared = new BuildNotificationService ( provider );
        }

        /// <summary>
        /// Always returns true without touching the provider, so a client can use it to check that
        /// the endpoint answers.
        /// </summary>
        public bool Ping ()
        {
            return true;
        }
 
        /// <summary>
        /// The header is converted only when a provider is set, so a null header throws
        /// NullReferenceException only in that case; dx is passed on unchanged.
        /// </summary>
        public void IncProgress ( NotificationHeader header, int dx )
        {
            if ( mProvider != null )
            {
                mProvider.IncProgress ( header.ToBuildHeader (), dx );
            }
        }

        public void IncProgress2 ( NotificationHeader header, int dx )
        {
            if ( mProvider != null )
            {
                mProvider.IncProgress2 ( header.ToBuildHeader (), dx );
            }
        }

        public void SetProgress ( NotificationHeader header, int v, int max )
        {
            if ( mProvider != null )
            {
                mProvider.SetProgress ( header.ToBuildHeader (), v, max );
            }
        }

        public void SetProgress2 ( NotificationHeader header, int v, int max )
        {
            if ( mProvider != null )
            {
                mProvider.SetProgress2 ( header.ToBuildHeader (), v, max );
            }
        }

        public void Log ( NotificationHeader header, LogData data, LogMessageType messageType )
        {
            if ( mProvider != null )
            {
                mProvider.Log ( header.ToBuildHeader (), data.ToLogEntry (), messageType );
            }
        }

        public void LogCompileStatus ( NotificationHeader header, string message, LogMessageType messageType )
        {
            if ( mProvider != null )
            {
                mProvider.LogCompileStatus ( header.ToBuildHeader (), message, messageType );
            }
        }

        public void BuildStart ( NotificationHeader header )
        {
            if ( mProvider != null )
            {
                mProvider.BuildStart ( header.ToBuildHeader () );
            }
        }

        /// <summary>
        /// Awaits the provider, so the returned task finishes only after the provider has handled
        /// the completion; with no provider the task completes at once.
        /// </summary>
        public async Task BuildCompleteAsync ( NotificationHeader header, BuildStats buildStats )
        {
            if ( mProvider != null )
            {
                await mProvider.BuildCompleteAsync ( header.ToBuildHeader () , buildStats.ToBuildInformation () );
            }
        }

        public void BuildFailed ( NotificationHeader header, BuildStats buildStats )
        {
            if ( mProvider != null )
            {
                mProvider.BuildFailed ( header.ToBuildHeader () , buildStats.ToBuildInformation () );
            }
        }

        public void PublishStart ( NotificationHeader header )
        {
            if ( mProvider != null )
            {
                mProvider.PublishStart ( header.ToBuildHeader () );
            }
        }

        public void PublishComplete ( NotificationHeader header )
        {
            if ( mProvider != null )
            {
                mProvider.PublishComplete ( header.ToBuildHeader () );
            }
        }

        public void PublishFailed ( NotificationHeader header )
        {
            if ( mProvider != null )
            {
                mProvider.PublishFailed ( header.ToBuildHeader () );
            }
        }

        /// <summary>
        /// The service operation BatchBuildStarted is forwarded to the provider method named
        /// BatchBuildStart.
        /// </summary>
        public void BatchBuildStarted ( NotificationHeader header )
        {
            if ( mProvider != null )
            {
                mProvider.BatchBuildStart ( header.ToBuildHeader () );
            }
        }

        public void BatchBuildComplete ( NotificationHeader header )
        {
            if ( mProvider != null )
            {
                mProvider.BatchBuildComplete ( header.ToBuildHeader () );
            }
        }

        public void TargetStart ( NotificationHeader header )
        {
            if ( mProvider != null )
            {
                mProvider.TargetStart ( header.ToBuildHeader () );
            }
        }

        public void TargetComplete ( NotificationHeader header )
        {
            if ( mProvider != null )
            {
                mProvider.TargetComplete ( header.ToBuildHeader () );
            }
        }
    }
}

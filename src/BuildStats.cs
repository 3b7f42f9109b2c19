/*
 * Carries a build's output path and its warning, error and ignored-warning counts across the WCF
 * boundary, and converts them to the ProcessInformation the provider receives.
 */
using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace Service.BuildNotifications
{
    [ DataContract ]
    public class BuildStats
    {
        [ DataMember ]
        public string OutputPath { get; set; }

        [ DataMember ]
        public int Warnings { get; set; }

        [ DataMember ]
        public int Errors { get; set; }

        [ DataMember ]
        public int IgnoredWarnings { get; set; }

        /// <summary>
        /// The ProcessInformation constructor takes these values by position, in this order.
        /// </summary>
        public ProcessInformation ToBuildInformation ()
        {
            return new ProcessInformation (
                OutputPath,
                Warnings,
                Errors,
                IgnoredWarnings );
        }
    }
}

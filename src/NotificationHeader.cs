/*
 * Identifies the source of a notification on the wire and converts it to the BuildHeader the
 * provider receives.
 */
using System;
using System.Runtime.Serialization;
using TELTATRO.CoreKit;

namespace Service.BuildNotifications
{
    [ DataContract ]
    public class NotificationHeader
    {
        [ DataMember ]
        public int      Id          { get; set; }

        [ DataMember ]
        public Guid     Guid        { get; set; }

        [ DataMember ]
        public int      ProcessID   { get; set; }

        [ DataMember ]
        public string   Target      { get; set; }

        [ DataMember ]
        public string   ParentTarget { get; set; }

        /// <summary>
        /// ProcessID is passed before Guid, unlike the order in which the properties are declared,
        /// because the constructor takes its arguments by position.
        /// </summary>
        public BuildHeader ToBuildHeader ()
        {
            return new BuildHeader (
                Id,
                ProcessID,
                Guid,
                Target,
                ParentTarget );
        }
    }
}

using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Tells a provider which process, build and target a report comes from.
    /// </summary>
    public class BuildHeader
    {
        public int      Id              { get; }

        public int      ProcessID       { get; }

        public Guid     Guid            { get; }

        public string   Target          { get; }

        public string   ParentTarget    { get; }

        public BuildHeader ( int id, int processID, Guid guid, string target, string parentTarget )
        {
            Id              = id;
            ProcessID       = processID;
            Guid            = guid;
            Target          = target;
            ParentTarget    = parentTarget;
        }
    }
}

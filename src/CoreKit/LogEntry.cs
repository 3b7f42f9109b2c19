namespace TELTATRO.CoreKit
{
    /// <summary>
    /// One log line of a build, with the place in the source file it refers to.
    /// </summary>
    public class LogEntry
    {
        public int      CharIndex   { get; set; }

        public int      CharLength  { get; set; }

        public int      ErrorID     { get; set; }

        public int      LineIndex   { get; set; }

        public string   File        { get; set; }

        public string   LongMessage { get; set; }

        public string   Message     { get; set; }

        public string   Subsystem   { get; set; }

        public string   Target      { get; set; }
    }
}

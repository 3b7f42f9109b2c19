namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A finished or failed build's output path and its warning, error and ignored-warning counts.
    /// </summary>
    public class ProcessInformation
    {
        public string   OutputPath      { get; }

        public int      Warnings        { get; }

        public int      Errors          { get; }

        public int      IgnoredWarnings { get; }

        public ProcessInformation ( string outputPath, int warnings, int errors, int ignoredWarnings )
        {
            OutputPath      = outputPath;
            Warnings        = warnings;
            Errors          = errors;
            IgnoredWarnings = ignoredWarnings;
        }
    }
}

using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Language names, most wanted first.
    /// </summary>
    public class StringList : List<string>
    {
    }
}

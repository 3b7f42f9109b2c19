using System;
using System.Globalization;
using System.Resources;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Looks a string up by its id in the resources named after the scope type; the given string s
    /// is returned when no resources hold it.
    /// </summary>
    public abstract class StringManager
    {
        public static string Get ( Type scope, int id, string s )
        {
            return Find ( scope, id, CultureInfo.CurrentUICulture, true ) ?? s;
        }

        /// <summary>
        /// Takes the first language of langs whose own resources hold the string.
        /// </summary>
        public static string Get ( StringList langs, Type scope, int id, string s )
        {
            foreach ( string lang in langs )
            {
                string found = Find ( scope, id, new CultureInfo ( lang ), false );

                if ( found != null )
                {
                    return found;
                }
            }

            return s;
        }

        /// <summary>
        /// The source language's string, from the neutral resources.
        /// </summary>
        public static string GetSL ( Type scope, int id, string s )
        {
            return Find ( scope, id, CultureInfo.InvariantCulture, false ) ?? s;
        }

        private static string Find ( Type scope, int id, CultureInfo culture, bool tryParents )
        {
            try
            {
                ResourceSet set = new ResourceManager ( scope ).GetResourceSet ( culture, true, tryParents );

                return set?.GetString ( id.ToString ( CultureInfo.InvariantCulture ) );
            }
            catch ( MissingManifestResourceException )
            {
                return null;
            }
        }
    }
}

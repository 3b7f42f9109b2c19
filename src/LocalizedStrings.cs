/*
 * Thin wrappers over StringManager's lookup methods that always pass typeof(LocalizedStrings) as
 * the type, so callers supply only the id, the string and, optionally, a language list.
 */
using TELTATRO.CoreKit;

namespace Service.BuildNotifications
{
    abstract class LocalizedStrings : StringManager
    {
        public static string Get ( int id, string s )
        {
            return Get ( typeof ( LocalizedStrings ), id, s );
        }

        public static string Get ( StringList langs, int id, string s )
        {
            return Get ( langs, typeof ( LocalizedStrings ), id, s );
        }

        public static string GetSL ( int id, string s )
        {
            return GetSL ( typeof ( LocalizedStrings ), id, s );
        }
    }
}

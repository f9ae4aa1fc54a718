// Stand-in for the phone plugin's native calls: the machine's own language.
using System.Globalization;

namespace GameOverNativeiOS
{
    public static class IOSNative
    {
        /// <summary>
        /// The two-letter code of the machine's interface language.
        /// </summary>
        public static string GetSystemLanguage()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}

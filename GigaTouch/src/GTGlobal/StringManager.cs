using System;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// Text helpers shared by the XML classes and the start-up checks.
    /// </summary>
    public static class StringManager
    {
        /// <summary>
        /// Characters a file name may not hold: those Windows refuses in names, and ";".
        /// </summary>
        private static readonly char[] invalidCharsInName = { '\\', '/', ':', '*', '?', '"', '<', '>', '|', ';' };

        /// <summary>
        /// Returns the characters of pName that may not stand in a file name, each once and in the
        /// order met, e.g. "a:b?c:" gives ":?". An empty string means the name is accepted.
        /// Control characters count as invalid too.
        /// </summary>
        public static string InvalidCharsInName(string pName)
        {
            string lInvalidChars = "";

            foreach (char c in pName)
            {
                if ((Array.IndexOf(invalidCharsInName, c) >= 0 || char.IsControl(c)) && lInvalidChars.IndexOf(c) < 0)
                {
                    lInvalidChars += c;
                }
            }

            return lInvalidChars;
        }

        /// <summary>
        /// pLevel tab characters, to indent the ToString(tabLevel) outputs.
        /// </summary>
        public static string AddTab(int pLevel)
        {
            return new string('\t', pLevel);
        }
    }
}

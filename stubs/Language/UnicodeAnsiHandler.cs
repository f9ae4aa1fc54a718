// Small working replacement for the Bangla text library: turns Bangla Unicode into the ANSI
// encoding that the game's Bangla font draws (the Bijoy layout), moving the pre-base vowel signs
// before the consonant cluster that they follow in Unicode.
using System.Collections.Generic;
using System.Text;

namespace Language
{
    public class UnicodeAnsiHandler
    {
        private static readonly Dictionary<char, string> Ansi = new Dictionary<char, string>
        {
            { 'অ', "A" }, { 'আ', "Av" }, { 'ই', "B" }, { 'ঈ', "C" }, { 'উ', "D" }, { 'ঊ', "E" }, { 'ঋ', "F" },
            { 'এ', "G" }, { 'ঐ', "H" }, { 'ও', "I" }, { 'ঔ', "J" },
            { 'ক', "K" }, { 'খ', "L" }, { 'গ', "M" }, { 'ঘ', "N" }, { 'ঙ', "O" }, { 'চ', "P" }, { 'ছ', "Q" },
            { 'জ', "R" }, { 'ঝ', "S" }, { 'ঞ', "T" }, { 'ট', "U" }, { 'ঠ', "V" }, { 'ড', "W" }, { 'ঢ', "X" },
            { 'ণ', "Y" }, { 'ত', "Z" }, { 'থ', "_" }, { 'দ', "`" }, { 'ধ', "a" }, { 'ন', "b" }, { 'প', "c" },
            { 'ফ', "d" }, { 'ব', "e" }, { 'ভ', "f" }, { 'ম', "g" }, { 'য', "h" }, { 'র', "i" }, { 'ল', "j" },
            { 'শ', "k" }, { 'ষ', "l" }, { 'স', "m" }, { 'হ', "n" }, { '\u09DC', "o" }, { '\u09DD', "p" }, { '\u09DF', "q" },
            { 'ৎ', "r" }, { 'ং', "s" }, { 'ঃ', "t" }, { 'ঁ', "u" },
            { 'া', "v" }, { 'ী', "x" }, { 'ু', "y" }, { 'ূ', "~" }, { 'ৃ', "\u2026" }, { '্', "&" }, { '।', "|" },
            { '০', "0" }, { '১', "1" }, { '২', "2" }, { '৩', "3" }, { '৪', "4" }, { '৫', "5" }, { '৬', "6" },
            { '৭', "7" }, { '৮', "8" }, { '৯', "9" }
        };

        // Vowel signs drawn before their consonant: the part before, and the part after if any.
        private static readonly Dictionary<char, string[]> PreBase = new Dictionary<char, string[]>
        {
            { 'ি', new[] { "w", "" } }, { 'ে', new[] { "\u2021", "" } }, { 'ৈ', new[] { "\u02C6", "" } },
            { 'ো', new[] { "\u2021", "v" } }, { 'ৌ', new[] { "\u2021", "\u0160" } }
        };

        public string get_ascii_word(string unicode)
        {
            var ansi = new StringBuilder();
            int clusterStart = -1;
            char previous = '\0';
            foreach (char c in unicode)
            {
                if (IsConsonant(c))
                {
                    if (previous != '্' || clusterStart < 0)
                    {
                        clusterStart = ansi.Length;
                    }
                    ansi.Append(Ansi[c]);
                }
                else if (PreBase.TryGetValue(c, out string[] parts))
                {
                    ansi.Insert(clusterStart < 0 ? ansi.Length : clusterStart, parts[0]).Append(parts[1]);
                    clusterStart = -1;
                }
                else
                {
                    ansi.Append(Ansi.TryGetValue(c, out string mapped) ? mapped : c.ToString());
                    if (c != '্')
                    {
                        clusterStart = -1;
                    }
                }
                previous = c;
            }
            return ansi.ToString();
        }

        private static bool IsConsonant(char c) => (c >= 'ক' && c <= 'হ') || c == '\u09DC' || c == '\u09DD' || c == '\u09DF' || c == 'ৎ';
    }
}

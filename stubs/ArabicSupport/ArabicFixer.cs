// Small working replacement for the ArabicSupport text library: gives Arabic letters their
// contextual presentation forms (isolated, final, initial, medial; lam-alef ligatures) and
// reverses each line for a left-to-right text renderer, keeping Latin letters and digits in order.
using System.Linq;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // Number of presentation forms of each letter from U+0621 to U+063A, then U+0641 to U+064A,
        // in the order that Arabic Presentation Forms-B lays them out from U+FE80.
        private const string FormCounts = "12222424244444222244444444" + "4444444224";
        private const char Lam = '\u0644';

        public static string Fix(string str) => Fix(str, false, false);

        public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
        {
            return string.Join("\n", str.Split('\n').Select(line => FixLine(line, showTashkeel, useHinduNumbers)));
        }

        private static string FixLine(string line, bool showTashkeel, bool useHinduNumbers)
        {
            string letters = new string(line.Where(c => showTashkeel || !IsHaraka(c)).ToArray());
            var shaped = new StringBuilder();
            for (int i = 0; i < letters.Length; i++)
            {
                char c = letters[i];
                char previous = Neighbour(letters, i, -1);
                char next = Neighbour(letters, i, 1);
                bool joinsPrevious = JoinsNext(previous) && IsLetter(c);
                if (c == Lam && LamAlef(next) != 0)
                {
                    shaped.Append((char)(LamAlef(next) + (joinsPrevious ? 1 : 0)));
                    i = letters.IndexOf(next, i + 1);
                    continue;
                }
                int forms = Forms(c);
                bool joinsNext = forms == 4 && IsLetter(next);
                int form = forms == 4 && joinsPrevious && joinsNext ? 3 : forms == 4 && joinsNext ? 2 : forms > 1 && joinsPrevious ? 1 : 0;
                shaped.Append(forms == 0 ? c : (char)(Isolated(c) + form));
            }
            char[] reversed = shaped.ToString().Reverse().ToArray();
            for (int start = 0; start < reversed.Length; start++)
            {
                int end = start;
                while (end < reversed.Length && IsLeftToRight(reversed[end]))
                {
                    end++;
                }
                System.Array.Reverse(reversed, start, end - start);
                start = end;
            }
            string result = new string(reversed);
            return useHinduNumbers ? new string(result.Select(ch => ch >= '0' && ch <= '9' ? (char)('\u0660' + ch - '0') : ch).ToArray()) : result;
        }

        /// <summary>
        /// Only the letters U+0621 to U+063A and U+0641 to U+064A get presentation forms here, so
        /// any other letter passes through unshaped, Persian ones such as U+067E included, whereas
        /// the ArabicSupport library also shapes those Persian letters.
        /// </summary>
        private static int Index(char c) => c >= '\u0621' && c <= '\u063A' ? c - '\u0621' : c >= '\u0641' && c <= '\u064A' ? c - '\u0641' + 26 : -1;

        private static int Forms(char c) => Index(c) < 0 ? 0 : FormCounts[Index(c)] - '0';

        private static int Isolated(char c) => 0xFE80 + FormCounts.Take(Index(c)).Sum(count => count - '0');

        private static bool IsLetter(char c) => Forms(c) > 0 || c == '\u0640';

        private static bool JoinsNext(char c) => Forms(c) == 4 || c == '\u0640';

        private static bool IsHaraka(char c) => (c >= '\u064B' && c <= '\u065F') || c == '\u0670';

        private static bool IsLeftToRight(char c) => c < 128 && char.IsLetterOrDigit(c);

        private static int LamAlef(char alef) => alef == '\u0622' ? 0xFEF5 : alef == '\u0623' ? 0xFEF7 : alef == '\u0625' ? 0xFEF9 : alef == '\u0627' ? 0xFEFB : 0;

        private static char Neighbour(string text, int i, int step)
        {
            for (int j = i + step; j >= 0 && j < text.Length; j += step)
            {
                if (!IsHaraka(text[j]))
                {
                    return text[j];
                }
            }
            return '\0';
        }
    }
}

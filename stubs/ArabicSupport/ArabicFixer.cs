// Stand-in for the ArabicSupport library, which no registry serves: a small working replacement of
// ArabicFixer.Fix, written from its callers and the Unicode tables. Unity draws text left to right
// and unjoined, so each Arabic letter takes its joined presentation form and each line is reversed.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        // The letters in the order of their forms in Arabic Presentation Forms-B, from U+FE80.
        const string Letters = "ءآأؤإئابةتثجحخدذرزسشصضطظعغفقكلمنهوىي";
        // Letters that join only the letter before them; hamza joins neither.
        const string RightJoining = "ءآأؤإاةدذرزوى";
        // In the order of their lam-alef ligatures, from U+FEF5.
        const string Alefs = "آأإا";
        const char Lam = 'ل', Tatweel = 'ـ';

        public static string Fix(string text, bool tashkeel, bool hinduNumbers)
        {
            if (!text.Any(c => Letters.IndexOf(c) >= 0))
                return text;
            return string.Join("\n", text.Split('\n').Select(line => FixLine(line, tashkeel, hinduNumbers)));
        }

        static bool IsHaraka(char c) => c >= '\u064B' && c <= '\u0652';
        static bool JoinsNext(char c) => c == Tatweel || Letters.IndexOf(c) >= 0 && RightJoining.IndexOf(c) < 0;
        static bool JoinsPrevious(char c) => c == Tatweel || Letters.IndexOf(c) > 0;
        static bool KeepsOrder(char c) => char.IsAsciiLetterOrDigit(c) || "/=.:".IndexOf(c) >= 0;

        // Form 0 is isolated, 1 final, 2 initial, 3 medial.
        static char Form(char letter, int form)
        {
            int code = 0xFE80;
            foreach (char c in Letters)
            {
                if (c == letter)
                    return (char)(code + form);
                code += c == 'ء' ? 1 : RightJoining.IndexOf(c) >= 0 ? 2 : 4;
            }
            return letter;
        }

        // The next letter that is not a haraka, one way or the other, or -1.
        static int Neighbour(List<char> chars, int i, int step)
        {
            for (i += step; i >= 0 && i < chars.Count; i += step)
                if (!IsHaraka(chars[i]))
                    return i;
            return -1;
        }

        static string FixLine(string line, bool tashkeel, bool hinduNumbers)
        {
            var chars = line.Where(c => tashkeel || !IsHaraka(c)).ToList();
            var shaped = new StringBuilder();
            int ligatureAlef = -1;
            for (int i = 0; i < chars.Count; i++)
            {
                char c = chars[i];
                if (i == ligatureAlef)
                    continue;
                if (Letters.IndexOf(c) < 0)
                {
                    shaped.Append(c);
                    continue;
                }
                int previous = Neighbour(chars, i, -1), next = Neighbour(chars, i, 1);
                bool joinPrevious = previous >= 0 && JoinsPrevious(c) && JoinsNext(chars[previous]);
                if (c == Lam && next >= 0 && Alefs.IndexOf(chars[next]) >= 0)
                {
                    shaped.Append((char)(0xFEF5 + 2 * Alefs.IndexOf(chars[next]) + (joinPrevious ? 1 : 0)));
                    ligatureAlef = next;
                    continue;
                }
                bool joinNext = next >= 0 && JoinsNext(c) && JoinsPrevious(chars[next]);
                shaped.Append(Form(c, joinPrevious ? (joinNext ? 3 : 1) : (joinNext ? 2 : 0)));
            }

            // Runs of Latin letters and digits keep their own order; all else runs the other way.
            string s = shaped.ToString();
            var reversed = new StringBuilder();
            for (int end = s.Length; end > 0;)
            {
                int start = end - 1;
                if (KeepsOrder(s[start]))
                    while (start > 0 && KeepsOrder(s[start - 1]))
                        start--;
                reversed.Append(s, start, end - start);
                end = start;
            }
            if (hinduNumbers)
                for (int i = 0; i < reversed.Length; i++)
                    if (reversed[i] >= '0' && reversed[i] <= '9')
                        reversed[i] = (char)(reversed[i] - '0' + '\u0660');
            return reversed.ToString();
        }
    }
}

/*
 * Stateless helpers that turn game result strings into display values: a truncated string, a Unity
 * Color for roulette and two other result sets, a fixed name for each result from "1" to "12", the
 * related two-digit group for a two-digit string, and a single-digit figure summed from a digit
 * string. Each lookup is an exact string match against literal lists, so callers must pass results
 * in the same unpadded form. Unmatched input falls to a default: black or white, an empty string,
 * or null. No state is shared between the methods and no call order is needed.
 */
using System.Linq;
using UnityEngine;

namespace Static
{
    public static class Static_Function
    {
        /// <summary>
        /// Keeps at most maxLength characters from the start. Math.Min stops Substring from reading
        /// past the end, so "abcdef" with 3 gives "abc" and "abc" with 5 also gives "abc".
        /// maxLength must not be negative, or Substring throws.
        /// </summary>
        public static string TruncateLongString(string str, int maxLength)
        {
            // Null and empty input are returned unchanged, because reading Length or calling
            // Substring on null would throw.
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            return str.Substring(0, System.Math.Min(str.Length, maxLength));
        }
        
        /// <summary>
        /// Matching is exact string comparison, so padded forms such as "01" or " 1" fall through
        /// to black or white. The mini overrides and ReverseBlack default to off.
        /// </summary>
        public static Color RouletteColorByResult(string result, bool IsMini = false, bool ReverseBlack = false)
        {
            // This array is built again on every call. Contains here is the LINQ extension, which
            // does an exact, case-sensitive comparison.
            string[] RedAreaItems = { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };

            Color resultColor;
            // Both "0" and "00" count as green, so the single and double zero strings are separate
            // inputs that give the same colour.
            if (new string[] { "0", "00" }.Contains(result))
            {
                resultColor = Color.green;
            }
            else if (RedAreaItems.Contains(result))
            {
                resultColor = Color.red;
            }
            else
            {
                // ReverseBlack only changes numbers that would otherwise be black. Green and red
                // results keep their colour.
                if (ReverseBlack)
                {
                    resultColor = Color.white;
                }
                else
                {
                    resultColor = Color.black;
                }
                
            }
            // The mini overrides run after the base choice and replace it. "11" would be black
            // above and becomes red, and "12" would be red above and becomes black.
            if (IsMini && result == "11")
            {
                resultColor = Color.red;
            }
            if (IsMini && result == "12")
            {
                resultColor = Color.black;
            }
            // This check must stay after the previous one. For a mini "12" with ReverseBlack, the
            // black just set is overwritten with white, in the same way ReverseBlack treats black
            // in the base branch.
            if (IsMini && result == "12" && ReverseBlack)
            {
                resultColor = Color.white;
            }


            return resultColor;
        }

        /// <summary>
        /// Only the six listed strings are red. Anything else, including values outside 1 to 12 or
        /// padded text, is black.
        /// </summary>
        public static Color LC12ColorByResult(string result)
        {
            Color resultColor;
            if (new string[] { "1", "2", "5", "6", "9", "10" }.Contains(result))
            {
                resultColor = Color.red;
            }
            else
            {
                resultColor = Color.black;
            }

            return resultColor;
        }

        public static Color LCHorseColorByResult(string result)
        {
            Color resultColor;
            // Red is the odd strings from "1" to "11". An odd value such as "13" is not listed, so
            // it gets black.
            if (new string[] { "1", "3", "5", "7", "9", "11" }.Contains(result))
            {
                resultColor = Color.red;
            }
            else
            {
                resultColor = Color.black;
            }

            return resultColor;
        }

        /// <summary>
        /// Maps each string from "1" to "12" to a fixed name. Any other input, including null or
        /// "01", returns an empty string rather than null.
        /// </summary>
        public static string GetHorseNameByResult(string result)
        {
            switch (result)
            {
                case "1":
                    return "CHETAK";
                case "2":
                    return "LUCKY";
                case "3":
                    return "BAAZIGAR";
                case "4":
                    return "JEET";
                case "5":
                    return "TIGER";
                case "6":
                    return "ROCKY";
                case "7":
                    return "TOOFAN";
                case "8":
                    return "RANGEELA";
                case "9":
                    return "ARJUN";
                case "10":
                    return "ROYAL";
                case "11":
                    return "TARZAN";
                case "12":
                    return "STAR";
            }
            return string.Empty;
        }

        /// <summary>
        /// Each group holds a two-digit string together with every string made by swapping either
        /// digit for the digit five apart (0 and 5, 1 and 6, and so on) and by reversing the pair.
        /// For "12" that gives 12, 17, 62 and 67, plus the reversals 21, 26, 71 and 76. When the
        /// two digits are equal or five apart, reversal adds nothing new, so groups such as "00" or
        /// "11" have four members instead of eight.
        /// </summary>
        public static string[] FindFamilyItem(string item)
        {
            // Stays null for anything not matched, such as single digits or three-character
            // strings, so callers must check for null.
            string[] RelatedStrings = null;
            switch (item)
            {
                case "00":
                case "05":
                case "50":
                case "55":
                    RelatedStrings = new string[] { "00", "05", "50", "55" };
                    break;
                case "01":
                case "06":
                case "10":
                case "15":
                case "51":
                case "56":
                case "60":
                case "65":
                    RelatedStrings = new string[] { "01", "06", "10", "15", "51", "56", "60", "65" };
                    break;
                case "02":
                case "07":
                case "20":
                case "25":
                case "52":
                case "57":
                case "70":
                case "75":
                    RelatedStrings = new string[] { "02", "07", "20", "25", "52", "57", "70", "75" };
                    break;
                case "03":
                case "08":
                case "30":
                case "35":
                case "53":
                case "58":
                case "80":
                case "85":
                    RelatedStrings = new string[] { "03", "08", "30", "35", "53", "58", "80", "85" };
                    break;
                case "04":
                case "09":
                case "40":
                case "45":
                case "54":
                case "59":
                case "90":
                case "95":
                    RelatedStrings = new string[] { "04", "09", "40", "45", "54", "59", "90", "95" };
                    break;
                case "11":
                case "16":
                case "61":
                case "66":
                    RelatedStrings = new string[] { "11", "16", "61", "66" };
                    break;
                case "12":
                case "17":
                case "21":
                case "26":
                case "62":
                case "67":
                case "71":
                case "76":
                    RelatedStrings = new string[] { "12", "17", "21", "26", "62", "67", "71", "76" };
                    break;
                case "13":
                case "18":
                case "31":
                case "36":
                case "63":
                case "68":
                case "81":
                case "86":
                    RelatedStrings = new string[] { "13", "18", "31", "36", "63", "68", "81", "86" };
                    break;
                case "14":
                case "19":
                case "41":
                case "46":
                case "64":
                case "69":
                case "91":
                case "96":
                    RelatedStrings = new string[] { "14", "19", "41", "46", "64", "69", "91", "96" };
                    break;
                case "22":
                case "27":
                case "72":
                case "77":
                    RelatedStrings = new string[] { "22", "27", "72", "77" };
                    break;
                case "23":
                case "28":
                case "32":
                case "37":
                case "73":
                case "78":
                case "82":
                case "87":
                    RelatedStrings = new string[] { "23", "28", "32", "37", "73", "78", "82", "87" };
                    break;
                case "24":
                case "29":
                case "42":
                case "47":
                case "74":
                case "79":
                case "92":
                case "97":
                    RelatedStrings = new string[] { "24", "29", "42", "47", "74", "79", "92", "97" };
                    break;
                case "33":
                case "38":
                case "83":
                case "88":
                    RelatedStrings = new string[] { "33", "38", "83", "88" };
                    break;
                case "34":
                case "39":
                case "43":
                case "48":
                case "84":
                case "89":
                case "93":
                case "98":
                    RelatedStrings = new string[] { "34", "39", "43", "48", "84", "89", "93", "98" };
                    break;
                case "44":
                case "49":
                case "94":
                case "99":
                    RelatedStrings = new string[] { "44", "49", "94", "99" };
                    break;
                default:
                    break;
            }

            return RelatedStrings;
        }
        /// <summary>
        /// Sums the digits of result and keeps only the last digit of that sum, which equals the
        /// sum modulo 10. For example, "123" sums to 6 and gives "6", and "789" sums to 24 and
        /// gives "4". Non-digit characters count as zero, and an empty string sums to 0 and gives
        /// "0". A null result throws on ToCharArray.
        /// </summary>
        public static string GetFigureFromPatti(string result,bool onlyFigure = true)
        {
            var resultNumber = result.ToCharArray().Select(s => { int c; return int.TryParse(s.ToString(), out c) ? c : 0; }).ToArray().Sum().ToString();
            // The sum of non-negative values is never negative, so its string is never empty and
            // its last character is always a digit.
            var figure = resultNumber[resultNumber.Length - 1];
            if (onlyFigure)
            {
                return figure.ToString();
            }
            // With onlyFigure false, the original text is returned with the figure on a new line
            // below it, for example "789", then a line break, then "4".
            return result+ System.Environment.NewLine + figure.ToString();
        }
        /// <summary>
        /// This enum is nested in the static class, so other code refers to it as
        /// Static_Function.OddEvenAll.
        /// </summary>
        public enum OddEvenAll
        {
            All,
            Odd,
            Even
        }

        /// <summary>
        /// Also nested, so it is referred to as Static_Function.MathAction.
        /// </summary>
        public enum MathAction
        {
            Add,
            Substract,
            Fixed
        }
    }
}

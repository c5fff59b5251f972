/*
 * Extension helpers that shuffle a list in place, reverse a string, and format large numbers
 * compactly with letter suffixes.
 */
using System.Collections.Generic;
using System;
using System.Text;

public static class Extensions
{
    /// <summary>
    /// Fisher–Yates: walks n downward and swaps slot n with a random slot in 0..n, so every
    /// ordering is equally likely.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        System.Random rng = new System.Random();
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static string Reverse(this string s)
    {
        char[] charArray = s.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }

    /// <summary>
    /// Static builders are reused by every MegaFormat call instead of allocating new ones each
    /// time.
    /// </summary>
    private static StringBuilder prefixBuilder = new StringBuilder();
    private static StringBuilder megaFormatBuilder = new StringBuilder();
    public static string MegaFormat(this double num)
    {
        if (num == 0) {
            return "0";
        }
        // Values up to 99,999 are shown whole with group separators.
        if (num <= 99999) {
            return num.ToString("#,#");
        }

        string[] suffixes = { "K", "M", "B", "T", "Q", "L", "S", "P", "O", "N", "D", "U", "C", "!", "@", "#", "$", "%", ":", "&", "*", "K*", "M*", "B*", "T*", "Q*", "L*", "S*", "P*", "O*", "N*", "D*", "U*", "C*", "!*", "@*", "#*", "$*", "%*", ":*", "&*", "**"};
        // Each trailing comma in a custom format divides by 1000. 100000 formats with "#,##0," as
        // "100K". 123456789 exceeds 99999999, so a second comma is added and the break point
        // becomes 99999999999, giving "123M".
        double suffixBreakPoint = 99999999;

        prefixBuilder.Length = 0;
        prefixBuilder.Append("#,##0,");
        megaFormatBuilder.Length = 0;

        // The cost really should never have this many digits, but just in case
        for (int i = 0; i < suffixes.Length; i++) {
            if (num <= suffixBreakPoint) {
                megaFormatBuilder.Append(num.ToString(prefixBuilder.ToString()));
                megaFormatBuilder.Append(suffixes[i]);
                break;
            } else {
                prefixBuilder.Append(",");
                suffixBreakPoint = (suffixBreakPoint * 1000) + 999;
            }
        }

        if (string.IsNullOrEmpty(megaFormatBuilder.ToString())) {
            // Reached only when the number outruns every suffix; it falls back to scientific
            // notation with two decimals.
            return num.ToString("E2");
        }

        return megaFormatBuilder.ToString();
    }

    public static string MegaFormat(this int num)
    {
        return MegaFormat((double) num);
   } 
}

using System;
using System.Globalization;

namespace Jalrorix
{
    /// <summary>
    /// The language of the tool follows the system's: "zh-CHT" on a Traditional Chinese system,
    /// "zh-CHS" (the tool's default) on any other.
    /// </summary>
    public static class LangguageHelper
    {
        public static string GetLang()
        {
            string name = CultureInfo.InstalledUICulture.Name;
            foreach (string traditional in new string[] { "zh-TW", "zh-HK", "zh-MO", "zh-Hant", "zh-CHT" })
            {
                if (name.StartsWith(traditional, StringComparison.OrdinalIgnoreCase))
                {
                    return "zh-CHT";
                }
            }
            return "zh-CHS";
        }
    }
}

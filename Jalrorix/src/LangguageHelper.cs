using System;
using System.Globalization;

namespace Jalrorix
{
    /// <summary>
    /// The language of the system when the tool has its strings (Lang/String.resx, Simplified
    /// Chinese), or null, for which the callers take the tool's default, "zh-CHS".
    /// </summary>
    public static class LangguageHelper
    {
        private static readonly string[] SIMPLIFIED = new string[] { "zh-CN", "zh-SG", "zh-Hans", "zh-CHS" };

        public static string GetLang()
        {
            string name = CultureInfo.InstalledUICulture.Name;
            foreach (string culture in SIMPLIFIED)
            {
                if (name.StartsWith(culture, StringComparison.OrdinalIgnoreCase))
                {
                    return "zh-CHS";
                }
            }
            return null;
        }
    }
}

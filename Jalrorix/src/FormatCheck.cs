using System.Text.RegularExpressions;

namespace Jalrorix
{
    /// <summary>
    /// Format rules for the account, nickname, password and phone fields.
    /// </summary>
    public static class FormatCheck
    {
        public static bool ValidateMail(string text)
        {
            return Regex.IsMatch(text, @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)+$");
        }

        /// <summary>
        /// Letters (Chinese included) and numbers.
        /// </summary>
        public static bool ValidateNickName(string text)
        {
            return Regex.IsMatch(text, @"^[\u4e00-\u9fa5A-Za-z0-9]+$");
        }

        /// <summary>
        /// Letters and numbers; the length is checked by the callers.
        /// </summary>
        public static bool ValidatePassword(string text)
        {
            return Regex.IsMatch(text, @"^[A-Za-z0-9]+$");
        }

        /// <summary>
        /// An 11-digit mobile number of the mainland, such as 13812345678.
        /// </summary>
        public static bool ValidateTelePhoneNumber(string text)
        {
            return Regex.IsMatch(text, @"^1[3-9]\d{9}$");
        }

        /// <summary>
        /// A 10-digit mobile number of Taiwan, such as 0912345678.
        /// </summary>
        public static bool ValidateTelePhoneNumber2(string text)
        {
            return Regex.IsMatch(text, @"^09\d{8}$");
        }

        /// <summary>
        /// True when the text is made of digits only.
        /// </summary>
        public static bool boolNum(string text)
        {
            return Regex.IsMatch(text, @"^\d+$");
        }
    }
}

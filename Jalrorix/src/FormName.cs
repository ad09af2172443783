namespace Jalrorix
{
    /// <summary>
    /// Names of the screens, as AppContext.ShowForm and GetForm take them.
    /// </summary>
    public static class FormName
    {
        public const string STR_FormLogin = "FormLogin";
        public const string STR_FormMain = "FormMain";
        public const string STR_FormShowLogin = "FormShowLogin";
        public const string STR_FormShowSyncSuccess = "FormShowSyncSuccess";
        public const string STR_FormShowSyncSuccessException = "FormShowSyncSuccessException";
        public const string STR_FormSyncFail = "FormSyncFail";
    }
}

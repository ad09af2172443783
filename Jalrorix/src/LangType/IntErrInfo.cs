namespace Jalrorix.LangType
{
    public static class IntErrInfo
    {
        /// <summary>
        /// Stands for an answer that could not be found out.
        /// </summary>
        public const string unknow = "unknow";
    }
}

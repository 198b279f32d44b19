namespace RENLAVO
{
    /// <summary>
    /// The language the game shows.
    /// </summary>
    public static class DDLang
    {
        public enum LangType
        {
            cn,
            tw,
            en
        }

        private static LangType sLangType = LangType.en;

        /// <summary>
        /// Sets the language the game shows.
        /// </summary>
        public static void SetLangType(LangType aLangType)
        {
            sLangType = aLangType;
        }

        /// <summary>
        /// True when the language is simplified or traditional Chinese.
        /// </summary>
        public static bool IsCN_OR_TW()
        {
            return sLangType == LangType.cn || sLangType == LangType.tw;
        }
    }
}

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Values shared by the Xml file classes.
    /// </summary>
    public static class XmlCommon
    {
        /// <summary>
        /// Language id meaning "no language": the fallback lookups skip a step whose id is this.
        /// </summary>
        public const int language_none = -1;
    }
}

// Stand-in for the GigaTouchBetaTesterActivator library, which the program reads in GigaTouchSecurity
// to turn the BetaTester role on. The real library can't be had; this one holds no key, so the check
// in GigaTouchSecurity never matches and the role stays off.

namespace GigaTouchBetaTesterActivator
{
    public static class BetaTesterKey
    {
        /// <summary>
        /// Empty: never equal to the key GigaTouchSecurity expects.
        /// </summary>
        public static readonly string key = "";
    }
}

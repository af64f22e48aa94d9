// Stand-in for the GigaTouchSuperUserActivator library, which the program reads in GigaTouchSecurity
// to turn the SuperUser role on. The real library can't be had; this one holds no key, so the check
// in GigaTouchSecurity never matches and the role stays off.

namespace GigaTouchSuperUserActivator
{
    public static class SuperUserKey
    {
        /// <summary>
        /// Empty: never equal to the key GigaTouchSecurity expects.
        /// </summary>
        public static readonly string key = "";
    }
}

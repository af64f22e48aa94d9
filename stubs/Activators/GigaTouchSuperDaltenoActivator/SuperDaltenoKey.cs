// Stand-in for the GigaTouchSuperDaltenoActivator library, which the program reads in GigaTouchSecurity
// to turn the SuperDalteno role on. The real library can't be had; this one holds no key, so the check
// in GigaTouchSecurity never matches and the role stays off.

namespace GigaTouchSuperDaltenoActivator
{
    public static class SuperDaltenoKey
    {
        /// <summary>
        /// Empty: never equal to the key GigaTouchSecurity expects.
        /// </summary>
        public static readonly string key = "";
    }
}

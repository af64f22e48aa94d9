/*
 * Holds changelog releases as a plain list of ChangeLogRelease, adding nothing beyond an empty
 * constructor.
 */
using System.Collections.Generic;

namespace GigaTouch
{
    public class ChangeLog : List<ChangeLogRelease>
    {
        public ChangeLog()
        {
        }
    }
}

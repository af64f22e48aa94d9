using System;
using System.Collections.Generic;

namespace GigaTouch {
    /// <summary>
    /// Two ints. Read as a selection id and a name id (KeySelectionInfoList) or as the old and the
    /// new id of a remapped font (MMI.RationalizeFonts): the first value is SelectionIdValue and
    /// OldValue, the second NameIdValue and NewValue.
    /// </summary>
    public class DoubleInt {
        private int first = -1;
        private int second = -1;

        public int SelectionIdValue {
            get { return this.first; }
            set { this.first = value; }
        }
        public int NameIdValue {
            get { return this.second; }
            set { this.second = value; }
        }
        public int OldValue {
            get { return this.first; }
            set { this.first = value; }
        }
        public int NewValue {
            get { return this.second; }
            set { this.second = value; }
        }

        public DoubleInt(int pFirst, int pSecond) {
            this.first = pFirst;
            this.second = pSecond;
        }

        public override String ToString() {
            return this.first.ToString() + ", " + this.second.ToString();
        }
    }

    public class DoubleIntList : List<DoubleInt> {
        /// <summary>
        /// The name ids in list order, so that index i holds the name of the i-th entry.
        /// </summary>
        public List<int> NameIdList {
            get {
                List<int> lst = new List<int>();
                for (int i = 0; i < this.Count; i++)
                    lst.Add(this[i].NameIdValue);
                return lst;
            }
        }
    }
}

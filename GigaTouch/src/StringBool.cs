/*
 * Pairs a string with a flag, and keeps such pairs in a list that can count the entries whose flag
 * is false.
 */
using System;
using System.Collections.Generic;

namespace GigaTouch {
    public class StringBool {
        private string s = "";
        private bool b = false;

        public string StringValue {
            get { return this.s; }
            set { this.s = value; }
        }
        public bool BoolValue {
            get { return this.b; }
            set { this.b = value; }
        }

        public StringBool(string pString, bool pBool) {
            this.s = pString;
            this.b = pBool;
        }

        public override String ToString() {
            // Joins the text and the flag with a comma and a space, so ("abc", true) gives "abc,
            // True".
            return this.s + ", " + this.b.ToString();
        }
    }

    public class StringBoolList : List<StringBool> {
        /// <summary>
        /// How many entries have BoolValue false.
        /// </summary>
        public int FalseCount {
            get {
                // Walks every entry each time the property is read. An empty list gives 0, and a
                // null entry throws on BoolValue.
                int cont = 0;
                for (int i = 0; i < this.Count; i++)
                    if (!this[i].BoolValue)
                        cont++;
                return cont;
            }
        }
    }
}

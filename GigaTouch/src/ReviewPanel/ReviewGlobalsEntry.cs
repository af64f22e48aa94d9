/*
 * Holds one settings entry for a review: a string identifier, an entry type and an action from
 * ReviewManager, plus a string value. Both constructors pass through one private initializer, and
 * the shorter one supplies an empty value. After construction every field can be read and replaced
 * freely through its property.
 */
using System;
using System.Runtime.CompilerServices;

namespace GigaTouch.ReviewPanel
{
    public class ReviewGlobalsEntry
    {
        private string id = "";

        private ReviewManager.ReviewGlobalsEntryType type;

        private ReviewManager.ReviewGlobalsEntryAction action;

        private string itemValue = "";

        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        public ReviewManager.ReviewGlobalsEntryType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        public ReviewManager.ReviewGlobalsEntryAction Action
        {
            get
            {
                return this.action;
            }
            set
            {
                this.action = value;
            }
        }
        public string Value
        {
            get
            {
                return this.itemValue;
            }
            set
            {
                this.itemValue = value;
            }
        }
        /// <summary>
        /// Use this form when the entry carries no value; Value then starts as the empty string
        /// rather than null.
        /// </summary>
        public ReviewGlobalsEntry(string pId, ReviewManager.ReviewGlobalsEntryType pType, ReviewManager.ReviewGlobalsEntryAction pAction)
        {
            this.Init_ReviewGlobalsEntry(pId, pType, pAction, "");
        }
        public ReviewGlobalsEntry(string pId, ReviewManager.ReviewGlobalsEntryType pType, ReviewManager.ReviewGlobalsEntryAction pAction, string pValue)
        {
            this.Init_ReviewGlobalsEntry(pId, pType, pAction, pValue);
        }
        /// <summary>
        /// Assigns all four fields without validation, so a null pId or pValue is stored as given
        /// and replaces the empty-string field defaults.
        /// </summary>
        private void Init_ReviewGlobalsEntry(string pId, ReviewManager.ReviewGlobalsEntryType pType, ReviewManager.ReviewGlobalsEntryAction pAction, string pValue)
        {
            this.id = pId;
            this.type = pType;
            this.action = pAction;
            this.itemValue = pValue;
        }
    }
}

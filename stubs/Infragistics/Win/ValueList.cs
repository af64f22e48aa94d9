// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// value lists (data value / display text pairs) used by grid columns and combo tools.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class ValueListItem
    {
        public ValueListItem()
        {
        }

        public ValueListItem(object dataValue, string displayText)
        {
            this.DataValue = dataValue;
            this.DisplayText = displayText;
        }

        public object DataValue { get; set; }

        public string DisplayText { get; set; }

        public CheckState CheckState { get; set; }

        /// <summary>The item's appearance (its image shows beside the text).</summary>
        public AppearanceBase Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; }
        }
        private AppearanceBase appearance;

        public override string ToString()
        {
            return DisplayText ?? (DataValue != null ? DataValue.ToString() : string.Empty);
        }
    }

    public class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        private readonly List<ValueListItem> items = new List<ValueListItem>();

        /// <summary>Raised when items are added or removed.</summary>
        public event EventHandler Changed;

        public int Count { get { return items.Count; } }

        public ValueListItem this[int index] { get { return items[index]; } }

        public ValueListItem Add(ValueListItem item)
        {
            items.Add(item);
            Changed?.Invoke(this, EventArgs.Empty);
            return item;
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            return Add(new ValueListItem(dataValue, displayText));
        }

        public void AddRange(ValueListItem[] newItems)
        {
            items.AddRange(newItems);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            items.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<ValueListItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ValueList
    {
        private readonly ValueListItemsCollection valueListItems = new ValueListItemsCollection();

        public ValueList()
        {
        }

        public ValueList(string key)
        {
            this.Key = key;
        }

        public string Key { get; set; }

        public ValueListItemsCollection ValueListItems { get { return valueListItems; } }

        /// <summary>
        /// DisplayStyle is only stored, and nothing in this stub draws the items. Infragistics uses
        /// it to show the text and the picture in the drop-down.
        /// </summary>
        public ValueListDisplayStyle DisplayStyle { get; set; }

        /// <summary>The display text of the item holding dataValue, or null.</summary>
        public string GetText(object dataValue)
        {
            foreach (ValueListItem item in valueListItems)
            {
                if (Equals(item.DataValue, dataValue))
                    return item.DisplayText;
            }
            return null;
        }
    }

    public class ValueListsCollection : IEnumerable<ValueList>
    {
        private readonly List<ValueList> lists = new List<ValueList>();

        public int Count { get { return lists.Count; } }

        public ValueList this[int index] { get { return lists[index]; } }

        public ValueList this[string key]
        {
            get
            {
                foreach (ValueList list in lists)
                {
                    if (string.Equals(list.Key, key, StringComparison.OrdinalIgnoreCase))
                        return list;
                }
                throw new ArgumentException("No value list with key " + key);
            }
        }

        public bool Exists(string key)
        {
            foreach (ValueList list in lists)
            {
                if (string.Equals(list.Key, key, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        public ValueList Add(string key)
        {
            ValueList list = new ValueList(key);
            lists.Add(list);
            return list;
        }

        public IEnumerator<ValueList> GetEnumerator()
        {
            return lists.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return lists.GetEnumerator();
        }
    }
}

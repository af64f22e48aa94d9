/*
 * Keeps key-selection steps in list order and finds them by real key, selection or triad id, or by
 * base key id. Each search is a linear scan in which the first match in order wins. Single-item
 * finders return null or -1 when nothing matches, while the multi-result finders differ in how
 * they report an empty result.
 */
using System.Collections.Generic;

namespace GigaTouch.Package
{
    public class KeySelectionInfoSteps : List<KeySelectionInfoStep>
    {
        public KeySelectionInfoSteps() 
        {
        }

        /// <summary>
        /// Compares the real KeyId, not the base one, so with offset 100 a search for 205 finds the
        /// second-keyboard key and a search for 5 does not. Returns the first match or null.
        /// </summary>
        public KeySelectionInfoStep GetItemByKey(int pId)
        {
            KeySelectionInfoStep ret = null;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].KeyId == pId)
                {
                    ret = this[i];
                    break;
                }
            }

            return ret;
        }

        public KeySelectionInfoStep GetItemBySelection(int pId)
        {
            KeySelectionInfoStep ret = null;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].SelectionId == pId)
                {
                    ret = this[i];
                    break;
                }
            }

            return ret;
        }

        public KeySelectionInfoStep GetItemByPicture(int pId)
        {
            KeySelectionInfoStep ret = null;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].TriadId == pId)
                {
                    ret = this[i];
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Compares BaseKeyId, so one call gathers the same key on every keyboard: with offset 100,
        /// 5 finds 5, 105 and 205. Returns null for an empty list, but an empty list when items
        /// exist and none match.
        /// </summary>
        public List<KeySelectionInfoStep> GetItemsByKey(int pId)
        {
            List<KeySelectionInfoStep> ret = null;

            if (this.Count > 0)
            {
                ret = new List<KeySelectionInfoStep>();
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].BaseKeyId == pId)
                    {
                        ret.Add(this[i]);
                    }
                }
            }

            return ret;
        }

        public int GetIndexByKey(int pId)
        {
            int ret = -1;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].KeyId == pId)
                {
                    ret = i;
                    break;
                }
            }

            return ret;
        }

        public int GetIndexBySelection(int pId)
        {
            int ret = -1;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].SelectionId == pId)
                {
                    ret = i;
                    break;
                }
            }

            return ret;
        }

        public int GetIndexByPicture(int pId)
        {
            int ret = -1;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].TriadId == pId)
                {
                    ret = i;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Follows the same null-versus-empty rule as GetItemsByKey but returns positions instead
        /// of items.
        /// </summary>
        public List<int> GetIndexesByKey(int pId)
        {
            List<int> ret = null;

            if (this.Count > 0)
            {
                ret = new List<int>();
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].BaseKeyId == pId)
                    {
                        ret.Add(i);
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// With pOffset -1, returns at most the first exact TriadId match. Any other offset
        /// compares TriadId modulo pOffset, so pId 23 with offset 50 matches 23, 73 and 123.
        /// pOffset must not be 0, because the modulo would throw. The result is never null.
        /// </summary>
        public List<KeySelectionInfoStep> GetItemsByPicture(int pId, int pOffset)
        {
            List<KeySelectionInfoStep> ret = null;
            KeySelectionInfoStep keySelection = null;

            ret = new List<KeySelectionInfoStep>();

            if (pOffset == -1)
            {
                keySelection = GetItemByPicture(pId);
                if (keySelection != null)
                {
                    ret.Add(keySelection);
                }
            }
            else
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].TriadId % pOffset == pId)
                    {
                        ret.Add(this[i]);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Unlike GetItemsByPicture, the -1 case collects every exact match rather than only the
        /// first, and an empty result is turned into null.
        /// </summary>
        public List<int> GetIndexesByPicture(int pId, int pOffset)
        {
            List<int> ret = null;

            ret = new List<int>();

            if (pOffset == -1)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].TriadId == pId)
                    {
                        ret.Add(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].TriadId % pOffset == pId)
                    {
                        ret.Add(i);
                    }
                }
            }

            if (ret.Count == 0) ret = null;
            return ret;
        }
    }
}

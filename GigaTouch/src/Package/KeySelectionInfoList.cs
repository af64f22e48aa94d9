/*
 * Holds a collection of key selection steps and answers questions about it: how many base
 * selections it has, a sorted and gap-filled list of base selection name pairs, and item or index
 * lookups passed on to the step collection. The collection can become null through the Selections
 * setter, so every lookup treats null as empty and returns null or -1, while Add creates a new
 * collection. Move and MoveToRepository call the same method on each step in turn and stop at the
 * first result that is not Ok. The Edited flag is only stored here and never set by the other
 * members.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouchGlobal=GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
    public class KeySelectionInfoList
    {
        /// <summary>
        /// Can be null if a caller assigns null through Selections; Add creates a new collection in
        /// that case.
        /// </summary>
        private KeySelectionInfoSteps selections;
        private bool edited;

        public KeySelectionInfoSteps Selections
        {
            get 
            { 
                return selections; 
            }
            set 
            { 
                selections = value; 
            }
        }
        /// <summary>
        /// A step is counted as a base selection only when its own SelectionId equals its
        /// BaseSelectionId and that id is not -1; a null collection gives 0.
        /// </summary>
        public int SelectionCount
        {
            get
            {
                int cont = 0;
                if (selections != null)
                {
                    for (int i = 0; i < selections.Count; i++)
                        if (selections[i].SelectionId == selections[i].BaseSelectionId && selections[i].BaseSelectionId != -1)
                            cont++;
                }
                return cont;
            }
        }
        /// <summary>
        /// Returns null when there is no collection, otherwise an ascending list with one entry per
        /// base selection id, where missing ids are filled with placeholders.
        /// </summary>
        public DoubleIntList SelectionNameIds
        {
            get
            {
                DoubleIntList namesIds = null;
                if (selections != null)
                {
                    namesIds = new DoubleIntList();
                    for (int i = 0; i < selections.Count; i++)
                    {
                        if (selections[i].SelectionId == selections[i].BaseSelectionId && selections[i].BaseSelectionId != -1)
                        {
                            namesIds.Add(new DoubleInt(selections[i].BaseSelectionId, selections[i].NameId));
                        }
                    }
                    // Sorts ascending by SelectionIdValue so that duplicates sit next to each
                    // other and gaps can be found by comparing neighbours.
                    if (namesIds != null)
                        namesIds.Sort(delegate(DoubleInt a, DoubleInt b) { return a.SelectionIdValue < b.SelectionIdValue ? -1 : a.SelectionIdValue == b.SelectionIdValue ? 0 : 1; });
                    if (namesIds != null)
                    {
                        for (int i = 0; i < namesIds.Count - 1; i++)
                        {
                            if (namesIds[i].SelectionIdValue == namesIds[i + 1].SelectionIdValue)
                            {
                                namesIds.RemoveAt(i);
                                // Stepping back makes the loop look at the same position again, so
                                // a run of three or more equal ids collapses to a single entry.
                                i--;
                            }
                        }
                    }
                    if (namesIds != null)
                    {
                        // Count is read again on each pass, so inserted entries are checked too.
                        // For ids 2 and 5 it inserts 3, then 4, giving 2,3,4,5. Ids below the
                        // first entry are not filled.
                        for (int i = 0; i < namesIds.Count - 1; i++)
                        {
                            if (namesIds[i].SelectionIdValue + 1 != namesIds[i + 1].SelectionIdValue)
                            {
                                // A placeholder carries -1 as its second value, so it marks an id
                                // that has no name.
                                namesIds.Insert(i + 1, new DoubleInt(namesIds[i].SelectionIdValue + 1, -1));
                            }
                        }
                    }
                }
                return namesIds;
            }
        }
        /// <summary>
        /// Largest BaseSelectionId among steps with KeyboardIndex 0, or -1 when no such step
        /// exists; it reads selections without a null check.
        /// </summary>
        int MaxSelecttionId
        {
            get
            {
                int id = -1;
                for (int i = 0; i < selections.Count; i++)
                {
                    if (selections[i].KeyboardIndex == 0 && selections[i].BaseSelectionId > id)
                        id = selections[i].BaseSelectionId;
                }
                return id;
            }
        }
        /// <summary>
        /// Reports 0 for a null collection, in line with the lookups below.
        /// </summary>
        public int Count
        {
            get
            {
                if (selections == null)
                    return 0;
                else
                    return selections.Count;
            }
        }
        public bool Edited
        {
            get
            {
                return edited;
            }
            set
            {
                edited = value;
            }
        }

        public KeySelectionInfoList()
        {
            Init_KeySelectionInfoList();
        }
        /// <summary>
        /// Replaces the collection with a new empty one and clears Edited, so any earlier steps are
        /// dropped.
        /// </summary>
        public void Init_KeySelectionInfoList()
        {
            selections = new KeySelectionInfoSteps();
            edited = false;
        }
        public KeySelectionInfoList(KeySelectionInfoList pCopy)
        {
            if (pCopy != null)
            {
                Edited = pCopy.Edited;
                // Assigns the same collection reference, so both instances then share one set of
                // steps and a change made through either one shows in both.
                selections = pCopy.selections;
            }
            else
                Init_KeySelectionInfoList();
        }

        /// <summary>
        /// Appends at the end; the counting and name list properties do not depend on insertion
        /// order because SelectionNameIds sorts its own result.
        /// </summary>
        public void Add(KeySelectionInfoStep pItem)
        {
            if(selections == null) 
                selections = new KeySelectionInfoSteps();
            selections.Add(pItem);
        }

        public void RemoveAt(int pIndex)
        {
            if (selections != null)
                selections.RemoveAt(pIndex);
        }

        /// <summary>
        /// Each lookup below returns null (items) or -1 (indexes) when there is no collection;
        /// otherwise the result is whatever the step collection returns.
        /// </summary>
        public KeySelectionInfoStep GetItemByKey(int pId)
        {
            KeySelectionInfoStep ksi = null;
            if (selections != null)
            {
                ksi = selections.GetItemByKey(pId);
            }
            return ksi;
        }
        public KeySelectionInfoStep GetItemBySelection(int pId)
        {
            KeySelectionInfoStep ksi = null;
            if (selections != null)
            {
                ksi = selections.GetItemBySelection(pId);
            }
            return ksi;
        }
        public KeySelectionInfoStep GetItemByPicture(int pId)
        {
            KeySelectionInfoStep ksi = null;
            if (selections != null)
            {
                ksi = selections.GetItemByPicture(pId);
            }
            return ksi;
        }
        public List<KeySelectionInfoStep> GetItemsByKey(int pId)
        {
            List<KeySelectionInfoStep> ksi = null;
            if (selections != null)
            {
                ksi=selections.GetItemsByKey(pId);
            }
            return ksi;
        }
        public int GetIndexByKey(int pId)
        {
            int id = -1;
            if (selections != null)
            {
                id=selections.GetIndexByKey(pId);
            }
            return id;
        }
        public int GetIndexBySelection(int pId)
        {
            int id = -1;
            if (selections != null)
            {
                id=selections.GetIndexBySelection(pId);
            }
            return id;
        }
        public int GetIndexByPicture(int pId)
        {
            int id = -1;
            if (selections != null)
            {
                id=selections.GetIndexByPicture(pId);
            }
            return id;
        }
        /// <summary>
        /// Null here means there is no collection, which callers must tell apart from an empty list
        /// returned by the step collection.
        /// </summary>
        public List<int> GetIndexesByKey(int pId)
        {
            List<int> ids = null;
            if (selections != null)
            {
                ids=selections.GetIndexesByKey(pId);
            }
            return ids;
        }
        public List<KeySelectionInfoStep> GetItemsByPicture(int pId, int pOffset)
        {
            List<KeySelectionInfoStep> ksi = null;
            if (selections != null)
            {
                ksi=selections.GetItemsByPicture(pId, pOffset);
            }
            return ksi;
        }
        public List<int> GetIndexesByPicture(int pId, int pOffset)
        {
            List<int> ids = null;
            if (selections != null)
            {
                ids=selections.GetIndexesByPicture(pId, pOffset);
            }
            return ids;
        }

        /// <summary>
        /// Moves each step in collection order. If one step fails, the steps before it have already
        /// moved and the ones after it are not attempted.
        /// </summary>
        public GigaTouchGlobal.RetCodes Move(string pNewReporitory, string pNewUnpacked)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                for (int i = 0; i < selections.Count; i++)
                {
                    // The assignment inside the condition keeps the failing code, so the caller
                    // receives the first non-Ok result.
                    if ((ret = selections[i].Move(pNewReporitory, pNewUnpacked)) != GigaTouchGlobal.RetCodes.Ok)
                        break;
                }
            }
            catch (Exception e)
            {
                // An exception from any step, or from a null collection, becomes whatever code
                // WriteException returns.
                ret = GigaTouchGlobal.WriteException(e);
            }
            return ret;
        }

        /// <summary>
        /// Uses the same stop-at-first-failure loop and exception handling as Move, calling each
        /// step's MoveToRepository instead.
        /// </summary>
        public GigaTouchGlobal.RetCodes MoveToRepository()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                for (int i = 0; i < selections.Count; i++)
                {
                    if ((ret = selections[i].MoveToRepository()) != GigaTouchGlobal.RetCodes.Ok)
                        break;
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }
            return ret;
        }
    }
}

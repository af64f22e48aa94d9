/*
 * Splits a memory total into labelled used items plus one free-memory item, and keeps that free
 * item equal to the total minus every used item. CalculateFree computes the free figure from
 * scratch and adds the free item when none exists. As a result, every area leaves its constructor
 * with a non-null list that holds a free item. AddOrEditItem and EditItem then move the free
 * figure by differences instead of recomputing it. CustomPalette gives one colour per item in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace GigaTouch
{
    public class MemoryArea
    {
        private string label = "";
        /// <summary>
        /// Stored and exposed only; none of the calculations here read it.
        /// </summary>
        private string basePath = "";
        private long totalValue = 0;
        private long freeValue = 0;
        private List<MemoryItem> items;

        public string Label { get { return label; } }
        public string BasePath { get { return basePath; } }
        public long TotalValue { get { return totalValue; } }
        public long FreeValue { get { return freeValue; } }
        public List<MemoryItem> Items { get { return items; } }

        /// <summary>
        /// Index i holds the colour of Items[i]. The result is null only when the list is null,
        /// which no constructor leaves.
        /// </summary>
        public System.Drawing.Color[] CustomPalette 
        { 
            get
            {
                System.Drawing.Color[] retValue = null;

                if (items != null)
                {
                    retValue = new System.Drawing.Color[items.Count];
                    for (int i = 0; i < items.Count; i++)
                    {
                        retValue[i] = items[i].Color;
                    }
                }

                return retValue;
            }
        }

        public MemoryArea()
        {
            Init_MemoryArea("", "", 0, null);
        }
        public MemoryArea(string pLabel, string pBasePath, long pValue)
        {
            Init_MemoryArea(pLabel, pBasePath, pValue, null);
        }
        public MemoryArea(string pLabel, string pBasePath, long pValue, List<MemoryItem> pItems)
        {
            Init_MemoryArea(pLabel, pBasePath, pValue, pItems);
        }

        private void Init_MemoryArea(string pLabel, string pBasePath, long pValue, List<MemoryItem> pItems)
        {
            label = pLabel;
            basePath = pBasePath;
            totalValue = pValue;
            items = pItems;

            CalculateFree();
        }
        /// <summary>
        /// Takes the source's item list itself, so the copy and the source edit the same MemoryItem
        /// objects, and CalculateFree here rewrites the shared free item.
        /// </summary>
        public MemoryArea(MemoryArea pCopy)
        {
            if (pCopy != null)
            {
                label = pCopy.Label;
                basePath = pCopy.BasePath;
                totalValue = pCopy.TotalValue;
                items = pCopy.Items;

                CalculateFree();
            }
            else
            {
                Init_MemoryArea("", "", 0, null);
            }
        }

        /// <summary>
        /// Starts from the total and subtracts each non-free item. Example: total 1000 with used
        /// items of 300 and 200 gives freeValue 500, which is written into the free item. With
        /// several free items, only the last one found is updated and none of them is subtracted.
        /// </summary>
        public void CalculateFree()
        {
            int freePos = -1;

            freeValue = totalValue;
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].IsFreeMemory)
                    {
                        freePos = i;
                    }
                    else
                    {
                        freeValue -= items[i].BaseValue;
                    }
                }
            }

            if (freePos != -1)
            {
                // aggiorno la riga libera dalla memoria
                items[freePos].BaseValue = freeValue;
            }
            else
            {
                // aggiungo la riga libera dalla memoria
                if (items == null) items = new List<MemoryItem>();
                // Appended at the end, labelled with the localized "Free" text and given the area
                // total, so its percentage is of the whole area.
                items.Add(new MemoryItem(GigaTouch.Localization.LocalizationManager.GetString("Free"), freeValue, totalValue, true));
            }

        }

        /// <summary>
        /// Matches used items by Label. On a match, the free figure moves by the old value minus
        /// the new one: free 500 with an item going from 300 to 400 gives 400. Without a match, a
        /// copy of pItem is inserted just before the last item, which is where CalculateFree
        /// appends the free item, and its value is subtracted from free.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddOrEditItem(MemoryItem pItem)
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            bool trovato = false;

            try
            {
                if (pItem != null)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i].IsFreeMemory == false)
                        {
                            if (items[i].Label == pItem.Label)
                            {
                                freeValue = freeValue + items[i].BaseValue - pItem.BaseValue;
                                items[i].BaseValue = pItem.BaseValue;
                                trovato = true;

                                break;
                            }
                        }
                    }

                    if (trovato == false)
                    {
                        // The list stores a copy, so later changes to pItem do not reach it.
                        items.Insert(items.Count - 1, new MemoryItem(pItem));
                        freeValue -= pItem.BaseValue;
                    }

                    // aggiorno la riga della memoria libera
                    for (int i = items.Count - 1; i >= 0; i--)
                    {
                        if (items[i].IsFreeMemory)
                        {
                            items[i].BaseValue = freeValue;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }
            return retValue;
        }

        /// <summary>
        /// Works like AddOrEditItem, but an unknown label changes nothing. Only BaseValue is taken
        /// from pItem, so the stored item keeps its own colour and total.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditItem(MemoryItem pItem)
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            bool trovato = false;

            try
            {
                if (pItem != null)
                {
                    // punto 1, modifico solo memorie esistenti
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i].IsFreeMemory == false)
                        {
                            if (items[i].Label == pItem.Label)
                            {
                                freeValue = freeValue + items[i].BaseValue - pItem.BaseValue;
                                items[i].BaseValue = pItem.BaseValue;
                                trovato = true;

                                break;
                            }
                        }
                    }

                    // punto 2, se ho aggiornato la memoria occupata, aggiorno anche quella libera
                    if (trovato == true)
                    {
                        for (int i = items.Count - 1; i >= 0; i--)
                        {
                            if (items[i].IsFreeMemory)
                            {
                                items[i].BaseValue = freeValue;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }
            return retValue;
        }
    }
}

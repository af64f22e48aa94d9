/*
 * Holds one memory figure in bytes with a label, the total it belongs to, a free-memory flag and a
 * colour. It also holds values derived from them: a percentage of the total, the size in megabytes
 * and a readable size with its unit. RefreshValues recomputes the derived values at construction
 * and each time BaseValue is set. The total, label and colour are fixed once the item is built.
 */
namespace GigaTouch
{
    public class MemoryItem
    {
        private string label = "";
        private long baseValue = 0;
        /// <summary>
        /// Used only as the percentage base in RefreshValues.
        /// </summary>
        private long totalvalue = 0;
        private bool isFreeMemory = false;
        /// <summary>
        /// Default colour for items built without one, including the free item that MemoryArea
        /// adds.
        /// </summary>
        private System.Drawing.Color color = System.Drawing.Color.LightSteelBlue;

        // Valori calcolati in automatico
        private decimal megaValue = 0;
        private decimal percValue = 0;
        private decimal absValue = 0;
        private string absUm = "";

        public string Label { get { return label; } }
        public long BaseValue 
        { 
            get { return baseValue; }
            set
            {
                baseValue = value;
                RefreshValues();
            }
        }
        public long TotalValue { get { return totalvalue; } }

        public decimal Percentage { get { return percValue; } }
        public decimal MegaValue { get { return megaValue; } }
        public decimal Absolute { get { return absValue; } }
        public string AbsoluteUm { get { return absUm; } }
        /// <summary>
        /// Setting the flag does not call RefreshValues, and none of the derived values depend on
        /// it.
        /// </summary>
        public bool IsFreeMemory
        {
            get { return isFreeMemory; }
            set
            {
                isFreeMemory = value;
            }
        }
        public System.Drawing.Color Color { get { return color; } }


        public MemoryItem()
        {
            Init_MemoryItem("", 0, 0, false, System.Drawing.Color.LightSteelBlue);
        }
        public MemoryItem(string pLabel, long pValue, long pTotal)
        {
            Init_MemoryItem(pLabel, pValue, pTotal, false, System.Drawing.Color.LightSteelBlue);
        }
        public MemoryItem(string pLabel, long pValue, long pTotal, bool pIsFreeMemory)
        {
            Init_MemoryItem(pLabel, pValue, pTotal, pIsFreeMemory, System.Drawing.Color.LightSteelBlue);
        }
        public MemoryItem(string pLabel, long pValue, long pTotal, System.Drawing.Color pColor)
        {
            Init_MemoryItem(pLabel, pValue, pTotal, false, pColor);
        }
        public MemoryItem(string pLabel, long pValue, long pTotal, bool pIsFreeMemory, System.Drawing.Color pColor)
        {
            Init_MemoryItem(pLabel, pValue, pTotal, pIsFreeMemory, pColor);
        }

        private void Init_MemoryItem(string pLabel, long pValue, long pTotal, bool pIsFreeMemory, System.Drawing.Color pColor)
        {
            label = pLabel;
            baseValue = pValue;
            totalvalue = pTotal;
            isFreeMemory = pIsFreeMemory;
            color = pColor;

            RefreshValues();
        }
        /// <summary>
        /// Copies every field, so the new item is independent of the source.
        /// </summary>
        public MemoryItem(MemoryItem pCopy)
        {
            if (pCopy != null)
            {
                label = pCopy.Label;
                baseValue = pCopy.BaseValue;
                totalvalue = pCopy.TotalValue;
                isFreeMemory = pCopy.IsFreeMemory;
                color = pCopy.Color;

                RefreshValues();
            }
            else
            {
                Init_MemoryItem("", 0, 0, false, System.Drawing.Color.LightSteelBlue);
            }
        }


        /// <summary>
        /// The percentage uses long integer division, so it is truncated: 1 of 3 bytes gives 33,
        /// not 33.33. A total of zero or less leaves it at 0.
        /// </summary>
        public void RefreshValues()
        {
            percValue = 0;
            absUm = "B";
            absValue = baseValue;
            // megaValue is always in MB, whatever unit is chosen below: 1048576 bytes gives 1.
            megaValue = baseValue / new decimal(1024) / new decimal(1024);

            if (totalvalue > 0)
            {
                percValue = (baseValue * 100) / totalvalue;
            }

            // The thresholds are 1024, 1024² and 1024³ bytes. Example: 1536 gives 1.5 KB, and
            // 1048576 gives 1 MB because the KB branch requires less than 1048576.
            if (baseValue < 1024)
            {
                absValue = baseValue;
                absUm = "B";
            }
            else if (baseValue < 1048576)
            {
                absValue = baseValue / new decimal(1024);
                absUm = "KB";
            }
            else if (baseValue < 1073741824)
            {
                absValue = baseValue / new decimal(1024) / new decimal(1024);
                absUm = "MB";
            }
            else
            {
                absValue = baseValue / new decimal(1024) / new decimal(1024) / new decimal(1024);
                absUm = "GB";
            }
        }
    }
}

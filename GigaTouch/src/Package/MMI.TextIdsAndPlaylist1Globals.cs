using System;
using System.Collections.Generic;
using System.ComponentModel; // BindingList
using System.Data; // DataTable...
using System.Windows.Forms;
using System.Xml.Schema;
using System.Text.RegularExpressions; // Regex
using System.Security.Cryptography;

using Infragistics.Win.UltraWinGrid.ExcelExport; // UltraGridExcelExporter


using GTGlobal = GigaTouch.GTGlobal;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Drink name text ids, one per selection, stored relative to SelectionNamesFirstId and
        /// split into blocks of twenty by the setter. The getter rebuilds the list from
        /// DrinkNameTextIdsString.
        /// </summary>
        public System.Collections.Generic.List<int> DrinkNameTextIds
        {
            get
            {
                System.Collections.Generic.List<int> TempList = null;
                string TempStr = "";
                bool Ok = false;
                TempStr = DrinkNameTextIdsString;
                // An empty stored string leaves TempList null, so the getter returns null rather
                // than an empty list.
                if (TempStr != "")
                {
                    TempList = GigaTouchGlobal.SplitIds(TempStr, false);
                    if (TempList != null)
                    {
                        //boucle suivante pour savoir si toutes les selections sont remplies
                        for (int i = 0; i < TempList.Count; i++)
                        {
                            // The setter pads with zeros, so a list holding only zeros means no
                            // selection name is set. The scan looks for the first non-zero entry.
                            if (TempList[i] != 0)
                            {
                                // AddOffset is called once with the whole list and replaces
                                // TempList. The break right after keeps it from being called again
                                // for every later non-zero entry.
                                TempList = GigaTouchGlobal.AddOffset(TempList, this.SelectionNamesFirstId);
                                //valeur mise à true pour pouvoir faire le comptage du nombre de selection
                                Ok = true;
                                break;
                            }

                        }
                        // Reached when every entry is zero, including a string that holds only
                        // padding.
                        if (Ok == false)
                        {
                            TempList = null; // pour eviter la generation du fichiers *.ids sans bouton list
                        }

                    }
                }
                return (TempList);
            }
            // Writes the drink name ids as blocks of twenty under keys DrinkNameTextId000To019,
            // DrinkNameTextId020To039 and so on. A null list writes nothing, and the list passed
            // in is changed in place: ids at or above SelectionNamesFirstId become relative to it,
            // and -1 becomes 0. The last block is padded with zeros to twenty entries. For
            // example, 45 ids write three blocks, and the third holds 5 ids followed by 15 zeros.
            // Blocks past the last one written are not touched, so a shorter list leaves
            // earlier-stored higher blocks in place. Callers must pass at least one entry, because
            // the first pass reads value[0] unconditionally.
            set
            {
                string IdsStr = "";
                int StartIndex = 0;
                int EndIndex = 0;
                int Lines = 0;
                int i = 0;
                if (value != null)
                {
                    do
                    {
                        // The loop keeps running past the end of the list to pad the last block,
                        // so every read of value[i] further on needs this bound.
                        if (i < value.Count)
                        {
                            // -1 marks an empty slot. As long as SelectionNamesFirstId is not
                            // negative, it stays below the first id and is not shifted, and it is
                            // turned into 0 further down. With SelectionNamesFirstId 500, the id
                            // 512 is stored as 12 and -1 is stored as 0.
                            if (value[i] >= this.SelectionNamesFirstId) // attention value[i]=-1
                            {
                                value[i] -= this.SelectionNamesFirstId;
                            }
                        }
                        // The first pass opens block 000To019. Lines counts how many entries the
                        // current block holds.
                        if (Lines == 0)
                        {
                            IdsStr = "";
                            StartIndex = 0;
                            EndIndex = StartIndex + DRINK_NAME_STEP - 1;
                            if (value[i] == -1) value[i] = 0;
                            IdsStr = value[i].ToString();
                            Lines = 1;
                        }
                        else
                        {
                            if (i < value.Count)
                            {
                                // Every twentieth index closes the block built so far and writes
                                // it under its own key before the counters move on. At i = 20,
                                // entries 0 to 19 are saved as DrinkNameTextId000To019, and the
                                // next key becomes DrinkNameTextId020To039.
                                if ((i % DRINK_NAME_STEP) == 0)
                                {
                                    // The "000" format pads the block bounds to three digits. From
                                    // index 1000 onward the bounds print with four digits.
                                    this.SetGlobals("DrinkNameTextId" + StartIndex.ToString("000") + "To" + EndIndex.ToString("000"), IdsStr);
                                    if (value[i] == -1) value[i] = 0;
                                    IdsStr = value[i].ToString();
                                    StartIndex += DRINK_NAME_STEP;
                                    EndIndex += DRINK_NAME_STEP;
                                    Lines = 1;
                                }
                                else
                                {
                                    if (value[i] == -1) value[i] = 0;
                                    IdsStr = IdsStr + "," + value[i].ToString();
                                    Lines++;
                                }
                            }
                            else
                            {
                                // Past the end of the list, only zeros are added, until the block
                                // holds twenty entries.
                                IdsStr = IdsStr + ",0";
                                Lines++;
                            }
                        }
                        i++;
                    }
                    while ((i < value.Count) || (Lines < DRINK_NAME_STEP));
                    // The block being built is never written inside the loop, so the last one is
                    // written here. IdsStr is not empty whenever the first pass ran.
                    if (IdsStr != "") this.SetGlobals("DrinkNameTextId" + StartIndex.ToString("000") + "To" + EndIndex.ToString("000"), IdsStr);

                }
            }
        }

        /// <summary>
        /// Gets the water names first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The water names first identifier. -1 means no water names.</value>
        public int WaterNamesFirstId
        {
            get
            {
                return GetGlobals_Int("WaterNamesFirstId");
            }
        }
        /// <summary>
        /// Gets the water names count.
        /// </summary>
        /// <value>The water names count. -1 means no water names.</value>
        public int WaterNamesCount
        {
            get
            {
                return GetGlobals_Int("WaterNamesCount");
            }
        }
        /// <summary>
        /// Gets the water names ids string.
        /// This string is used for saving drinklist result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The water names ids string. - empty string - if no water.</value>
        public string WaterNamesIdsString
        {
            get
            {
                // A single comma-separated string under one key. Unlike the drink name ids, it is
                // not split into blocks of twenty.
                return GetGlobals_String("WaterNamesIds");
            }
        }

        /// <summary>
        /// Gets the powder names first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The water names first identifier. -1 means no powder names.</value>
        public int PowderNamesFirstId
        {
            get
            {
                return GetGlobals_Int("PowderNamesFirstId");
            }
        }
        /// <summary>
        /// Gets the powder names count.
        /// </summary>
        /// <value>The water names count. -1 means no powder names.</value>
        public int PowderNamesCount
        {
            get
            {
                return GetGlobals_Int("PowderNamesCount");
            }
        }
        /// <summary>
        /// Gets the powder names ids string.
        /// This string is used for saving drinklist result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The water names ids string. - empty string - if no powder.</value>
        public string PowderNamesIdsString
        {
            get
            {
                return GetGlobals_String("PowderNamesIds");
            }
        }
        /// <summary>
        /// Gets the preselection names first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The preselection names first identifier. -1 means no preselection names.</value>
        public int PreselectionNamesFirstId
        {
            get
            {
                return GetGlobals_Int("PreselectionNamesFirstId");
            }
        }
        /// <summary>
        /// Gets the preselection names count.
        /// </summary>
        /// <value>The preselection names count. -1 means no preselection names.</value>
        public int PreselectionNamesCount
        {
            get
            {
                return GetGlobals_Int("PreselectionNamesCount");
            }
        }
        /// <summary>
        /// Gets the preselection names ids string.
        /// This string is used for saving drinklist result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The water names ids string. - empty string - if no preselection.</value>
        public string PreselectionNamesIdsString
        {
            get
            {
                return GetGlobals_String("PreselectionNamesIds");
            }
        }

        /// <summary>
        /// Gets the preselection 0xa0 names first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The preselection 0xa0 names first identifier. -1 means no preselection 0xa0 names.</value>
        public int Preselection0xA0NamesFirstId
        {
            get
            {
                return GetGlobals_Int("Preselection0xA0NamesFirstId");
            }
        }
        /// <summary>
        /// Gets the preselection 0xa0 names count.
        /// </summary>
        /// <value>The preselection 0xa0 names count. -1 means no preselection 0xa0 names.</value>
        public int Preselection0xA0NamesCount
        {
            get
            {
                return GetGlobals_Int("Preselection0xA0NamesCount");
            }
        }
        /// <summary>
        /// Gets the preselection 0xa0 names ids string.
        /// This string is used for saving drinklist result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The preselection 0xa0 names ids string. - empty string - if no preselection 0xa0.</value>
        public string Preselection0xA0NamesIdsString
        {
            get
            {
                return GetGlobals_String("Preselection0xA0NamesIds");
            }
        }

        /// <summary>
        /// Gets the powder descriptions first id.
        /// </summary>
        /// <value>The powder descriptions first id. -1 if no powders</value>
        public int PowderDescriptionsFirstId
        {
            get
            {
                return GetGlobals_Int("PowderDescriptionsFirstId");
            }
        }

        /// <summary>
        /// Gets the powder descriptions count.
        /// </summary>
        /// <value>The powder descriptions count. -1 if no powders.</value>
        public int PowderDescriptionsCount
        {
            get
            {
                return GetGlobals_Int("PowderDescriptionsCount");
            }
        }

        /// <summary>
        /// Gets the powder descriptions ids string.
        /// This string is used for saving powder menu result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The powder descriptions ids string. - empty string - if no ids.</value>
        public string PowderDescriptionsIdsString
        {
            get
            {
                return GetGlobals_String("PowderDescriptionsIds");
            }
        }

        /// <summary>
        /// Gets the brand names first id.
        /// </summary>
        /// <value>The brand names first id. -1 if no brands</value>
        public int BrandNamesFirstId
        {
            get
            {
                return GetGlobals_Int("BrandNamesFirstId");
            }
        }

        /// <summary>
        /// Gets the brand names count.
        /// </summary>
        /// <value>The brand names count. -1 if no brands.</value>
        public int BrandNamesCount
        {
            get
            {
                return GetGlobals_Int("BrandNamesCount");
            }
        }

        /// <summary>
        /// Gets the brand names ids string.
        /// This string is used for saving brand menu result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The brand names ids string. - empty string - if no ids.</value>
        public string BrandNamesIdsString
        {
            get
            {
                return GetGlobals_String("BrandNamesIds");
            }
        }

        /// <summary>
        /// Gets the brand descriptions first id.
        /// </summary>
        /// <value>The brand descriptions first id. -1 if no brands</value>
        public int BrandDescriptionsFirstId
        {
            get
            {
                return GetGlobals_Int("BrandDescriptionsFirstId");
            }
        }

        /// <summary>
        /// Gets the brand descriptions count.
        /// </summary>
        /// <value>The brand descriptions count. -1 if no brands.</value>
        public int BrandDescriptionsCount
        {
            get
            {
                return GetGlobals_Int("BrandDescriptionsCount");
            }
        }

        /// <summary>
        /// Gets the brand descriptions ids string.
        /// This string is used for saving brand menu result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The brand descriptions ids string. - empty string - if no ids.</value>
        public string BrandDescriptionsIdsString
        {
            get
            {
                return GetGlobals_String("BrandDescriptionsIds");
            }
        }

        /// <summary>
        /// Gets the brand advert titles first id.
        /// </summary>
        /// <value>The brand advert titles first id. -1 if no brands</value>
        public int BrandAdvertiseTitlesFirstId
        {
            get
            {
                return GetGlobals_Int("BrandAdvertiseTitlesFirstId");
            }
        }

        /// <summary>
        /// Gets the brand advert titles count.
        /// </summary>
        /// <value>The brand advert titles count. -1 if no brands.</value>
        public int BrandAdvertiseTitlesCount
        {
            get
            {
                return GetGlobals_Int("BrandAdvertiseTitlesCount");
            }
        }

        /// <summary>
        /// Gets the brand advert titles ids string.
        /// This string is used for saving brand menu result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The brand advert titles ids string. - empty string - if no ids.</value>
        public string BrandAdvertiseTitlesIdsString
        {
            get
            {
                return GetGlobals_String("BrandAdvertiseTitlesIds");
            }
        }

        /// <summary>
        /// Gets the brand advert bodies first id.
        /// </summary>
        /// <value>The brand advert bodies first id. -1 if no brands</value>
        public int BrandAdvertiseBodiesFirstId
        {
            get
            {
                return GetGlobals_Int("BrandAdvertiseBodiesFirstId");
            }
        }

        /// <summary>
        /// Gets the brand advert bodies count.
        /// </summary>
        /// <value>The brand advert bodies count. -1 if no brands.</value>
        public int BrandAdvertiseBodiesCount
        {
            get
            {
                return GetGlobals_Int("BrandAdvertiseBodiesCount");
            }
        }

        /// <summary>
        /// Gets the brand advert bodies ids string.
        /// This string is used for saving brand menu result.
        /// It's a string of unicode ids separated by ','.
        /// </summary>
        /// <value>The brand advert bodies ids string. - empty string - if no ids.</value>
        public string BrandAdvertiseBodiesIdsString
        {
            get
            {
                return GetGlobals_String("BrandAdvertiseBodiesIds");
            }
        }

        /// <summary>
        /// Gets the nation names first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The nation names first identifier. -1 means no nation names.</value>
        public int NationNamesFirstId
        {
            get
            {
                return GetGlobals_Int("NationNamesFirstId");
            }
        }
        /// <summary>
        /// Gets the nation names count.
        /// </summary>
        /// <value>The nation names count. -1 means no nation names.</value>
        public int NationNamesCount
        {
            get
            {
                return GetGlobals_Int("NationNamesCount");
            }
        }
        /// <summary>
        /// Gets the nation names ids string.
        /// </summary>
        /// <value>The water names ids string. - empty string - if no nation.</value>
        public string NationNamesIdsString
        {
            get
            {
                return GetGlobals_String("NationNamesIds");
            }
        }

        /// <summary>
        /// Gets the machine type names first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The machine type names first identifier. -1 means no machine type names.</value>
        public int MachineTypeNamesFirstId
        {
            get
            {
                return GetGlobals_Int("MachineTypeNamesFirstId");
            }
        }
        /// <summary>
        /// Gets the machine type names count.
        /// </summary>
        /// <value>The machine type names count. -1 means no machine type names.</value>
        public int MachineTypeNamesCount
        {
            get
            {
                return GetGlobals_Int("MachineTypeNamesCount");
            }
        }
        /// <summary>
        /// Gets the machine type names ids string.
        /// </summary>
        /// <value>The water names ids string. - empty string - if no machine type.</value>
        public string MachineTypeNamesIdsString
        {
            get
            {
                return GetGlobals_String("MachineTypeNamesIds");
            }
        }

        /// <summary>
        /// Gets the physical layout names first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The physical layout names first identifier. -1 means no physical layout names.</value>
        public int PhysicalLayoutNamesFirstId
        {
            get
            {
                return GetGlobals_Int("PhysicalLayoutNamesFirstId");
            }
        }
        /// <summary>
        /// Gets the physical layout names count.
        /// </summary>
        /// <value>The physical layout names count. -1 means no physical layout names.</value>
        public int PhysicalLayoutNamesCount
        {
            get
            {
                return GetGlobals_Int("PhysicalLayoutNamesCount");
            }
        }
        /// <summary>
        /// Gets the physical layout names ids string.
        /// </summary>
        /// <value>The water names ids string. - empty string - if no physical layout.</value>
        public string PhysicalLayoutNamesIdsString
        {
            get
            {
                return GetGlobals_String("PhysicalLayoutNamesIds");
            }
        }

        /// <summary>
        /// Gets the currency names first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The currency names first identifier. -1 means no currency names.</value>
        public int CurrencyNamesFirstId
        {
            get
            {
                return GetGlobals_Int("CurrencyNamesFirstId");
            }
        }
        /// <summary>
        /// Gets the currency names count.
        /// </summary>
        /// <value>The currency names count. -1 means no currency names.</value>
        public int CurrencyNamesCount
        {
            get
            {
                return GetGlobals_Int("CurrencyNamesCount");
            }
        }
        /// <summary>
        /// Gets the currency names ids string.
        /// </summary>
        /// <value>The water names ids string. - empty string - if no currency.</value>
        public string CurrencyNamesIdsString
        {
            get
            {
                return GetGlobals_String("CurrencyNamesIds");
            }
        }

        /// <summary>
        /// Gets the drink name label identifier offset.
        /// This offset applies on thelabel id to find the corresponding button id.
        /// </summary>
        /// <value>The drink name label identifier offset.</value>
        public int DrinkNameLabelIdOffset
        {
            get
            {
                return GetGlobals_Int("DrinkNameLabelIdOffset");
            }
        }

        /// <summary>
        /// Gets the drink button identifier keyboard offset.Gets the drink name label identifier offset.
        /// This offset applies on drink button id to find the corresponding
        /// keyboard id.
        /// This is used for alphanumeric machines (#Parameter section of the .xml selections
        /// description files) that idefied selection button are NOT keyboards.
        /// </summary>
        /// <value>The drink button identifier keyboard offset.</value>
        public int DrinkButtonIdKeyboardOffset
        {
            get
            {
                return GetGlobals_Int("DrinkButtonIdKeyboardOffset");
            }
        }
        /// <summary>
        /// Gets the drink triad identifier keyboard offset.
        /// This offset applies on drink button id to find the corresponding
        /// keyboard id.
        /// This is used for alphanumeric machines (#Parameter section of the .xml selections
        /// description files) that idefied selection button are keyboards.
        /// </summary>
        /// <value>The drink triad identifier keyboard offset.</value>
        public int DrinkTriadIdKeyboardOffset
        {
            get
            {
                return GetGlobals_Int("DrinkTriadIdKeyboardOffset");
            }
        }

        /// <summary>
        /// Gets the error messages first identifier.
        /// This id is the one either in ContentText class, or in the offset
        /// in the Languages tables (MMIReduced and MMIFull files).
        /// </summary>
        /// <value>The error messages first identifier. -1 means no error messages</value>
        public int ErrorMessagesFirstId
        {
            get
            {
                return GetGlobals_Int("ErrorMessagesFirstId");
            }
        }
        /// <summary>
        /// Gets the error messages count.
        /// </summary>
        /// <value>The error messages count. -1 means no error messages.</value>
        public int ErrorMessagesCount
        {
            get
            {
                return GetGlobals_Int("ErrorMessagesCount");
            }
        }

        /// <summary>
        /// Gets the selection descriptions first id.
        /// </summary>
        /// <value>The selections descriptions first id. -1 if no drink descriptions.</value>
        public int SelectionDescriptionsFirstId
        {
            get
            {
                return GetGlobals_Int("SelectionDescriptionsFirstId");
            }
        }

        /// <summary>
        /// Gets the selections descriptions count.
        /// </summary>
        /// <value>The selections descriptions count. -1 if no drink descriptions.</value>
        public int SelectionDescriptionsCount
        {
            get
            {
                return GetGlobals_Int("SelectionDescriptionsCount");
            }
        }

        ///alias for selectionsXml existence
        public bool HasSelections
        {
            get
            {
                // This is true only when selectionsXml is loaded and MachineType is neither "BC"
                // nor "DE". For those two machine types it is false even when the XML is present.
                return ((
                (this.selectionsXml != null) &&
                (
                (this.MachineType != "BC") &&
                (this.MachineType != "DE"))));
            }
        }
        // RSS
        public string RssUrl
        {
            // Each RSS setting reads and writes the global named by its key string. Changing a key
            // string means values stored under the old name are no longer read.
            get { return (GetGlobals_String("RssUrl")); }
            set { this.SetGlobals("RssUrl", value); }
        }
        public int RssFeedRefreshTimeSec
        {
            get { return (GetGlobals_Int("RssFeedRefreshTimeSec")); }
            set { this.SetGlobals("RssFeedRefreshTimeSec", value); }
        }
        public int RssItemRefreshTimeSec
        {
            get { return (GetGlobals_Int("RssItemRefreshTimeSec")); }
            set { this.SetGlobals("RssItemRefreshTimeSec", value); }
        }
        public string RssFeedEnabledString
        {
            get { return (GetGlobals_String("RssFeedEnabled")); }
            set { this.SetGlobals("RssFeedEnabled", value); }
        }
        /// <summary>
        /// This shares the "RssFeedEnabled" key with RssFeedEnabledString, so setting either one
        /// replaces the value the other reads. ConversionManager converts in both directions.
        /// </summary>
        public GigaTouchGlobal.RssFeedMode RssFeedEnabled
        {
            get
            {
                return (GigaTouch.GTGlobal.ConversionManager.RssFeedModeFromString(this.RssFeedEnabledString));
            }
            set
            {
                this.RssFeedEnabledString = GigaTouch.GTGlobal.ConversionManager.RssFeedModeToString(value);
            }
        }
        /// <summary>
        /// RssOfflineMessages fetches the texts from RssOfflineFirstTextId to RssOfflineLastTextId
        /// through GetTextes, so both bounds must be set together.
        /// </summary>
        public int RssOfflineFirstTextId
        { get { return (GetGlobals_Int("RssOfflineFirstTextId")); } set { this.SetGlobals("RssOfflineFirstTextId", value); } }
        public int RssOfflineLastTextId
        {
            get { return (GetGlobals_Int("RssOfflineLastTextId")); }
            set { this.SetGlobals("RssOfflineLastTextId", value); }
        }
        public bool HasRssFeed
        {
            get
            {
                bool ReturnedValue = false;

                // When no state machine XML is loaded, HasRssFeed is false. Otherwise it follows
                // HasRssLabel.
                if (this.StateMachineXml != null)
                {
                    ReturnedValue = this.StateMachineXml.HasRssLabel;
                }

                return (ReturnedValue);
            }
        }
        public List<string> RssOfflineMessages { get { return (this.GetTextes(this.RssOfflineFirstTextId, this.RssOfflineLastTextId)); } }
        // END RSS

        // Brand
        /// <summary>
        /// Returns True if the user interface has a brand screen.
        /// </summary>
        public bool HasBrands
        {
            get
            {
                bool b = false;
                // If StateMachineXml is null, b stays false and the && chain below short-circuits,
                // so neither the version check nor the global lookup runs.
                if (this.StateMachineXml != null)
                {
                    b = this.StateMachineXml.HasBrand;
                }
                // All three must hold: the state machine has a brand screen, StructureVersion is
                // at least xPathMMIVersion, and BrandGenericSelLength is not negative. An older
                // structure reports no brands even when its state machine has a brand screen.
                b = ((b) &&
                    (GigaTouch.GTGlobal.VersionManager.IsVersionOrBetter(this.StructureVersion, GigaTouch.GTGlobal.VersionManager.xPathMMIVersion)) &&
                    (this.GetGlobalVariableValue("BrandGenericSelLength") >= 0));
                return (b);
            }
        }
        // End Brand
        // Category
        /// <summary>
        /// Returns True if the user interface has a category screen.
        /// </summary>
        public bool HasCategories
        {
            get
            {
                bool b = false;
                if (this.StateMachineXml != null)
                {
                    b = this.StateMachineXml.HasCategory;
                }
                // This is the same gate as for brands, with CategoryButtonNum as the global that
                // must not be negative.
                b = ((b) &&
                    (GigaTouch.GTGlobal.VersionManager.IsVersionOrBetter(this.StructureVersion, GigaTouch.GTGlobal.VersionManager.xPathMMIVersion)) &&
                    (this.GetGlobalVariableValue("CategoryButtonNum") >= 0));
                return (b);
            }
        }
        // End Category
        // Battery Promos
        /// <summary>
        /// Returns True if the user interface has a battery promo screen.
        /// </summary>
        public bool HasBatteryPromos
        {
            get
            {
                bool b = false;
                if (this.StateMachineXml != null)
                {
                    b = this.StateMachineXml.HasBatteryPromo;
                }
                // This requires a structure version of at least xPathMMIVersion and a
                // PromoButtonNum that is not negative.
                b = ((b) &&
                    (GigaTouch.GTGlobal.VersionManager.IsVersionOrBetter(this.StructureVersion, GigaTouch.GTGlobal.VersionManager.xPathMMIVersion)) &&
                    (this.GetGlobalVariableValue("PromoButtonNum") >= 0));
                return (b);
            }
        }
        // End Battery Promos
        // DateTime Display
        /// <summary>
        /// Returns True if the user interface has a datetime component.
        /// </summary>
        public bool HasDateTime
        {
            get
            {
                bool b = false;
                if (this.StateMachineXml != null)
                {
                    b = this.StateMachineXml.HasDateTime;
                }
                return (b);
            }
        }
        // End DateTime Display
        // Flexible input
        public string SDCardPath
        {
            get
            {
                // An empty global selects the built-in default. Any other value is returned
                // unchanged, with no separator added or checked.
                string path = this.GetGlobals_String("SDCardPath");
                if (path == "")
                { path = "/mnt/mmcblk0p1"; }
                return (path);
            }
        }
        public string FlashPath
        {
            get
            {
                // An empty global falls back to the default. Other values are returned as stored.
                string path = this.GetGlobals_String("FlashPath");
                if (path == "")
                { path = "/app/app"; }
                return (path);
            }
        }
        public string UsbPath
        {
            get
            {
                // An empty global falls back to the default. Other values are returned as stored.
                string path = this.GetGlobals_String("UsbPath");
                if (path == "")
                { path = "/mnt/sda1"; }
                return (path);
            }
        }
        public string HddPath
        {
            get
            {
                // An empty global falls back to the default. Other values are returned as stored.
                string path = this.GetGlobals_String("HddPath");
                if (path == "")
                { path = "/mnt/hdd1"; }
                return (path);
            }
        }
        public long SDCardSize
        {
            // Sizes are read as 64-bit values, so sizes above int.MaxValue are kept.
            get
            { return (this.GetGlobals_Int64("SDCardSize")); }
        }
        public long FlashSize
        {
            get
            { return (this.GetGlobals_Int64("FlashSize")); }
        }
        public long UsbSize
        {
            get
            { return (this.GetGlobals_Int64("UsbSize")); }
        }
        public long HddSize
        {
            get
            { return (this.GetGlobals_Int64("HddSize")); }
        }
        // Playlist
        public string PlaylistManagementModeString
        {
            get { return (GetGlobals_String("PlaylistManagementMode")); }
            set { this.SetGlobals("PlaylistManagementMode", value); }
        }
        /// <summary>
        /// This shares the "PlaylistManagementMode" key with PlaylistManagementModeString, so
        /// setting either one replaces the value the other reads.
        /// </summary>
        public GigaTouchGlobal.PlaylistManagementMode PlaylistManagementMode
        {
            get
            {
                return (GigaTouch.GTGlobal.ConversionManager.PlaylistManagementModeFromString(this.PlaylistManagementModeString));
            }
            set
            {
                this.PlaylistManagementModeString = GigaTouch.GTGlobal.ConversionManager.PlaylistManagementModeToString(value);
            }
        }
        /// <summary>
        /// The "Lenght" spelling is part of the stored key names, here and in the playlist entries
        /// below. The key strings must keep it for existing values to be read.
        /// </summary>
        public int PlaylistMaxLenght
        {
            get { return (GetGlobals_Int("PlaylistMaxLenght")); }
            set { this.SetGlobals("PlaylistMaxLenght", value); }
        }
        /// <summary>
        /// Playlist1IdMin is the base of the stored media ids. Playlist1Id entries are kept
        /// relative to it.
        /// </summary>
        public int Playlist1IdMin
        {
            get { return (GetGlobals_Int("Playlist1IdMin")); }
            set { this.SetGlobals("Playlist1IdMin", value); }
        }
        public int Playlist1IdMax
        {
            get { return (GetGlobals_Int("Playlist1IdMax")); }
            set { this.SetGlobals("Playlist1IdMax", value); }
        }
        public int Playlist1Lenght
        { get { return (GetGlobals_Int("Playlist1Lenght")); } set { this.SetGlobals("Playlist1Lenght", value); } }
        public int Playlist1MaxLenght
        { get { return (GetGlobals_Int("Playlist1MaxLenght")); } set { this.SetGlobals("Playlist1MaxLenght", value); } }
        public int Playlist1TimeLimit
        { get { return (GetGlobals_Int("Playlist1TimeLimit")); } set { this.SetGlobals("Playlist1TimeLimit", value); } }
        // Type
        public string Playlist1TypeString
        { get { return (GetGlobals_String("Playlist1Type")); } set { this.SetGlobals("Playlist1Type", value); } }
        private List<GigaTouchGlobal.MediaType> Playlist1Type
        {
            get
            {
                List<GigaTouchGlobal.MediaType> Temp = null;
                string Type = this.Playlist1TypeString;
                string[] Types = null;
                if (Type != "")
                {
                    Types = Type.Split(',');
                }
                // Unlike the GTReadOnly lists, an empty or missing string gives an empty list
                // here, never null.
                Temp = new List<GigaTouchGlobal.MediaType>();
                if (Types != null)
                {
                    for (int i = 0; i < Types.Length; i++)
                    {
                        if (Types[i] != "")
                        {
                            // Only the first character of each item is converted, so an item "ab"
                            // reads like "a". Empty items between commas are skipped, so "a,,b"
                            // gives two entries.
                            Temp.Add(GigaTouch.GTGlobal.ConversionManager.MediaTypeCharToEnum(Types[i].ToCharArray()[0]));
                        }
                    }
                }
                return (Temp);
            }
            // Items are joined with "," and no trailing comma. A null or empty list stores "",
            // which the getter reads back as an empty list.
            set
            {
                string Type = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Type != "")
                        {
                            Type += ",";
                        }
                        Type += GigaTouch.GTGlobal.ConversionManager.MediaTypeEnumToChar(value[it]).ToString();
                    }
                }
                this.Playlist1TypeString = Type;
            }
        }
        public string Playlist1TypeGTReadOnlyString
        { get { return (GetGlobals_String("Playlist1TypeGTReadOnly")); } set { this.SetGlobals("Playlist1TypeGTReadOnly", value); } }
        private List<bool> Playlist1TypeGTReadOnly
        {
            get
            {
                List<bool> Temp = null;
                string Type = this.Playlist1TypeGTReadOnlyString;
                string[] Types = null;
                if (Type != "")
                {
                    Types = Type.Split(',');
                }
                Temp = new List<bool>();
                if (Types != null)
                {
                    for (int i = 0; i < Types.Length; i++)
                    {
                        if (Types[i] != "")
                        {
                            // Only "T" or "t" reads as true. Anything else, including "F" or an
                            // unknown letter, reads as false, so "T,f,x" gives true, false, false.
                            Temp.Add(((Types[i].ToUpper() == "T") ? true : false));
                        }
                    }
                }
                // An empty string gives null, not an empty list, so callers must check for null.
                // This differs from Playlist1Type.
                if (Temp.Count == 0)
                {
                    Temp = null;
                }
                return (Temp);

            }
            // true is written as "T" and false as "F". A null list stores "", which reads back as
            // null.
            set
            {
                string Type = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Type != "")
                        {
                            Type += ",";
                        }
                        Type += ((value[it]) ? "T" : "F");
                    }
                }
                this.Playlist1TypeGTReadOnlyString = Type;
            }
        }
        // End Type
        // Media id
        public string Playlist1IdString
        { get { return (GetGlobals_String("Playlist1Id")); } set { this.SetGlobals("Playlist1Id", value); } }

        private List<int> Playlist1Id
        {
            get
            {
                List<int> Temp = null;
                string Ids = this.Playlist1IdString;
                string[] IdName = null;
                if (Ids != "")
                {
                    IdName = Ids.Split(',');
                }
                Temp = new List<int>();
                if (IdName != null)
                {
                    for (int i = 0; i < IdName.Length; i++)
                    {
                        if (IdName[i] != "")
                        {
                            // Stored ids are relative to Playlist1IdMin, so with Playlist1IdMin
                            // 100 the string "0,5" reads as 100 and 105. The value of
                            // Playlist1IdMin at read time is used, so changing it after storing
                            // shifts every id read back. A non-numeric item makes int.Parse throw
                            // FormatException. Surrounding spaces are accepted.
                            Temp.Add(int.Parse(IdName[i]) + this.Playlist1IdMin);
                        }
                    }
                }
                return (Temp);
            }
            set
            {
                string Ids = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Ids != "")
                        {
                            Ids += ",";
                        }
                        // Only ids at or above Playlist1IdMin are stored relative to it, and
                        // smaller ids are written unchanged. With Playlist1IdMin 100, the id 105
                        // is stored as "5" and the id 7 as "7".
                        if (value[it] < this.Playlist1IdMin)
                        {
                            Ids += value[it].ToString();
                        }
                        else
                        {
                            Ids += (value[it] - this.Playlist1IdMin).ToString();
                        }
                    }
                }
                this.Playlist1IdString = Ids;
            }
        }
        public string Playlist1IdGTReadOnlyString
        { get { return (GetGlobals_String("Playlist1IdGTReadOnly")); } set { this.SetGlobals("Playlist1IdGTReadOnly", value); } }
        private List<bool> Playlist1IdGTReadOnly
        {
            get
            {
                List<bool> Temp = null;
                string Ids = this.Playlist1IdGTReadOnlyString;
                string[] IdName = null;
                if (Ids != "")
                {
                    IdName = Ids.Split(',');
                }
                Temp = new List<bool>();
                if (IdName != null)
                {
                    for (int i = 0; i < IdName.Length; i++)
                    {
                        if (IdName[i] != "")
                        {
                            // Each item is parsed the same way as the type flags: only "T" in
                            // either case is true.
                            Temp.Add(((IdName[i].ToUpper() == "T") ? true : false));
                        }
                    }
                }
                // No items means null, as with the other GTReadOnly lists.
                if (Temp.Count == 0)
                {
                    Temp = null;
                }

                return (Temp);
            }
            set
            {
                string Ids = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Ids != "")
                        {
                            Ids += ",";
                        }
                        Ids += ((value[it]) ? "T" : "F");
                    }
                }
                this.Playlist1IdGTReadOnlyString = Ids;
            }
        }
        // End media id
        // Time
        public string Playlist1TimeString
        { get { return (GetGlobals_String("Playlist1Time")); } set { this.SetGlobals("Playlist1Time", value); } }

        private List<int> Playlist1Time
        {
            get
            {
                List<int> Temp = null;
                string Times = this.Playlist1TimeString;
                string[] TimeSecs = null;
                if (Times != "")
                {
                    TimeSecs = Times.Split(',');
                }
                Temp = new List<int>();
                if (TimeSecs != null)
                {
                    for (int i = 0; i < TimeSecs.Length; i++)
                    {
                        if (TimeSecs[i] != "")
                        {
                            // Times are plain integers with no offset. A non-numeric item makes
                            // int.Parse throw FormatException.
                            Temp.Add(int.Parse(TimeSecs[i]));
                        }
                    }
                }
                // An empty string gives an empty list, not null.
                return (Temp);
            }
            set
            {
                string Times = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Times != "")
                        {
                            Times += ",";
                        }
                        Times += value[it].ToString();
                    }
                }
                this.Playlist1TimeString = Times;
            }
        }
        public string Playlist1TimeGTReadOnlyString
        { get { return (GetGlobals_String("Playlist1TimeGTReadOnly")); } set { this.SetGlobals("Playlist1TimeGTReadOnly", value); } }

        private List<bool> Playlist1TimeGTReadOnly
        {
            get
            {
                List<bool> Temp = null;
                string Ids = this.Playlist1TimeGTReadOnlyString;
                string[] IdName = null;
                if (Ids != "")
                {
                    IdName = Ids.Split(',');
                }
                Temp = new List<bool>();
                if (IdName != null)
                {
                    for (int i = 0; i < IdName.Length; i++)
                    {
                        if (IdName[i] != "")
                        {
                            // Each item is parsed the same way as the type flags: only "T" in
                            // either case is true.
                            Temp.Add(((IdName[i].ToUpper() == "T") ? true : false));
                        }
                    }
                }
                if (Temp.Count == 0)
                {
                    Temp = null;
                }

                return (Temp);
            }
            set
            {
                string Ids = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Ids != "")
                        {
                            Ids += ",";
                        }
                        Ids += ((value[it]) ? "T" : "F");
                    }
                }
                this.Playlist1TimeGTReadOnlyString = Ids;
            }
        }
        // End time
        // Sound
        public string Playlist1SoundString
        { get { return (GetGlobals_String("Playlist1Sound")); } set { this.SetGlobals("Playlist1Sound", value); } }
        private List<bool> Playlist1Sound
        {
            get
            {
                List<bool> Temp = null;
                string Type = this.Playlist1SoundString;
                string[] Types = null;
                if (Type != "")
                {
                    Types = Type.Split(',');
                }
                Temp = new List<bool>();
                if (Types != null)
                {
                    for (int i = 0; i < Types.Length; i++)
                    {
                        if (Types[i] != "")
                        {
                            // Each item is converted from its first character by
                            // MediaSoundFromChar. Empty items are skipped, and an empty string
                            // gives an empty list.
                            Temp.Add(GigaTouch.GTGlobal.ConversionManager.MediaSoundFromChar(Types[i].ToCharArray()[0]));
                        }
                    }
                }
                return (Temp);
            }
            set
            {
                string Type = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Type != "")
                        {
                            Type += ",";
                        }
                        Type += GigaTouch.GTGlobal.ConversionManager.MediaSoundToChar(value[it]).ToString();
                    }
                }
                this.Playlist1SoundString = Type;
            }
        }

        /// <summary>
        /// The key is "Playlist1SoundReadOnly", without "GT", unlike the other flag keys. The key
        /// must stay as it is for stored values to be found.
        /// </summary>
        public string Playlist1SoundGTReadOnlyString
        { get { return (GetGlobals_String("Playlist1SoundReadOnly")); } set { this.SetGlobals("Playlist1SoundReadOnly", value); } }

        private List<bool> Playlist1SoundGTReadOnly
        {
            get
            {
                List<bool> Temp = null;
                string Ids = this.Playlist1SoundGTReadOnlyString;
                string[] IdName = null;
                if (Ids != "")
                {
                    IdName = Ids.Split(',');
                }
                Temp = new List<bool>();
                if (IdName != null)
                {
                    for (int i = 0; i < IdName.Length; i++)
                    {
                        if (IdName[i] != "")
                        {
                            Temp.Add(((IdName[i].ToUpper() == "T") ? true : false));
                        }
                    }
                }
                // No items means null, as with the other GTReadOnly lists.
                if (Temp.Count == 0)
                {
                    Temp = null;
                }

                return (Temp);
            }
            set
            {
                string Ids = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Ids != "")
                        {
                            Ids += ",";
                        }
                        Ids += ((value[it]) ? "T" : "F");
                    }
                }
                this.Playlist1SoundGTReadOnlyString = Ids;
            }
        }
        // End sound
        public string Playlist1Path
        { get { return (GetGlobals_String("Playlist1Path")); } set { this.SetGlobals("Playlist1Path", value); } }
        public int Playlist1ScreenId
        { get { return (GetGlobals_Int("Playlist1ScreenId")); } set { this.SetGlobals("Playlist1ScreenId", value); } }
        public int Playlist1PictureBoxId
        { get { return (GetGlobals_Int("Playlist1PictureBoxId")); } set { this.SetGlobals("Playlist1PictureBoxId", value); } }
        public int Playlist1AnimationBoxId
        { get { return (GetGlobals_Int("Playlist1AnimationBoxId")); } set { this.SetGlobals("Playlist1AnimationBoxId", value); } }
        //Playlist 2
        public int Playlist2IdMin
        { get { return (GetGlobals_Int("Playlist2IdMin")); } set { this.SetGlobals("Playlist2IdMin", value); } }
        public int Playlist2IdMax
        { get { return (GetGlobals_Int("Playlist2IdMax")); } set { this.SetGlobals("Playlist2IdMax", value); } }
        public int Playlist2Lenght
        { get { return (GetGlobals_Int("Playlist2Lenght")); } set { this.SetGlobals("Playlist2Lenght", value); } }
        public int Playlist2MaxLenght
        { get { return (GetGlobals_Int("Playlist2MaxLenght")); } set { this.SetGlobals("Playlist2MaxLenght", value); } }
        public int Playlist2TimeLimit
        { get { return (GetGlobals_Int("Playlist2TimeLimit")); } set { this.SetGlobals("Playlist2TimeLimit", value); } }
        // Type
        public string Playlist2TypeString
        { get { return (GetGlobals_String("Playlist2Type")); } set { this.SetGlobals("Playlist2Type", value); } }
        /// <summary>
        /// Playlist 2 uses its own keys with the same formats as playlist 1: single-character
        /// types, "T"/"F" flags, and ids relative to its own minimum.
        /// </summary>
        private List<GigaTouchGlobal.MediaType> Playlist2Type
        {
            get
            {
                List<GigaTouchGlobal.MediaType> Temp = null;
                string Type = this.Playlist2TypeString;
                string[] Types = null;
                if (Type != "")
                {
                    Types = Type.Split(',');
                }
                Temp = new List<GigaTouchGlobal.MediaType>();
                if (Types != null)
                {
                    for (int i = 0; i < Types.Length; i++)
                    {
                        if (Types[i] != "")
                        {
                            Temp.Add(GigaTouch.GTGlobal.ConversionManager.MediaTypeCharToEnum(Types[i].ToCharArray()[0]));
                        }
                    }
                }
                return (Temp);
            }
            set
            {
                string Type = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Type != "")
                        {
                            Type += ",";
                        }
                        Type += GigaTouch.GTGlobal.ConversionManager.MediaTypeEnumToChar(value[it]).ToString();
                    }
                }
                this.Playlist2TypeString = Type;
            }
        }
        public string Playlist2TypeGTReadOnlyString
        { get { return (GetGlobals_String("Playlist2TypeGTReadOnly")); } set { this.SetGlobals("Playlist2TypeGTReadOnly", value); } }
        private List<bool> Playlist2TypeGTReadOnly
        {
            get
            {
                List<bool> Temp = null;
                string Type = this.Playlist2TypeGTReadOnlyString;
                string[] Types = null;
                if (Type != "")
                {
                    Types = Type.Split(',');
                }
                Temp = new List<bool>();
                if (Types != null)
                {
                    for (int i = 0; i < Types.Length; i++)
                    {
                        if (Types[i] != "")
                        {
                            Temp.Add(((Types[i].ToUpper() == "T") ? true : false));
                        }
                    }
                }
                // No items means null, as with the playlist 1 flag lists.
                if (Temp.Count == 0)
                {
                    Temp = null;
                }

                return (Temp);
            }
            set
            {
                string Type = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Type != "")
                        {
                            Type += ",";
                        }
                        Type += ((value[it]) ? "T" : "F");
                    }
                }
                this.Playlist2TypeGTReadOnlyString = Type;
            }
        }
        // End Type
        // Media id
        public string Playlist2IdString
        { get { return (GetGlobals_String("Playlist2Id")); } set { this.SetGlobals("Playlist2Id", value); } }
        private List<int> Playlist2Id
        {
            get
            {
                List<int> Temp = null;
                string Ids = this.Playlist2IdString;
                string[] IdName = null;
                if (Ids != "")
                {
                    IdName = Ids.Split(',');
                }
                Temp = new List<int>();
                if (IdName != null)
                {
                    for (int i = 0; i < IdName.Length; i++)
                    {
                        if (IdName[i] != "")
                        {
                            // Playlist 2 ids are relative to Playlist2IdMin, not to
                            // Playlist1IdMin.
                            Temp.Add(int.Parse(IdName[i]) + this.Playlist2IdMin);
                        }
                    }
                }
                return (Temp);
            }
            set
            {
                string Ids = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Ids != "")
                        {
                            Ids += ",";
                        }
                        // This follows the same rule as playlist 1: ids below Playlist2IdMin are
                        // written unchanged, and the others are written minus Playlist2IdMin.
                        if (value[it] < this.Playlist2IdMin)
                        {
                            Ids += value[it].ToString();
                        }
                        else
                        {
                            Ids += (value[it] - this.Playlist2IdMin).ToString();
                        }
                    }
                }
                this.Playlist2IdString = Ids;
            }
        }
        public string Playlist2IdGTReadOnlyString
        { get { return (GetGlobals_String("Playlist2IdGTReadOnly")); } set { this.SetGlobals("Playlist2IdGTReadOnly", value); } }
        private List<bool> Playlist2IdGTReadOnly
        {
            get
            {
                List<bool> Temp = null;
                string Ids = this.Playlist2IdGTReadOnlyString;
                string[] IdName = null;
                if (Ids != "")
                {
                    IdName = Ids.Split(',');
                }
                Temp = new List<bool>();
                if (IdName != null)
                {
                    for (int i = 0; i < IdName.Length; i++)
                    {
                        if (IdName[i] != "")
                        {
                            Temp.Add(((IdName[i].ToUpper() == "T") ? true : false));
                        }
                    }
                }
                if (Temp.Count == 0)
                {
                    Temp = null;
                }

                return (Temp);
            }
            set
            {
                string Ids = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Ids != "")
                        {
                            Ids += ",";
                        }
                        Ids += ((value[it]) ? "T" : "F");
                    }
                }
                this.Playlist2IdGTReadOnlyString = Ids;
            }
        }
        // End media id
        // Time
        public string Playlist2TimeString
        { get { return (GetGlobals_String("Playlist2Time")); } set { this.SetGlobals("Playlist2Time", value); } }
        private List<int> Playlist2Time
        {
            get
            {
                List<int> Temp = null;
                string Times = this.Playlist2TimeString;
                string[] TimeSecs = null;
                if (Times != "")
                {
                    TimeSecs = Times.Split(',');
                }
                Temp = new List<int>();
                if (TimeSecs != null)
                {
                    for (int i = 0; i < TimeSecs.Length; i++)
                    {
                        if (TimeSecs[i] != "")
                        {
                            // Times are plain integers with no offset. A non-numeric item makes
                            // int.Parse throw FormatException.
                            Temp.Add(int.Parse(TimeSecs[i]));
                        }
                    }
                }
                return (Temp);
            }
            set
            {
                string Times = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Times != "")
                        {
                            Times += ",";
                        }
                        Times += value[it].ToString();
                    }
                }
                this.Playlist2TimeString = Times;
            }
        }
        public string Playlist2TimeGTReadOnlyString
        { get { return (GetGlobals_String("Playlist2TimeGTReadOnly")); } set { this.SetGlobals("Playlist2TimeGTReadOnly", value); } }
        private List<bool> Playlist2TimeGTReadOnly
        {
            get
            {
                List<bool> Temp = null;
                string Ids = this.Playlist2TimeGTReadOnlyString;
                string[] IdName = null;
                if (Ids != "")
                {
                    IdName = Ids.Split(',');
                }
                Temp = new List<bool>();
                if (IdName != null)
                {
                    for (int i = 0; i < IdName.Length; i++)
                    {
                        if (IdName[i] != "")
                        {
                            Temp.Add(((IdName[i].ToUpper() == "T") ? true : false));
                        }
                    }
                }
                if (Temp.Count == 0)
                {
                    Temp = null;
                }

                return (Temp);
            }
            set
            {
                string Ids = "";
                if (value != null)
                {
                    for (int it = 0; it < value.Count; it++)
                    {
                        if (Ids != "")
                        {
                            Ids += ",";
                        }
                        Ids += ((value[it]) ? "T" : "F");
                    }
                }
                this.Playlist2TimeGTReadOnlyString = Ids;
            }
        }
        // End time
        // Sound
        public string Playlist2SoundString
        { get { return (GetGlobals_String("Playlist2Sound")); } set { this.SetGlobals("Playlist2Sound", value); } }
        // End Playlist 2
        // End Flexible input.
    }
}

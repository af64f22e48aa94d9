/*
 * Holds one key's binding to a selection and its triad pictures, keeping each real id next to a
 * base id reduced by a per-keyboard offset. Every real-id setter, each constructor and both copy
 * paths end in CalculateBaseIds, so base ids and the keyboard index are always derived from the
 * current real ids and offsets. Only the BaseTriadId setter works the other way, rebuilding the
 * real triad id from a base one. Move and MoveToRepository act on the picture objects held in the
 * triad, rewriting either their paths or their location flag.
 */
using System;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
    public class KeySelectionInfoStep
    {
        /// <summary>
        /// Real ids use -1 for unset. Each offset splits a real id into a base id (the remainder)
        /// and a keyboard index (the quotient), and an offset of zero or less turns the split off.
        /// keyboardIndex has no initializer, so it is 0 until CalculateBaseIds runs.
        /// </summary>
        int realKeyId = -1, baseKeyId = -1, drinkButtonIdKeyboardOffset = -1, keyboardIndex;
        int realSelectionId = -1, baseSelectionId = -1;
        string name = "", description = "";
        int nameId = -1;

        int realTriadId = -1, baseTriadId = -1;
        int drinkTriadIdKeyboardOffset = -1;
        int brandPictureId = -1;
        SelectionTriadFromFileSystem triadPictures;

        /// <summary>
        /// These flags are only stored, copied and printed here. MergeSelectionInfo takes the
        /// selection/triad flag from its source but keeps this step's key flag.
        /// </summary>
        bool readOnly_KeySel = false; 
        bool readOnly_SelTriad = false;

        #region Members

        /// <summary>
        /// Setting the real key id recomputes every base id and the keyboard index, so base values
        /// follow the latest real ids.
        /// </summary>
        public int KeyId 
        { 
            get 
            { 
                return this.realKeyId; 
            } 
            set 
            { 
                this.realKeyId = value;
                this.CalculateBaseIds();
            } 
        }
        /// <summary>
        /// Read-only and derived only in CalculateBaseIds; for example, key 205 with a button
        /// offset of 100 gives 5.
        /// </summary>
        public int BaseKeyId 
        { 
            get 
            { 
                return this.baseKeyId; 
            } 
        }

        public int DrinkButtonIdKeyboardOffset { get { return this.drinkButtonIdKeyboardOffset; } }
        /// <summary>
        /// The real key id divided by the button offset, or 0 with no offset. The BaseTriadId
        /// setter also rewrites it.
        /// </summary>
        public int KeyboardIndex { get { return this.keyboardIndex; } }

        /// <summary>
        /// The base selection id uses the button offset, not the triad offset, so 207 with a button
        /// offset of 100 gives 7.
        /// </summary>
        public int SelectionId 
        { 
            get 
            { 
                return this.realSelectionId; 
            } 
            set 
            { 
                this.realSelectionId = value;
                this.CalculateBaseIds();
            } 
        }

        public int BaseSelectionId 
        { 
            get 
            { 
                return this.baseSelectionId; 
            } 
        }

        public string Name 
        { 
            get 
            {
                return this.name;
            }
            set
            {
                this.name = value; 
            }
        }

        public int NameId
        {
            get
            {
                return this.nameId;
            }
            set
            {
                this.nameId = value;
            }
        }

        public string Description 
        { 
            get 
            {
                return this.description;
            }
            set
            {
                this.description = value; 
            }
        }

        /// <summary>
        /// Prefers the name and falls back to the description only when the name is exactly the
        /// empty string. A null name is not equal to "", so it is returned as null.
        /// </summary>
        public string Text
        {
            get
            {
                if (this.name != "")
                {
                    return this.name;
                }
                else
                {
                    return this.description;
                }
            }
        }

        public int TriadId 
        {
            get
            {
                return this.realTriadId;
            }
            set
            {
                this.realTriadId = value; 
                this.CalculateBaseIds();
            }
        }

        /// <summary>
        /// The setter does not store the value directly. It goes through ToBaseId, which rebuilds
        /// the real triad id on the current keyboard.
        /// </summary>
        public int BaseTriadId 
        {
            get
            {
                return this.baseTriadId;
            }

            set
            {
                this.ToBaseId(value);
            }
        }

        public SelectionTriadFromFileSystem TriadPictures
        {
            get
            {
                return this.triadPictures;
            }
            set
            {
                this.triadPictures = value;
            }
        }

        public int DrinkTriadIdKeyboardOffset { get { return this.drinkTriadIdKeyboardOffset; } }
        public int BrandPictureId { get { return this.brandPictureId; } set { this.brandPictureId = value; } }

        public bool ReadOnly_KeySel { get { return this.readOnly_KeySel; } set { this.readOnly_KeySel = value; } }
        public bool ReadOnly_SelTriad { get { return this.readOnly_SelTriad; } set { this.readOnly_SelTriad = value; } }

        #endregion

        /// <summary>
        /// All ids are -1, both offsets are -1 so no split applies, and there are no pictures.
        /// </summary>
        public KeySelectionInfoStep()
        {
            this.Init_KeySelectionInfo(-1, -1, -1, "", -1, "", -1, -1, null, -1, false, false);
        }
        public KeySelectionInfoStep(int pDrinkButtonIdKeyboardOffset, int pDrinkTriadIdKeyboardOffset)
        {
            this.Init_KeySelectionInfo(-1, pDrinkButtonIdKeyboardOffset, -1, "", -1, "", -1, pDrinkTriadIdKeyboardOffset, null, -1, false, false);
        }

        public KeySelectionInfoStep(int pKeyId, int pDrinkButtonIdKeyboardOffset, int pSelectionId, string pName, int pNameId, string pDescription, int pDrinkTriadIdKeyboardOffset)
        {
            this.Init_KeySelectionInfo(pKeyId, pDrinkButtonIdKeyboardOffset, pSelectionId, pName, pNameId, pDescription, -1, pDrinkTriadIdKeyboardOffset, null, -1, false, false);
        }
        public KeySelectionInfoStep(int pKeyId, int pDrinkButtonIdKeyboardOffset, int pSelectionId, string pName, int pNameId, string pDescription, int pPictureId, int pDrinkTriadIdKeyboardOffset, SelectionTriadFromFileSystem pTriadPictures)
        {
            this.Init_KeySelectionInfo(pKeyId, pDrinkButtonIdKeyboardOffset, pSelectionId, pName, pNameId, pDescription, pPictureId, pDrinkTriadIdKeyboardOffset, pTriadPictures, -1, false, false);
        }

        /// <summary>
        /// The triad id is taken from the pictures' NumericName, so pTriadPictures must not be
        /// null. Key and selection stay -1.
        /// </summary>
        public KeySelectionInfoStep(int pDrinkButtonIdKeyboardOffset, int pDrinkTriadIdKeyboardOffset, SelectionTriadFromFileSystem pTriadPictures)
        {
            this.Init_KeySelectionInfo(-1, pDrinkButtonIdKeyboardOffset, -1, "", -1, "", pTriadPictures.NumericName, pDrinkTriadIdKeyboardOffset, pTriadPictures, -1, false, false);
        }

        public KeySelectionInfoStep(int pDrinkButtonIdKeyboardOffset, int pDrinkTriadIdKeyboardOffset, SelectionTriadFromFileSystem pTriadPictures, int pBrandPictureId)
        {
            this.Init_KeySelectionInfo(-1, pDrinkButtonIdKeyboardOffset, -1, "", -1, "", pTriadPictures.NumericName, pDrinkTriadIdKeyboardOffset, pTriadPictures, pBrandPictureId, false, false);
        }

        /// <summary>
        /// Shared by the constructors and by the null branches of copy and merge. It assigns every
        /// stored field and derives base ids last, because they depend on both the real ids and the
        /// offsets set above.
        /// </summary>
        private void Init_KeySelectionInfo(int pKeyId, int pDrinkButtonIdKeyboardOffset, int pSelectionId, string pName, int pNameId, string pDescription, int pPictureId, int pDrinkTriadIdKeyboardOffset, SelectionTriadFromFileSystem pTriadPictures, int pBrandPictureId, bool pReadOnly_KeySel, bool pReadOnly_SelTriad)
        {
            this.realKeyId = pKeyId;
            this.drinkButtonIdKeyboardOffset = pDrinkButtonIdKeyboardOffset;

            this.realSelectionId = pSelectionId;
            this.name = pName;
            this.nameId = pNameId;
            this.description = pDescription;

            this.realTriadId = pPictureId;
            this.triadPictures = pTriadPictures;
            this.drinkTriadIdKeyboardOffset = pDrinkTriadIdKeyboardOffset;
            this.brandPictureId = pBrandPictureId;

            this.readOnly_KeySel = pReadOnly_KeySel;
            this.readOnly_SelTriad = pReadOnly_SelTriad;

            this.CalculateBaseIds();
        }

        /// <summary>
        /// Copies through the public getters, then recomputes the base ids and keyboard index
        /// instead of copying them. A null source gives the same defaults as the parameterless
        /// constructor.
        /// </summary>
        public KeySelectionInfoStep(KeySelectionInfoStep pCopy)
        {
            if (pCopy != null)
            {
                this.realKeyId = pCopy.KeyId;
                this.drinkButtonIdKeyboardOffset = pCopy.DrinkButtonIdKeyboardOffset;

                this.realSelectionId = pCopy.SelectionId;
                this.name = pCopy.Name;
                this.nameId = pCopy.NameId;
                this.description = pCopy.Description;

                this.realTriadId = pCopy.TriadId;
                this.triadPictures = pCopy.TriadPictures;
                this.drinkTriadIdKeyboardOffset = pCopy.DrinkTriadIdKeyboardOffset;
                this.brandPictureId = pCopy.BrandPictureId;

                this.readOnly_KeySel = pCopy.ReadOnly_KeySel;
                this.readOnly_SelTriad = pCopy.ReadOnly_SelTriad;

                this.CalculateBaseIds();
            }
            else
            {
                this.Init_KeySelectionInfo(-1, -1, -1, "", -1, "", -1, -1, null, -1, false, false);
            }
        }

        /// <summary>
        /// Takes selection, name, picture and brand data from pCopy but keeps this step's key id,
        /// both offsets and the key read-only flag. The copied base ids are then replaced by
        /// CalculateBaseIds using this step's offsets. A null pCopy resets every field, key and
        /// offsets included.
        /// </summary>
        public void MergeSelectionInfo(KeySelectionInfoStep pCopy)
        {
            if (pCopy != null)
            {
                this.realSelectionId = pCopy.SelectionId;
                this.baseSelectionId = pCopy.BaseSelectionId;
                this.name = pCopy.Name;
                this.nameId = pCopy.NameId;
                this.description = pCopy.Description;

                this.realTriadId = pCopy.TriadId;
                this.baseTriadId = pCopy.BaseTriadId;
                this.triadPictures = pCopy.TriadPictures;
                this.brandPictureId = pCopy.BrandPictureId;

                this.readOnly_SelTriad = pCopy.ReadOnly_SelTriad;

                this.CalculateBaseIds();
            }
            else
            {
                this.Init_KeySelectionInfo(-1, -1, -1, "", -1, "", -1, -1, null, -1, false, false);
            }
        }

        /// <summary>
        /// With a button offset of 100, key 205 gives base 5 and keyboard index 2, and selection
        /// 207 gives base 7; with a triad offset of 50, triad 123 gives base 23. The C# remainder
        /// keeps its sign, so an unset -1 stays -1 with index 0. The keyboard index comes from the
        /// key id only.
        /// </summary>
        private void CalculateBaseIds()
        {
            if (this.drinkButtonIdKeyboardOffset > 0)
            {
                this.baseKeyId = this.realKeyId % this.drinkButtonIdKeyboardOffset;
                this.baseSelectionId = this.realSelectionId % this.drinkButtonIdKeyboardOffset;
                this.keyboardIndex = this.realKeyId / this.drinkButtonIdKeyboardOffset;
            }
            else
            {
                this.baseKeyId = this.realKeyId;
                this.baseSelectionId = this.realSelectionId;
                this.keyboardIndex = 0;
            }

            if (this.drinkTriadIdKeyboardOffset > 0)
            {
                this.baseTriadId = this.realTriadId % this.drinkTriadIdKeyboardOffset;
            }
            else
            {
                this.baseTriadId = this.realTriadId;
            }
        }

        /// <summary>
        /// Reduces pId and places it on the current keyboard: with triad offset 50, keyboard index
        /// 2 and pId 130, the base is 30 and the real id is 30 + 100 = 130. The index is then
        /// recomputed from the real triad id using the triad offset, and base key and selection ids
        /// are untouched. Without an offset, pId becomes both ids and the index becomes 0.
        /// </summary>
        private void ToBaseId(int pId)
        {
            if (this.drinkTriadIdKeyboardOffset > 0)
            {
                this.baseTriadId = pId % this.drinkTriadIdKeyboardOffset;
                this.realTriadId = this.baseTriadId + (this.drinkTriadIdKeyboardOffset * this.keyboardIndex);
                this.keyboardIndex = this.realTriadId / this.drinkTriadIdKeyboardOffset;
            }
            else
            {
                this.baseTriadId = pId;
                this.realTriadId = pId;
                this.keyboardIndex = 0;
            }
        }

        /// <summary>
        /// Produces two lines, for example "KEY: 205(5) RO", then " SELECTION: 207 - Water,
        /// pictures: 123(23)". Each value in parentheses is the base id, and RO marks a set
        /// read-only flag.
        /// </summary>
        public override string ToString()
        {
            string ret = "";

            ret += "KEY: " + this.realKeyId.ToString() + "(" + this.baseKeyId.ToString() + ")" + (this.readOnly_KeySel == true ? " RO" : "");
            ret += System.Environment.NewLine;
            ret += " SELECTION: " + this.realSelectionId.ToString() + (this.readOnly_SelTriad == true ? " RO" : "") + " - " + this.Text + ", pictures: " + this.realTriadId.ToString() + "(" + this.baseTriadId.ToString() + ")";
            return ret;
        }

        /// <summary>
        /// A picture located in the repository gets pNewReporitory as its path, and any other
        /// location gets pNewUnpacked. Absent pictures or an absent triad are skipped and the
        /// method still returns Ok. An exception is logged and its code returned.
        /// </summary>
        public RetCodes Move(string pNewReporitory, string pNewUnpacked)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (this.triadPictures != null)
                {
                    if (this.triadPictures.EnabledPicture != null)
                    {
                        if (this.triadPictures.EnabledPicture.Location == MediaLocation.Repository)
                        {
                            this.triadPictures.EnabledPicture.Path = pNewReporitory;
                        }
                        else
                        {
                            this.triadPictures.EnabledPicture.Path = pNewUnpacked;
                        }
                    }

                    if (this.triadPictures.DisabledPicture != null)
                    {
                        if (this.triadPictures.DisabledPicture.Location == MediaLocation.Repository)
                        {
                            this.triadPictures.DisabledPicture.Path = pNewReporitory;
                        }
                        else
                        {
                            this.triadPictures.DisabledPicture.Path = pNewUnpacked;
                        }
                    }

                    if (this.triadPictures.DispensingPicture != null)
                    {
                        if (this.triadPictures.DispensingPicture.Location == MediaLocation.Repository)
                        {
                            this.triadPictures.DispensingPicture.Path = pNewReporitory;
                        }
                        else
                        {
                            this.triadPictures.DispensingPicture.Path = pNewUnpacked;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Only changes each present picture's location to the repository and leaves paths alone,
        /// so a later Move gives all of them the repository path.
        /// </summary>
        public RetCodes MoveToRepository()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (this.triadPictures != null)
                {
                    if (this.triadPictures.EnabledPicture != null)
                    {
                        this.triadPictures.EnabledPicture.Location = MediaLocation.Repository;
                    }

                    if (this.triadPictures.DisabledPicture != null)
                    {
                        this.triadPictures.DisabledPicture.Location = MediaLocation.Repository;
                    }

                    if (this.triadPictures.DispensingPicture != null)
                    {
                        this.triadPictures.DispensingPicture.Location = MediaLocation.Repository;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
    }
}

/*
 * Holds promotion time bands for XML serialization. Each band is an id, a start and an end time as
 * hour and minute numbers, and seven weekday flags, all written as attributes of a TimeBand
 * element. XmlPromotions_TimeBands is the TimeBands root, which holds the bands as repeated
 * TimeBand elements and manages them by id. It hands out the lowest unused id from 0 to 99, adds,
 * replaces, removes and sorts bands, and finds a band's position from its id. A band renders
 * itself as a localized display line and as an indented debug line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using GigaTouch.GTGlobal;
using GigaTouch.Localization;

namespace GigaTouch.XmlConversion.Promotions
{
    public class XmlPromotions_TimeBand
    {
        // -------------------
        //  ATTRIBUTI PRIVATI
        // -------------------

        private int id = -1;
        /// <summary>
        /// No setter or constructor checks the ranges or that the end comes after the start; values
        /// are stored as given.
        /// </summary>
        private int startHour = 0;
        private int startMinutes = 0;
        private int endHour = 0;
        private int endMinutes = 0;
        /// <summary>
        /// One flag per weekday; a band with all seven false lists no days in either text form.
        /// </summary>
        private bool monday = false;
        private bool tuesday = false;
        private bool wednesday = false;
        private bool thursday = false;
        private bool friday = false;
        private bool saturday = false;
        private bool sunday = false;


        // --------------------------
        // PROPRIETA' DA INTERFACCIA
        // --------------------------

        [XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        [XmlAttribute("StartHour")]
        public int StartHour
        {
            get { return startHour; }
            set { startHour = value; }
        }

        [XmlAttribute("StartMinutes")]
        public int StartMinutes
        {
            get { return startMinutes; }
            set { startMinutes = value; }
        }

        [XmlAttribute("EndHour")]
        public int EndHour
        {
            get { return endHour; }
            set { endHour = value; }
        }

        [XmlAttribute("EndMinutes")]
        public int EndMinutes
        {
            get { return endMinutes; }
            set { endMinutes = value; }
        }

        [XmlAttribute("Monday")]
        public bool Monday
        {
            get { return monday; }
            set { monday = value; }
        }

        [XmlAttribute("Tuesday")]
        public bool Tuesday
        {
            get { return tuesday; }
            set { tuesday = value; }
        }

        [XmlAttribute("Wednesday")]
        public bool Wednesday
        {
            get { return wednesday; }
            set { wednesday = value; }
        }

        [XmlAttribute("Thursday")]
        public bool Thursday
        {
            get { return thursday; }
            set { thursday = value; }
        }

        [XmlAttribute("Friday")]
        public bool Friday
        {
            get { return friday; }
            set { friday = value; }
        }

        [XmlAttribute("Saturday")]
        public bool Saturday
        {
            get { return saturday; }
            set { saturday = value; }
        }

        [XmlAttribute("Sunday")]
        public bool Sunday
        {
            get { return sunday; }
            set { sunday = value; }
        }

        /// <summary>
        /// Built for display and not written to XML. The "00" format pads single digits, and the
        /// space always added before the Monday test puts two spaces before the first listed day.
        /// For example, id 3 from 8:30 to 12:00 on Monday and Friday gives [3] 08:30 ~ 12:00
        /// Monday Friday, with the day names taken from LocalizationManager.
        /// </summary>
        [XmlIgnore]
        public string LocalizedString
        {
            get
            {
                string strOut = "";

                strOut = "[" + id.ToString() + "]";
                strOut += " " + startHour.ToString("00") + ":" + startMinutes.ToString("00") + " ~ " + endHour.ToString("00") + ":" + endMinutes.ToString("00");
                strOut += " " + (monday ? " " + LocalizationManager.GetString("Monday") :  "");
                strOut += (tuesday ? " " + LocalizationManager.GetString("Tuesday") : "");
                strOut += (wednesday ? " " + LocalizationManager.GetString("Wednesday") : "");
                strOut += (thursday ? " " + LocalizationManager.GetString("Thursday") : "");
                strOut += (friday ? " " + LocalizationManager.GetString("Friday") : "");
                strOut += (saturday ? " " + LocalizationManager.GetString("Saturday") : "");
                strOut += (sunday ? " " + LocalizationManager.GetString("Sunday") : "");

                return (strOut);
            }
        }


        // ---------------
        // COSTRUTTORI
        // ---------------

        public XmlPromotions_TimeBand()
        {
            // Id -1 lies outside the 0 to 99 range that GetFreeId hands out, and RemoveTimeBand
            // refuses it.
            Init_Promotions_TimeBand(-1, 0, 0, 0 ,0 , false, false, false, false, false, false, false);
        }

        public XmlPromotions_TimeBand(int pId)
        {
            Init_Promotions_TimeBand(pId, 0, 0, 0, 0, false, false, false, false, false, false, false);
        }

        public XmlPromotions_TimeBand(
            int pId, 
            int pStartHour, 
            int pStartMinutes, 
            int pEndHour, 
            int pEndMinutes, 
            bool pMonday, 
            bool pTuesday, 
            bool pWednesday, 
            bool pThursday, 
            bool pFriday, 
            bool pSaturday, 
            bool pSunday)
        {
            Init_Promotions_TimeBand(
                pId, 
                pStartHour, 
                pStartMinutes, 
                pEndHour, 
                pEndMinutes, 
                pMonday, 
                pTuesday, 
                pWednesday, 
                pThursday, 
                pFriday, 
                pSaturday, 
                pSunday);
        }

        /// <summary>
        /// The single place that fills every field. All the non-copy constructors use it, as does
        /// the copy constructor for a null source.
        /// </summary>
        private void Init_Promotions_TimeBand(
            int pId, 
            int pStartHour, 
            int pStartMinutes, 
            int pEndHour, 
            int pEndMinutes, 
            bool pMonday, 
            bool pTuesday, 
            bool pWednesday, 
            bool pThursday, 
            bool pFriday, 
            bool pSaturday, 
            bool pSunday)
        {
            id = pId;
            startHour = pStartHour;
            startMinutes = pStartMinutes;
            endHour = pEndHour;
            endMinutes = pEndMinutes;
            monday = pMonday;
            tuesday = pTuesday;
            wednesday = pWednesday;
            thursday = pThursday;
            friday = pFriday;
            saturday = pSaturday;
            sunday = pSunday;
        }

        /// <summary>
        /// Copies each value field, so the new band is independent of pCopy; a null source gives
        /// the same defaults as the parameterless constructor.
        /// </summary>
        public XmlPromotions_TimeBand(XmlPromotions_TimeBand pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                startHour = pCopy.StartHour;
                startMinutes = pCopy.StartMinutes;
                endHour = pCopy.EndHour;
                endMinutes = pCopy.EndMinutes;
                monday = pCopy.Monday;
                tuesday = pCopy.Tuesday;
                wednesday = pCopy.Wednesday;
                thursday = pCopy.Thursday;
                friday = pCopy.Friday;
                saturday = pCopy.Saturday;
                sunday = pCopy.Sunday;
            }
            else
            {
                Init_Promotions_TimeBand(-1, 0, 0, 0, 0, false, false, false, false, false, false, false);
            }
        }


        // -------------------------
        // METODI PUBBLICI DI CLASSE
        // -------------------------

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Debug form that starts on a new line, is indented by AddTab(tabLevel) and uses lowercase
        /// English day names. For example: TimeBand: Id=3, a tab, Start=08:30, a tab, End=12:00
        /// monday friday.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string strOut = "";

            strOut = Environment.NewLine + StringManager.AddTab(tabLevel) + "TimeBand: Id=" + id.ToString()
            + "\t" + "Start=" + startHour.ToString("00") + ":" + startMinutes.ToString("00")
            + "\t" + "End=" + endHour.ToString("00") + ":" + endMinutes.ToString("00")
            + (monday ? " monday" : "")
            + (tuesday ? " tuesday" : "")
            + (wednesday ? " wednesday" : "")
            + (thursday ? " thursday" : "")
            + (friday ? " friday" : "")
            + (saturday ? " saturday" : "")
            + (sunday ? " sunday" : "");

            return (strOut);
        }
    }

    [XmlRoot("TimeBands")]
    public class XmlPromotions_TimeBands
    {
        // -------------------
        //  ATTRIBUTI PRIVATI
        // -------------------

        List<XmlPromotions_TimeBand> timeBands;


        // --------------------------
        // PROPRIETA' DA INTERFACCIA
        // --------------------------

        [XmlElement("TimeBand")]
        public List<XmlPromotions_TimeBand> TimeBands
        {
            get { return (timeBands); }
            // Stores the caller's list itself, not a copy, and turns null into an empty list, so
            // the field is not null after this setter.
            set 
            { 
                if (value != null)
                    timeBands = value;
                else
                    timeBands = new List<XmlPromotions_TimeBand>();
            }
        }

        /// <summary>
        /// Collects every band's id and passes them to GetFreeId, so the result is the lowest
        /// number from 0 to 99 not yet used, or -1 when all 100 are taken.
        /// </summary>
        [XmlIgnore]
        public int FreeId
        {
            get
            {
                List<int> usedIds = new List<int>();

                if (timeBands != null)
                {
                    for (int i = 0; i < timeBands.Count; i++)
                    {
                        usedIds.Add(timeBands[i].Id);
                    }
                }
                return (GetFreeId(usedIds));
            }
        }


        // ---------------
        // COSTRUTTORI
        // ---------------

        public XmlPromotions_TimeBands()
        {
            Init_Promotions_TimeBands(null);
        }

        public XmlPromotions_TimeBands(List<XmlPromotions_TimeBand> pTimeBands)
        {
            Init_Promotions_TimeBands(pTimeBands);
        }

        /// <summary>
        /// A non-null list is copied into a new list that holds the same band objects. Adding to or
        /// removing from either list leaves the other unchanged, but a change to a band shows
        /// through both.
        /// </summary>
        private void Init_Promotions_TimeBands(List<XmlPromotions_TimeBand> pTimeBands)
        {
            if (pTimeBands != null)
                timeBands = new List<XmlPromotions_TimeBand>(pTimeBands);
            else
                timeBands = new List<XmlPromotions_TimeBand>();
        }

        /// <summary>
        /// Unlike the list constructor, this takes pCopy's list itself, so both collections share
        /// one list and any add, remove or sort shows in both.
        /// </summary>
        public XmlPromotions_TimeBands(XmlPromotions_TimeBands pCopy)
        {
            if (pCopy != null)
            {
                if (pCopy.TimeBands != null)
                    timeBands = pCopy.TimeBands;
                else
                    timeBands = new List<XmlPromotions_TimeBand>();
            }
            else
            {
                Init_Promotions_TimeBands(null);
            }
        }


        // -------------------------
        // METODI PUBBLICI DI CLASSE
        // -------------------------

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Writes the header TimeBands: followed by each band one tab level deeper. Each band's own
        /// text already begins with a newline, so an empty line separates the bands.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string strOut = "";

            strOut = "TimeBands:";
            if (timeBands != null)
            {
                for (int i = 0; i < timeBands.Count; i++)
                {
                    strOut += Environment.NewLine + timeBands[i].ToString(tabLevel + 1);
                }
            }

            return (strOut);
        }

        /// <summary>
        /// Starts from the 100 candidates 0 to 99, removes each used id found among them, and
        /// returns the first one left. For example, used ids 0, 1 and 3 leave 2, 4, 5 and so on,
        /// giving 2. Ids outside 0 to 99, such as -1, remove nothing; a repeated id removes only
        /// once; a null list gives 0; and when all 100 are used the result is -1.
        /// </summary>
        public int GetFreeId(List<int> pUsedIds)
        {
            int freeId = -1;
            int index = -1;

            // inserisco tutti i numeri possibili in una lista
            List<int> ids = new List<int>();
            for (int i = 0; i < 100; i++)
            {
                ids.Add(i);
            }

            if (pUsedIds != null)
            {
                // tolgo dalla lista tutti i numeri usati
                for (int i = 0; i < pUsedIds.Count; i++)
                {
                    index = ids.FindIndex(id => id == pUsedIds[i]);
                    if (index != -1)
                        ids.RemoveAt(index);
                }
            }

            if ((ids != null) && (ids.Count > 0))
            {                
                // prendo il primo numero libero
                freeId = ids[0];
            }

            return (freeId);
        }

        /// <summary>
        /// Position of the first band with that id, or -1 when none matches or the list is null.
        /// </summary>
        public int GetIndex(int pId)
        {
            int index = -1;

            if (timeBands != null)
            {
                // cerco nella lista XmlPromotions_TimeBands l'entry con id passato in input
                index = timeBands.FindIndex( (XmlPromotions_TimeBand p) => p.Id == pId);
            }

            return (index);
        }


        /// <summary>
        /// Adds an empty band with the given id only when no band has it yet; a duplicate id leaves
        /// the list unchanged and still returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddTimeBand(int pId)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // controllo se l'elemento è già presente
                if (timeBands.FindIndex(m => m.Id == pId) == -1)
                {
                    timeBands.Add(new XmlPromotions_TimeBand(pId));
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return (retCode);
        }

        /// <summary>
        /// Matches by Id. A found band is replaced by a copy of pTimeBand. With pCreateIfNotFound,
        /// a missing one is appended as the caller's own object, so later changes by the caller
        /// show in the list. Without it, a missing id gives PromotionNotFound. A null pTimeBand
        /// changes nothing and returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetTimeBand(XmlPromotions_TimeBand pTimeBand, bool pCreateIfNotFound)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int index = -1;

            try
            {
                if (pTimeBand != null)
                {
                    // cerco nella lista XmlPromotions_TimeBands l'entry con id passato in input
                    index = timeBands.FindIndex(m => m.Id == pTimeBand.Id);
                    if (index != -1)
                    {
                        // elemento trovato => lo sostituisco
                        timeBands[index] = new XmlPromotions_TimeBand(pTimeBand);
                    }
                    else
                    {
                        // elemento non trovato
                        if (pCreateIfNotFound == true)
                        {
                            timeBands.Add(pTimeBand);
                        }
                        else
                        {
                            retCode = GigaTouchGlobal.RetCodes.PromotionNotFound;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return (retCode);
        }

        /// <summary>
        /// Replaces the list with a new one holding the same band objects; null is ignored and
        /// still returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetTimeBands(List<XmlPromotions_TimeBand> pTimeBands)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pTimeBands != null)
                {
                    timeBands = new List<XmlPromotions_TimeBand>(pTimeBands);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return (retCode);
        }

        /// <summary>
        /// Starts from Fail, so both id -1, which is never looked up, and an id with no band return
        /// Fail; only the first band with a matching id is removed.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveTimeBand(int pId)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            int index = -1;

            try
            {
                if (pId != -1)
                {
                    // cerco nella lista XmlPromotions_TimeBands l'entry con id passato in input
                    index = GetIndex(pId);
                }
                if (index != -1)
                {
                    timeBands.RemoveAt(index);
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }

        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Orders bands by ascending Id. Comparing instead of subtracting keeps extreme ids
                // from overflowing, and bands with equal ids may change their relative order
                // because List.Sort is not stable.
                timeBands.Sort(
                    (a, b) => (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1))
                );
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return (retCode);
        }

    }
}

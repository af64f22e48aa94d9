/*
 * Keeps the list of machine entries plus MaxIdSpan, the number of picture ids each machine may
 * use, serialized as repeated "Machine" elements and a "MaxIdSpan" attribute. Every lookup goes
 * through GetIndex, which finds the first entry whose MachineType equals the requested type. The
 * get, set, create and remove methods then read, replace, add or delete at that index. Apart from
 * the single-argument GetMachine, these methods report results as GigaTouchGlobal.RetCodes and
 * turn caught exceptions into codes through WriteException rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GigaTouch.DatabaseGT
{
    public class XmlDatabaseGT_Machines
    {
        #region Members

        /// <summary>
        /// Width of each machine's picture id range, added to PicturesBaseOffset in LoadPictures.
        /// The parameterless constructor sets 50000, and the copy constructor sets 10000 when given
        /// a null source.
        /// </summary>
        private int maxIdSpan;
        List<XmlDatabaseGT_Machine> machines;
        #endregion

        #region Properties

        /// <summary>
        /// A null assignment becomes an empty list; any other list is stored as the same instance,
        /// not copied.
        /// </summary>
        [XmlElement("Machine")]
        public List<XmlDatabaseGT_Machine> Machines
        {
            get { return machines; }
            set
            {
                if (value != null)
                    machines = value;
                else
                    machines = new List<XmlDatabaseGT_Machine>();
            }
        }

        [XmlAttribute("MaxIdSpan")]
        public int MaxIdSpan
        {
            get { return maxIdSpan; }
            set { maxIdSpan = value; }
        }
        #endregion

        #region Init

        public XmlDatabaseGT_Machines()
        {
            Init_DatabaseGT_Machines(50000, null);
        }

        public XmlDatabaseGT_Machines(int pMaxIdSpan, List<XmlDatabaseGT_Machine> pMachines)
        {
            Init_DatabaseGT_Machines(pMaxIdSpan, pMachines);
        }

        /// <summary>
        /// Public, so it can also reset an existing object. The given list is kept by reference,
        /// and null becomes a new empty list.
        /// </summary>
        public void Init_DatabaseGT_Machines(int pMaxIdSpan, List<XmlDatabaseGT_Machine> pMachines)
        {
            maxIdSpan = pMaxIdSpan;
            if (pMachines != null)
                machines = pMachines;
            else
                machines = new List<XmlDatabaseGT_Machine>();
        }

        /// <summary>
        /// Takes the same list instance as the source instead of copying its entries, so adding,
        /// replacing or removing machines through either object is seen by both.
        /// </summary>
        public XmlDatabaseGT_Machines(XmlDatabaseGT_Machines pCopy)
        {
            if (pCopy != null)
            {
                maxIdSpan = pCopy.MaxIdSpan;
                if (pCopy.Machines != null)
                    machines = pCopy.Machines;
                else
                    machines = new List<XmlDatabaseGT_Machine>();
            }
            else
            {
                Init_DatabaseGT_Machines(10000, null);
            }
        }
        #endregion

        #region public override string ToString()

        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            string sRet = "";

            sRet = "Machines:";
            if (machines != null)
            {
                for (int i =0; i < machines.Count; i++)
                {
                    sRet += Environment.NewLine + machines[i].ToString(tabLevel + 1);
                }
            }

            return sRet;
        }
        #endregion
        
        #region public RetCodes GetIndex(string pType, out int pIndex)

        /// <summary>
        /// Sets pIndex to the position of the first machine whose MachineType equals pType. When
        /// none matches, pIndex is -1 and the result is MachineNotFound. With duplicate types, only
        /// the first entry is ever found.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetIndex(string pType, out int pIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pIndex = -1;

            try
            {
                pIndex = machines.FindIndex(delegate(XmlDatabaseGT_Machine m) { return m.MachineType == pType; });
                if (pIndex == -1)
                    retCode = GigaTouchGlobal.RetCodes.MachineNotFound;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion

        #region public XmlDatabaseGT_Machine GetMachine(string pType) 

        /// <summary>
        /// Returns the stored instance itself, not a copy, so edits to it change the list directly.
        /// Returns null when the type is missing or the lookup fails.
        /// </summary>
        public XmlDatabaseGT_Machine GetMachine(string pType)
        {
            XmlDatabaseGT_Machine retCode = null;
            int i = -1;
            retCode = null;

            try
            {
                if (GetIndex(pType, out i) == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (i != -1)
                        retCode = machines[i];
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion

        #region public GigaTouchGlobal.RetCodes GetMachine(string pType, out XmlDatabaseGT_Machine pMachine)
        
        /// <summary>
        /// Same lookup as the single-argument overload, but also passes on GetIndex's return code,
        /// for example MachineNotFound for an unknown type.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetMachine(string pType, out XmlDatabaseGT_Machine pMachine)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int i = -1;
            pMachine = null;

            try
            {
                retCode = GetIndex(pType, out i);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (i != -1)
                        pMachine = machines[i];
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion

        #region public GigaTouchGlobal.RetCodes SetMachine(XmlDatabaseGT_Machine pMachine)

        /// <summary>
        /// Replaces the entry with the same MachineType by a copy of pMachine. It never adds an
        /// entry, so an unknown type returns MachineNotFound, and a null argument also returns
        /// MachineNotFound.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetMachine(XmlDatabaseGT_Machine pMachine)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int i = -1;

            try
            {
                if (pMachine != null)
                {
                    retCode = GetIndex(pMachine.MachineType, out i);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (i != -1)
                            machines[i] = new XmlDatabaseGT_Machine(pMachine);
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.MachineNotFound;
                }

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion

        #region public GigaTouchGlobal.RetCodes CreateMachine(string pType)

        /// <summary>
        /// Adds a default machine of this type when none exists. When one does exist, it is
        /// overwritten with defaults (offset 0, empty folder, sizes 200) and its earlier settings
        /// are discarded. Either way the result is Ok unless an exception occurs.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateMachine(string pType)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int i = -1;

            try
            {
                retCode = GetIndex(pType, out i);
                // GetIndex's MachineNotFound is the expected case here and is reset to Ok after
                // the new entry is added.
                if ((retCode != GigaTouchGlobal.RetCodes.Ok) || (i == -1))
                {
                    machines.Add(new XmlDatabaseGT_Machine(pType));
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                {
                    machines[i] = new XmlDatabaseGT_Machine(pType);
                }

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion

        #region public GigaTouchGlobal.RetCodes RemoveMachine(string pType)

        /// <summary>
        /// Removes only the first machine of this type. An unknown type returns MachineNotFound and
        /// leaves the list untouched.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveMachine(string pType)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int i = -1;

            try
            {
                retCode = GetIndex(pType, out i);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (i != -1)
                        machines.RemoveAt(i);
                }

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion

    }
}

/*
 * Holds the texts of one dialog as five string attributes: instructions, two option labels, and
 * positive and negative answers. Every field starts as an empty string, and the constructors only
 * choose which fields get caller text. AppConfigurationXml keeps three of these, one for each
 * dialog.
 */
using System;
using System.Xml.Serialization;

namespace AUpdaterCommon
{
    public class FormMessages
    {
        //---------------- public Attributes

        [XmlAttribute("Instructions")]
        public String Instructions
        {
            get { return instructions; }
            set { instructions = value; }
        }

        /// <summary>
        /// Stored under its own attribute, separate from the Positive answer below.
        /// </summary>
        [XmlAttribute("Option_Positive")]
        public String Option_Positive
        {
            get { return option_Positive; }
            set { option_Positive = value; }
        }

        [XmlAttribute("Option_Negative")]
        public String Option_Negative
        {
            get { return option_Negative; }
            set { option_Negative = value; }
        }

        [XmlAttribute("Positive")]
        public String Positive
        {
            get { return positive; }
            set { positive = value; }
        }

        [XmlAttribute("Negative")]
        public String Negative
        {
            get { return negative; }
            set { negative = value; }
        }

        //---------------- private Attributes - not exposed
        private String instructions = "";
        private String option_Positive = "";
        private String option_Negative = "";
        private String positive = "";
        private String negative = "";

        //---------------- Constructors
        public FormMessages()
        {
            Init_FormMessages("", "", "", "", "");
        }

        /// <summary>
        /// The three-argument form leaves both option labels empty. For example, ("Install now?",
        /// "Yes", "No") fills Instructions, Positive and Negative only.
        /// </summary>
        public FormMessages(String pInstructions, String pPositive, String pNegative)
        {
            Init_FormMessages(pInstructions, "", "", pPositive, pNegative);
        }

        public FormMessages(String pInstructions, String pOption_Positive, String pOption_Negative, String pPositive, String pNegative)
        {
            Init_FormMessages(pInstructions, pOption_Positive, pOption_Negative, pPositive, pNegative);
        }

        /// <summary>
        /// Assigns the arguments as given. A null argument is kept, and its attribute is then left
        /// out of the XML.
        /// </summary>
        private void Init_FormMessages(String pInstructions, String pOption_Positive, String pOption_Negative, String pPositive, String pNegative)
        {
            instructions = pInstructions;
            option_Positive = pOption_Positive;
            option_Negative = pOption_Negative;
            positive = pPositive;
            negative = pNegative;
        }
    }
}

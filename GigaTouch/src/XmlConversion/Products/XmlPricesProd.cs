/*
 * Keeps a price list in memory and moves it to and from one XML file through XmlSerializer, while
 * tracking a lifecycle status and three flags. The usual call order is Open (checks the folder and
 * name and sets the opened flag), then Load (deserializes and sets the loaded flag), then
 * SetEdited after changes, then Save (sorts and serializes if edited or forced), then Close.
 * IsValidSyntax and IsValidSchema check the file on disk through the checker objects they are
 * given, and SetReady moves the status to Ready only at the end of a load flow. The file is always
 * addressed as the folder joined to fileName with a backslash.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using GigaTouch;
using GigaTouch.GTGlobal;
using GigaTouch.Editors;

namespace GigaTouch.XmlConversion.Products {
   public class XmlPricesProd {

      /// <summary>
      /// Bare file name without a folder; Open, Serialize and Deserialize join it to the folder
      /// they receive with a backslash.
      /// </summary>
      private string fileName="";

      private GigaTouchGlobal.XmlStatus status=GigaTouchGlobal.XmlStatus.Closed;



      /// <summary>
      /// The price collection that GetPrice, SetPrice, Sort, Serialize and Deserialize all act on.
      /// </summary>
      private XmlProducts_Prices prices;

      /// <summary>
      /// Built in the constructor, set to null by Close, and rebuilt on demand by Serialize and
      /// Deserialize, so a failed construction or a Close does not stop later reads or writes.
      /// </summary>
      private XmlSerializer ser;



      /// <summary>
      /// Set by a successful Open and required by Load.
      /// </summary>
      private bool statusOpened;

      /// <summary>
      /// Set by a successful Load and required by Save (unless forced), SetReady and SetEdited.
      /// </summary>
      private bool statusLoaded;

      /// <summary>
      /// Set through SetEdited and cleared by a successful Save or by Close.
      /// </summary>
      private bool statusEdited;

      /// <summary>
      /// Updated by Deserialize from the XML declaration of the loaded file; Serialize always
      /// writes UTF-8 whatever this holds.
      /// </summary>
      private Encoding encoding=Encoding.Default;



      #region definizione di proprietà
      public XmlProducts_Prices Prices {
         // The setter stores a new XmlProducts_Prices built from the given value instead of
         // keeping the given reference.
         set { prices=new XmlProducts_Prices(value); }
         get { return prices; }
      }



      public GigaTouchGlobal.XmlStatus Status {
         get { return status; }
      }



      public Encoding Encoding {
         get { return encoding; }
      }



      public bool IsEdited {
         get { return statusEdited;  }
      }
      #endregion definizione di proprietà



      #region Constructors
      public XmlPricesProd() {
         Init_XmlPricesProd("PricesProd.xml",null);
      }


      public XmlPricesProd(string pFileName) {
         Init_XmlPricesProd(pFileName,null);
      }


      public XmlPricesProd(XmlProducts_Prices pPrices) {
         Init_XmlPricesProd("PricesProd.xml",pPrices);
      }


      /// <summary>
      /// Shared by the constructors: with a null pPrices it starts an empty collection. If the
      /// serializer cannot be built, the exception is logged, ser stays null, and the status still
      /// ends at Created.
      /// </summary>
      private void Init_XmlPricesProd(string pFileName,XmlProducts_Prices pPrices) {
         status=GigaTouchGlobal.XmlStatus.Creating;
         fileName=pFileName;
         if(pPrices!=null) prices=pPrices;
         else prices=new XmlProducts_Prices();
         try
         { ser=new XmlSerializer(typeof(XmlProducts_Prices)); }
         catch(Exception e)
         { GigaTouchGlobal.WriteException(e); }
         status=GigaTouchGlobal.XmlStatus.Created;
      }


      /// <summary>
      /// Takes the Prices reference of pCopy, so both objects work on the same collection; the
      /// flags and encoding start at their defaults, and ser stays null until Serialize or
      /// Deserialize rebuilds it. A null pCopy falls back to the default file name and an empty
      /// list.
      /// </summary>
      public XmlPricesProd(XmlPricesProd pCopy) {
         status=GigaTouchGlobal.XmlStatus.Creating;
         if(pCopy!=null) {
            if(pCopy.Prices!=null)
               prices=pCopy.Prices;
            else
               prices=new XmlProducts_Prices();
            fileName=pCopy.fileName;
            status=GigaTouchGlobal.XmlStatus.Created;
         }
         else
            Init_XmlPricesProd("PricesProd.xml",null);
      }
      #endregion Constructors



      #region ToString - Scrive tutti gli elementi di un XmlPricesProd in formato stringa
      public override string ToString() {
         return ToString(0);
      }


      /// <summary>
      /// Returns an empty string when there is no collection; otherwise the collection's text is
      /// indented one level deeper than tabLevel.
      /// </summary>
      public string ToString(int tabLevel) {
         string lines="";
         if(prices!=null)
            lines+=prices.ToString(tabLevel+1);
         return lines;
      }
      #endregion ToString - Scrive tutti gli elementi di un XmlPricesProd in formato stringa



      #region IsValidRetCodes - Verifiche sul contenuto del file
      /// <summary>
      /// The checker is given the file name without its extension and the folder. Its code is
      /// mapped to the matching RetCodes value; a code with no case leaves retCode at Ok. On any
      /// failure the status stays CheckingSyntax.
      /// </summary>
      public GigaTouchGlobal.RetCodes IsValidSyntax(string filePath,SyntaxChecker xmlChecker,out List<string> errorMessages) {
         GigaTouchGlobal.RetCodes    retCode=GigaTouchGlobal.RetCodes.Ok;

         SyntaxChecker.SyntaxRetCodes  sintaxRetCode=SyntaxChecker.SyntaxRetCodes.Ok;



         status=GigaTouchGlobal.XmlStatus.CheckingSyntax;



         // Gives the out parameter a value; the checker call below replaces it through its own out
         // argument.
         errorMessages=new List<string>();

         xmlChecker.XmlFile=SystemUtil.GetFileName_noExt(fileName);
         xmlChecker.XmlPath=filePath;
         sintaxRetCode=xmlChecker.CheckXmlSyntax(out errorMessages);
         switch(sintaxRetCode) {
            case SyntaxChecker.SyntaxRetCodes.Ok:
               retCode=GigaTouchGlobal.RetCodes.Ok;
               break;
            case SyntaxChecker.SyntaxRetCodes.Exception:
               retCode=GigaTouchGlobal.RetCodes.Exception;
               break;
            case SyntaxChecker.SyntaxRetCodes.SyntaxCheckFailed :
               retCode=GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
               break;
         }
         if(retCode==GigaTouchGlobal.RetCodes.Ok)
            status=GigaTouchGlobal.XmlStatus.CheckedSyntax;

         return retCode;
      }


      /// <summary>
      /// Same pattern as IsValidSyntax, with the schema looked up by the file name without its
      /// extension in the XsdSchemas folder under the resource path. SchemaFileNotFound has its own
      /// return code; on failure the status stays CheckingSchema.
      /// </summary>
      public GigaTouchGlobal.RetCodes IsValidSchema(string filePath,SchemaChecker xsdChecker,out List<string> errorMessages) {
         SchemaChecker.SchemaRetCodes sintaxRetCodes=SchemaChecker.SchemaRetCodes.Ok;
         GigaTouchGlobal.RetCodes      retCode=GigaTouchGlobal.RetCodes.Ok;



         status=GigaTouchGlobal.XmlStatus.CheckingSchema;


         errorMessages=new List<string>();

         xsdChecker.XmlFile=SystemUtil.GetFileName_noExt(fileName);
         xsdChecker.XmlPath=filePath;
         sintaxRetCodes=xsdChecker.CheckXmlOnSchema(SystemUtil.GetFileName_noExt(fileName),PathManager.ResourceFilesPath+@"\XsdSchemas",out errorMessages);
         switch(sintaxRetCodes) {
            case SchemaChecker.SchemaRetCodes.Ok             : retCode=GigaTouchGlobal.RetCodes.Ok; break;
            case SchemaChecker.SchemaRetCodes.Exception      : retCode=GigaTouchGlobal.RetCodes.Exception; break;
            case SchemaChecker.SchemaRetCodes.SchemaCheckFailed : retCode=GigaTouchGlobal.RetCodes.SchemaCheckFailed; break;
            case SchemaChecker.SchemaRetCodes.SchemaFileNotFound: retCode=GigaTouchGlobal.RetCodes.SchemaFileNotFound; break;
         }
         if(retCode==GigaTouchGlobal.RetCodes.Ok)
            status=GigaTouchGlobal.XmlStatus.CheckedSchema;

         return retCode;
      }


      /// <summary>
      /// No checks are run: retCode stays 0, so the status always goes to Ready and the returned
      /// value is the RetCodes member whose value is 0.
      /// </summary>
      public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> errorMessages) {
         int retCode=0;



         status=GigaTouchGlobal.XmlStatus.CheckingLogic;


         errorMessages=new List<string>();
         if(retCode==0) status=GigaTouchGlobal.XmlStatus.Ready;

         return (GigaTouchGlobal.RetCodes) retCode;
      }
      #endregion IsValidRetCodes - Verifiche sul contenuto del file



      #region Serializzazione e Deserializzizione Apertura e Chiusura file?
      // Apertura file con verifiche di accesso
      public GigaTouchGlobal.RetCodes Open(string filePath,string pFileName,out List<string> errorMessages) {
         GigaTouchGlobal.RetCodes retCode=GigaTouchGlobal.RetCodes.Ok;
         string fileNameInv="";
         string txtError;



         status=GigaTouchGlobal.XmlStatus.Opening;

         fileName=pFileName;

         errorMessages=new List<string>();
         try {
            if((Directory.Exists(Path.GetDirectoryName(filePath)) || filePath=="")) {
               fileNameInv=StringManager.InvalidCharsInName(fileName);
               if(fileNameInv!="") {
                  txtError="Apertura file con l'elenco dei messaggi: (";
                  txtError+=filePath+@"\"+fileName+") caratteri non accettabili individuati: "+fileNameInv;
                  errorMessages.Add(txtError);
                  retCode=GigaTouchGlobal.RetCodes.FileNameInvalid;
               }
               else if(!File.Exists(filePath+@"\"+fileName))
                  retCode=GigaTouchGlobal.RetCodes.FileDoesNotExist;
            }
            else
               retCode=GigaTouchGlobal.RetCodes.PathDoesNotExist;
         }
         catch(Exception e) {
            // Any exception thrown by the checks is logged, and the code returned by
            // WriteException becomes the result.
            retCode=GigaTouchGlobal.WriteException(e);
         }
         finally {
         }
         if(retCode==GigaTouchGlobal.RetCodes.Ok) {
            status=GigaTouchGlobal.XmlStatus.Opened;
            statusOpened=true;
         }
         else {
            // On failure the full path is added only for a super user, followed by the problem and
            // solution texts for the return code, so the list always ends with those two lines.
            if(GigaTouch.Program.SuperUser)
               errorMessages.Add(filePath+@"\"+fileName);
            errorMessages.Add(GigaTouchGlobal.DefaultString_Problem+": "+GigaTouchGlobal.RetCodesToString(retCode));
            errorMessages.Add(GigaTouchGlobal.DefaultString_Solution+": "+GigaTouchGlobal.RetCodesToSolution(retCode));
         }

         return retCode;
      }


      // Salvataggio file
      public GigaTouchGlobal.RetCodes Save(string filePath,GigaTouchGlobal.SaveMode saveMode,bool forceIfNotEdited=false) {
         GigaTouchGlobal.RetCodes retCode=GigaTouchGlobal.RetCodes.Ok;



         if(statusLoaded | forceIfNotEdited) {
            if(statusEdited | forceIfNotEdited) {
               // Sorting runs before every write, and its return code is not used.
               Sort();
               retCode=Serialize(filePath,saveMode);
            }
            else
               retCode=GigaTouchGlobal.RetCodes.SaveUnnecessary;
         }
         else
            retCode=GigaTouchGlobal.RetCodes.Closed;

         // The edited flag is cleared only after a successful write, so a failed save can be
         // retried with the same state.
         if(retCode==GigaTouchGlobal.RetCodes.Ok)
            statusEdited=false;

         return retCode;
      }


      private GigaTouchGlobal.RetCodes Serialize(string filePath) {
         return Serialize(filePath,GigaTouchGlobal.SaveMode.Overwrite);
      }


      /// <summary>
      /// On any failure the status stays at Saving; on success it goes to Ready.
      /// </summary>
      private GigaTouchGlobal.RetCodes Serialize(string filePath,GigaTouchGlobal.SaveMode saveMode) {
         XmlRawTextWriter     fullLabelsFile=null;
         XmlWriterSettings    settings=new XmlWriterSettings();
         GigaTouchGlobal.RetCodes retCode=GigaTouchGlobal.RetCodes.Ok;



         status=GigaTouchGlobal.XmlStatus.Saving;

         try {
            // Overwrite replaces the existing file once the new one is written whole; any other
            // mode returns FileExists and leaves the file untouched.
            if(File.Exists(filePath+@"\"+fileName)) {
               if(saveMode==GigaTouchGlobal.SaveMode.Overwrite)
                  retCode=GigaTouchGlobal.RetCodes.Ok;
               else
                  retCode=GigaTouchGlobal.RetCodes.FileExists;
            }
            if(retCode==GigaTouchGlobal.RetCodes.Ok) {
               if(ser==null)
                  ser=new XmlSerializer(typeof(XmlProducts_Prices));
               // Writes to a .tmp file beside the target, tab-indented, then renames it over the
               // real name, so the target is replaced only after the serializer has finished.
               fullLabelsFile=new XmlRawTextWriter(filePath+@"\"+fileName+".tmp",Encoding.UTF8);
               fullLabelsFile.Formatting=System.Xml.Formatting.Indented;
               fullLabelsFile.Indentation=1;
               fullLabelsFile.IndentChar='\t';
               ser.Serialize(fullLabelsFile,prices);
               fullLabelsFile.Close();
               retCode=SystemUtil.RenameFile(filePath,fileName,fileName+".tmp",true);
            }
         }
         catch(Exception e) {
            // Closes the writer if an exception left it open, so the .tmp file handle is released
            // before the error is logged.
            if(fullLabelsFile!=null && fullLabelsFile.WriteState!=System.Xml.WriteState.Closed)
               fullLabelsFile.Close();
            retCode=GigaTouchGlobal.WriteException(e);
         }
         finally {
            fullLabelsFile=null;
         }
         if(retCode==GigaTouchGlobal.RetCodes.Ok)
            status=GigaTouchGlobal.XmlStatus.Ready;

         return retCode;
      }


      // Caricamento file
      public GigaTouchGlobal.RetCodes Load(string filePath) {
         GigaTouchGlobal.RetCodes retCode=GigaTouchGlobal.RetCodes.Ok;



         if(statusOpened)
            retCode=Deserialize(filePath);
         else
            retCode=GigaTouchGlobal.RetCodes.Closed;

         if(retCode==GigaTouchGlobal.RetCodes.Ok)
            statusLoaded=true;

         return retCode;
      }


      /// <summary>
      /// On success the status goes to Loaded; on failure it stays at Loading.
      /// </summary>
      private GigaTouchGlobal.RetCodes Deserialize(string filePath) {
         XmlReader         reader;
         XmlTextReader     readeTxt;
         XmlReaderSettings settings=new XmlReaderSettings();
         GigaTouchGlobal.RetCodes retCode=GigaTouchGlobal.RetCodes.Ok;



         status=GigaTouchGlobal.XmlStatus.Loading;

         try {
            if(ser==null)
               ser=new XmlSerializer(typeof(XmlProducts_Prices));
            settings.CloseInput=true;
            reader=XmlReader.Create(filePath+@"\"+fileName,settings);
            // If deserialization throws, prices keeps this new empty collection, so a failed load
            // still discards the earlier data.
            prices=new XmlProducts_Prices();
            prices=(XmlProducts_Prices) ser.Deserialize(reader);
            reader.Close();

            // Reopens the file to read its first node, the XML declaration, whose Value holds text
            // such as version="1.0" encoding="utf-8". Any encoding naming utf-8 selects UTF8, any
            // other encoding selects Default, and a declaration with no encoding leaves the field
            // unchanged.
            readeTxt=new XmlTextReader(filePath+@"\"+fileName);
            readeTxt.Read();
            if(readeTxt.Value.ToLower().Contains("encoding=")) {
               if(readeTxt.Value.ToLower().Contains("utf-8"))
                  encoding=Encoding.UTF8;
               else
                  encoding=Encoding.Default;
            }
            readeTxt.Close();
         }
         catch(Exception e) {
            retCode=GigaTouchGlobal.WriteException(e);
         }
         finally {
            reader=null;
         }
         if(retCode==GigaTouchGlobal.RetCodes.Ok)
            status=GigaTouchGlobal.XmlStatus.Loaded;

         return retCode;
      }


      /// <summary>
      /// retCode never changes from 0, so the flags are always reset and the status ends at Closed;
      /// the price collection itself is kept.
      /// </summary>
      public GigaTouchGlobal.RetCodes Close() {
         int retCode=0;



         status=GigaTouchGlobal.XmlStatus.Closing;

         ser=null;

         if(retCode==0) {
            status=GigaTouchGlobal.XmlStatus.Closed;

            statusOpened=false;
            statusLoaded=false;
            statusEdited=false;
         }

         return (GigaTouchGlobal.RetCodes) retCode;
      }


      // Setta lo stato a Ready se e solo se la classe è stata caricata
      public GigaTouchGlobal.RetCodes SetReady() {
         GigaTouchGlobal.RetCodes retCode=GigaTouchGlobal.RetCodes.Fail;



         // Only a loaded object in Loaded, CheckedLogic or Ready goes to Ready; every other state,
         // and any object not loaded, returns Fail with the status unchanged.
         if(statusLoaded) {
            switch(status) {
               // From a state at the end of the load flow, go to Ready  
               case GigaTouchGlobal.XmlStatus.Loaded           : case GigaTouchGlobal.XmlStatus.CheckedLogic   : case GigaTouchGlobal.XmlStatus.Ready          :
                  retCode=GigaTouchGlobal.RetCodes.Ok;
                  status=GigaTouchGlobal.XmlStatus.Ready;
                  break;



               // From any other state, don't go to Ready  
               case GigaTouchGlobal.XmlStatus.Created          : case GigaTouchGlobal.XmlStatus.CheckedName    : case GigaTouchGlobal.XmlStatus.Unpacked       : case GigaTouchGlobal.XmlStatus.CheckedVersion : 
               case GigaTouchGlobal.XmlStatus.CheckedStructure : case GigaTouchGlobal.XmlStatus.Opened         : case GigaTouchGlobal.XmlStatus.CheckedSyntax  : case GigaTouchGlobal.XmlStatus.CheckedSchema  : 
               case GigaTouchGlobal.XmlStatus.Closed           : case GigaTouchGlobal.XmlStatus.Packed         : 

               // From a transient  state, don't go to Ready  
               case GigaTouchGlobal.XmlStatus.Creating         : case GigaTouchGlobal.XmlStatus.CheckingName   : case GigaTouchGlobal.XmlStatus.Unpacking      : case GigaTouchGlobal.XmlStatus.CheckingVersion: 
               case GigaTouchGlobal.XmlStatus.CheckingStructure: case GigaTouchGlobal.XmlStatus.Opening        : case GigaTouchGlobal.XmlStatus.CheckingSyntax : case GigaTouchGlobal.XmlStatus.CheckingSchema : 
               case GigaTouchGlobal.XmlStatus.Loading          : case GigaTouchGlobal.XmlStatus.CheckingLogic  : case GigaTouchGlobal.XmlStatus.Closing        : 
               case GigaTouchGlobal.XmlStatus.Saving           : default: break;
            }
         }

         return retCode;
      }


      /// <summary>
      /// Fails and leaves the flag alone unless Load has succeeded.
      /// </summary>
      public GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet) {
         GigaTouchGlobal.RetCodes retCode=GigaTouchGlobal.RetCodes.Fail;



         if(statusLoaded) {
            statusEdited=pStateToSet;
            retCode=GigaTouchGlobal.RetCodes.Ok;
         }

         return retCode;
      }


      /// <summary>
      /// Exceptions from the collection's own Sort are logged, and WriteException's code is
      /// returned.
      /// </summary>
      public GigaTouchGlobal.RetCodes Sort() {
         GigaTouchGlobal.RetCodes retCode=GigaTouchGlobal.RetCodes.Fail;

         try {
            if(prices!=null)
               prices.Sort();
         }
         catch(Exception e) {
            retCode=GigaTouchGlobal.WriteException(e);
         }

         return retCode;
      }
      #endregion Serializzazione e Deserializzizione Apertura e Chiusura file



      #region Prices Methodss
      /// <summary>
      /// Both price methods hand the call straight to the collection and return its result
      /// unchanged.
      /// </summary>
      public XmlCommon_Price GetPrice(int pId) {
         return prices.GetPrice(pId);
      }


      public GigaTouchGlobal.RetCodes SetPrice(XmlCommon_Price pPrice) {
         return prices.SetPrice(pPrice);
      }
      #endregion Prices Methodss
   }
}

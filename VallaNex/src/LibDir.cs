/*
 * Classifies a library file by loading its module directory through BinEditor.LoadModuleDir and
 * inspecting only the first module's program type and first auxiliary data value. The result comes
 * back as an Error code, with the library kind in an out parameter.
 */
using System;

namespace VallaNex
{
    public static class LibDir
    {
        #region ModuleType codes

        public enum ModuleType {
                              SetupStructure,
                              MenuStructure,
                              SetupDefault,
                              Text,
                              Help,
                              Documentation,
                              SuperRecipe,
                              LabeLab,
                              StringTable,
                              CharMap,
                              Header,
                              Footer
                             };
        #endregion
        #region Library Type

        public enum Type {Giga, LabeLab, Unknown};

        /// <summary>
        /// Returns NoError only when the directory loads and its first module is a library module
        /// whose first auxiliary value is 2 or 7. LibType is assigned on every path, so callers can
        /// read it even on failure.
        /// </summary>
        public static Error GetLibraryType(string LibraryFileName, bool VerifyCrc,
                                           out Type LibType)
        {
            UInt32                     NumberModules;
            AnalisiFile.ProgDescr[]    Modules;
            Error                      RetVal;

            // Any load error is passed back unchanged, and LibType is set to Unknown in the final
            // else branch.
            RetVal = BinEditor.LoadModuleDir(LibraryFileName, VerifyCrc,   // input
                                             out NumberModules, out Modules);   // output
            if (RetVal == Error.NoError)
            {
                // Determine the Library Type
                if (NumberModules < 1)
                {
                    // An empty directory is reported as ModuleMissing, not BadModule.
                    LibType = Type.Unknown;
                    RetVal = Error.ModuleMissing;
                }
                else if (Modules[0].TipoProgramma == BinEditor.LibraryModuleType)
                {                    
                    // This appears to be a Library .bin file, check the Companion Code
                    if (Modules[0].DatiAusiliari[0] == 2) {LibType = Type.Giga;}
                    else if (Modules[0].DatiAusiliari[0] == 7) {LibType = Type.LabeLab;}
                    else 
                    {
                        // Example: a library module whose first auxiliary value is 5 gives Unknown
                        // with BadModule.
                        LibType = Type.Unknown;
                        RetVal = Error.BadModule;
                    }
                }
                else
                {
                    // This is not a Library .bin file
                    LibType = Type.Unknown;
                    // A first module of any other program type is rejected even if later modules
                    // would match.
                    RetVal = Error.BadModule;
                }
            }
            else
            {
                // RetVal != Error.NoError
                LibType = Type.Unknown;
            }
            return (RetVal);
        }

        #endregion
    }
}

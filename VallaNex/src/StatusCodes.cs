/*
 * Translates numeric result codes, progress states and module numbers from two loading paths into
 * the shared Error, Status, ModuleType and ModuleSubType values. Each conversion pairs a private
 * two-field row struct with a static readonly array of those rows. The converter bounds-checks the
 * incoming number, uses it directly as an array index and returns the row's public field.
 * Out-of-range input falls back to an Unknown member, except in the sub-type converter, which
 * casts the raw number instead. The tables are built once by the static initializers and are only
 * read afterwards, so the methods need no setup and can be called in any order.
 */
using System;

namespace VallaNex {
    /// <summary>
    /// Holds only lookup tables and their converters, and keeps no state between calls.
    /// </summary>
    public static class StatusCodes {
        /// <summary>
        /// One row of the application error table, pairing a source code with the Error it maps to.
        /// The constructor writes the private LoadCode, but the lookup never reads it, because a
        /// row is found only by its position in ByApplCodeTab.
        /// </summary>
        private struct LoadByApplToCommCode {
            private LoadByApplErr LoadCode;
            public Error CommCode;
            public LoadByApplToCommCode(LoadByApplErr loadCode, Error commCode) {
                LoadCode = loadCode;
                CommCode = commCode;
            }
        }

        /// <summary>
        /// Rows must stay in the numeric order of the source codes, because LoadByApplCodeConvert
        /// uses the low byte of a LoadByApplErr as the index. Inserting, removing or reordering a
        /// row shifts every later mapping, so a new code belongs at the position equal to its low
        /// byte. The first row, Nessuno, maps index 0 to Error.None.
        /// </summary>
        private static readonly LoadByApplToCommCode[] ByApplCodeTab = new LoadByApplToCommCode[] {
                new LoadByApplToCommCode( LoadByApplErr.Nessuno					,Error.None 					),
                new LoadByApplToCommCode( LoadByApplErr.GiaCollegato				,Error.AlreadyConnected 		),
                new LoadByApplToCommCode( LoadByApplErr.NonCollegato				,Error.NotConnected 			),
                new LoadByApplToCommCode( LoadByApplErr.GiaAperto					,Error.AlreadyOpen 			),
                new LoadByApplToCommCode( LoadByApplErr.NonAperto					,Error.NotOpen 				),
                new LoadByApplToCommCode( LoadByApplErr.RispNessuna				,Error.AnswerNone 				),
                new LoadByApplToCommCode( LoadByApplErr.RispCorta					,Error.AnswerShort 			),
                new LoadByApplToCommCode( LoadByApplErr.RispLunga					,Error.AnswerLong 				),
                new LoadByApplToCommCode( LoadByApplErr.RispNoStart				,Error.AnswerNoStart 			),
                new LoadByApplToCommCode( LoadByApplErr.RispNoStop					,Error.AnswerNoStop 			),
                new LoadByApplToCommCode( LoadByApplErr.RispCheck					,Error.AnswerCheck 			),

                new LoadByApplToCommCode( LoadByApplErr.DatiLunghi					,Error.DataTooLong 			),
                new LoadByApplToCommCode( LoadByApplErr.RispNonAttesa				,Error.AnswerNotWait 			),
                new LoadByApplToCommCode( LoadByApplErr.LungDatiErrata				,Error.BadDataLength 			),
                new LoadByApplToCommCode( LoadByApplErr.AckNonCorretto				,Error.AckNotCorrect 			),
                new LoadByApplToCommCode( LoadByApplErr.NoAck						,Error.NoAck 					),
                new LoadByApplToCommCode( LoadByApplErr.CreaMutexLogFile			,Error.LogFileMutexCreate		),
                new LoadByApplToCommCode( LoadByApplErr.ApriDataBase				,Error.DataBaseOpen 			),
                new LoadByApplToCommCode( LoadByApplErr.ChiudiDataBase				,Error.DataBaseClose 			),
                new LoadByApplToCommCode( LoadByApplErr.CaricaDataBase				,Error.DataBaseLoad 			),
                new LoadByApplToCommCode( LoadByApplErr.DistributoreNonTrovato		,Error.DANotFound 				),
                new LoadByApplToCommCode( LoadByApplErr.CampoMalFormato				,Error.BadField 				),
                new LoadByApplToCommCode( LoadByApplErr.NumDestinatarioNonDefinito	,Error.DestNotDefined 			),
                new LoadByApplToCommCode( LoadByApplErr.NoDescrDestinazione			,Error.DestNoDescr 			),
                new LoadByApplToCommCode( LoadByApplErr.TransazioneInterrotta		,Error.TransactionInterrupted	),
                new LoadByApplToCommCode( LoadByApplErr.ParametriGsmNonTrovati		,Error.NoGsmParameters 		),
                new LoadByApplToCommCode( LoadByApplErr.NoDescrTesto				,Error.NoDescrText 			),
                new LoadByApplToCommCode( LoadByApplErr.TabellaParametriGeneraliNonTrovata	,Error.GeneralParamNotFound 	),
                new LoadByApplToCommCode( LoadByApplErr.CreaMutexElaborazione		,Error.ElabMutexCreate			),
                new LoadByApplToCommCode( LoadByApplErr.CreaThreadElaborazione		,Error.ElabThreadCreate		),
                new LoadByApplToCommCode( LoadByApplErr.NonEsisteFileIni			,Error.NoIniFile 				),
                new LoadByApplToCommCode( LoadByApplErr.DatabaseNonCaricato			,Error.DataBaseNotLoaded 		),
                new LoadByApplToCommCode( LoadByApplErr.Occupato					,Error.Busy 					),
                new LoadByApplToCommCode( LoadByApplErr.ErroreSerComm				,Error.SerComm 				),
                new LoadByApplToCommCode( LoadByApplErr.ContenutoFileIniNonSufficiente	,Error.FileIniNotSuff 			),
                new LoadByApplToCommCode( LoadByApplErr.LetturaStatoDatabase		,Error.DataBaseReadStatus		),
                new LoadByApplToCommCode( LoadByApplErr.NonBloccato					,Error.NotBlocked 				),
                new LoadByApplToCommCode( LoadByApplErr.GiaBloccato					,Error.AlreayBlocked 			),
                new LoadByApplToCommCode( LoadByApplErr.NonInizializzato			,Error.NotInitialized 			),
                new LoadByApplToCommCode( LoadByApplErr.EliminaThreadElaborazione	,Error.ElabThreadDelete 		),
                new LoadByApplToCommCode( LoadByApplErr.RispNoPortante				,Error.AnswerNoCarrier 		),
                new LoadByApplToCommCode( LoadByApplErr.NoConnessione				,Error.NoConnection 			),
                new LoadByApplToCommCode( LoadByApplErr.RispOccupato				,Error.AnswerBusy 				),
                new LoadByApplToCommCode( LoadByApplErr.RispNoSuperProgrammer		,Error.AnswerNoSuperProgrammer ),
                new LoadByApplToCommCode( LoadByApplErr.LungGruppo					,Error.GroupLength 			),
                new LoadByApplToCommCode( LoadByApplErr.CorrispondenzaGruppo		,Error.GroupCorrisp 			),
                new LoadByApplToCommCode( LoadByApplErr.GruppoChiamataNonTrovato	,Error.CallGroupNotFound 		),
                new LoadByApplToCommCode( LoadByApplErr.NessunDistributore			,Error.NoDA 					),
                new LoadByApplToCommCode( LoadByApplErr.DistributoreCodiceErrato	,Error.DACodeError 			),
                new LoadByApplToCommCode( LoadByApplErr.NumeroSpirali				,Error.SpringNum 				),
                new LoadByApplToCommCode( LoadByApplErr.TabelleIncoerenti			,Error.BadTab 					),
                new LoadByApplToCommCode( LoadByApplErr.NienteDaSalvare				,Error.NothingToSave 			),
                new LoadByApplToCommCode( LoadByApplErr.ExcelApplication			,Error.ExcelApplication		 	),
                new LoadByApplToCommCode( LoadByApplErr.ExcelWorksheet				,Error.ExcelWorksheet		 	),
                new LoadByApplToCommCode( LoadByApplErr.ExcelRange					,Error.ExcelRange				),
                new LoadByApplToCommCode( LoadByApplErr.CartellaStatisticheNonDefinita,Error.NoStatFolder			),
                new LoadByApplToCommCode( LoadByApplErr.TelefonoServerNonDefinito	,Error.NoServerNumber			),
                new LoadByApplToCommCode( LoadByApplErr.IdServerNonDefinito			,Error.NoServerId				),

                new LoadByApplToCommCode( LoadByApplErr.ExcelSave					,Error.ExcelSave				),
                new LoadByApplToCommCode( LoadByApplErr.ExcelOpen					,Error.ExcelOpen				),
                new LoadByApplToCommCode( LoadByApplErr.TextOpen					,Error.TextOpen				),
                new LoadByApplToCommCode( LoadByApplErr.RejectedResponse			,Error.BadSecurityOrPasswordCode),
                new LoadByApplToCommCode( LoadByApplErr.CopyFailure					,Error.CopyFailure				)
            };



        /// <summary>
        /// Maps a numeric boot-side error code to an Error by indexing ByBootCodeTab. For example,
        /// 28 selects the row built with 28 and returns Error.Timeout. A value of -1, or any value
        /// beyond the last row (70), returns Error.Unknown instead of throwing.
        /// </summary>
        public static Error LoadByBootCodeConvert(int Errore) {
            // Both bounds are checked because the int is used unchanged as an array index. Without
            // this check an IndexOutOfRangeException would reach the caller.
            if ((Errore >= 0) && (Errore < ByBootCodeTab.Length)) {
                return ByBootCodeTab[Errore].CommCode;
            }
            return Error.Unknown;
        }

        /// <summary>
        /// Row type for ByBootCodeTab. The int stored in LoadCode labels the row, but the lookup
        /// relies only on the row's position.
        /// </summary>
        private struct LoadByBootToCommCode {
            /// <summary>
            /// Set by the constructor and not readable outside the struct.
            /// </summary>
            private int LoadCode;
            public Error CommCode;
            public LoadByBootToCommCode(int loadCode, Error commCode) {
                LoadCode = loadCode;
                CommCode = commCode;
            }
        }
        /// <summary>
        /// Each row's number equals its index, running 0 through 70 without gaps, so the table can
        /// be read by position. A new boot code must be appended with the next number. A gap or
        /// duplicate would make every following code map to the wrong Error.
        /// </summary>
        private static readonly LoadByBootToCommCode[] ByBootCodeTab = new LoadByBootToCommCode[] {
                new LoadByBootToCommCode( 0,  Error.None                     ),
                new LoadByBootToCommCode( 1,  Error.FileOpen                 ),
                new LoadByBootToCommCode( 2,  Error.MemoryTooSmall           ),
                new LoadByBootToCommCode( 3,  Error.FileCrc                  ),
                new LoadByBootToCommCode( 4,  Error.ProgramNotExist          ),
                new LoadByBootToCommCode( 5,  Error.ProgramNotValid          ),
                new LoadByBootToCommCode( 6,  Error.ProgramNotLoadable       ),
                new LoadByBootToCommCode( 7,  Error.EmptyFile                ),
                new LoadByBootToCommCode( 8,  Error.NoneSelected             ),
                new LoadByBootToCommCode( 9,  Error.IncompatibleLine         ),
                new LoadByBootToCommCode( 10, Error.NotGold                  ),
                new LoadByBootToCommCode( 11, Error.LineOpen                 ),
                new LoadByBootToCommCode( 12, Error.Internal                 ),
                new LoadByBootToCommCode( 13, Error.NoRemote                 ),
                new LoadByBootToCommCode( 14, Error.FileCode                 ),
                new LoadByBootToCommCode( 15, Error.Transmission             ),
                new LoadByBootToCommCode( 16, Error.ProgramCrc               ),
                new LoadByBootToCommCode( 17, Error.ThreadCreate             ),
                new LoadByBootToCommCode( 18, Error.ThreadStop               ),
                new LoadByBootToCommCode( 19, Error.NotStarted               ),
                new LoadByBootToCommCode( 20, Error.AlreadyStarted           ),
                new LoadByBootToCommCode( 21, Error.Sending                  ),
                new LoadByBootToCommCode( 22, Error.LineWrite                ),
                new LoadByBootToCommCode( 23, Error.Overrun                  ),
                new LoadByBootToCommCode( 24, Error.BadDA                    ),
                new LoadByBootToCommCode( 25, Error.OutOfRange               ),
                new LoadByBootToCommCode( 26, Error.OutOfSequence            ),
                new LoadByBootToCommCode( 27, Error.Answer                   ),
                new LoadByBootToCommCode( 28, Error.Timeout                  ),
                new LoadByBootToCommCode( 29, Error.AnswerCrc                ),
                new LoadByBootToCommCode( 30, Error.Erase                    ),
                new LoadByBootToCommCode( 31, Error.Write                    ),
                new LoadByBootToCommCode( 32, Error.Compare                  ),
                new LoadByBootToCommCode( 33, Error.TooLong                  ),
                new LoadByBootToCommCode( 34, Error.Remote                   ),
                new LoadByBootToCommCode( 35, Error.Nack                     ),
                new LoadByBootToCommCode( 36, Error.NoAnswer                 ),
                new LoadByBootToCommCode( 37, Error.RemoteCardNotFound       ),
                new LoadByBootToCommCode( 38, Error.Reboot                   ),
                new LoadByBootToCommCode( 39, Error.UniversalCodeNoData      ),
                new LoadByBootToCommCode( 40, Error.NoFreeMemory             ),
                new LoadByBootToCommCode( 41, Error.NotLoadable              ),
                new LoadByBootToCommCode( 42, Error.BootNoData               ),
                new LoadByBootToCommCode( 43, Error.NoPrimaryAddress         ),
                new LoadByBootToCommCode( 44, Error.NoRead                   ),
                new LoadByBootToCommCode( 45, Error.Read                     ),
                new LoadByBootToCommCode( 46, Error.UpKeyEmpty               ),
                new LoadByBootToCommCode( 47, Error.FileCreate               ),
                new LoadByBootToCommCode( 48, Error.BadAddrWrite             ),
                new LoadByBootToCommCode( 49, Error.NoFlash                  ),
                new LoadByBootToCommCode( 50, Error.NoFlashPriBlock          ),
                new LoadByBootToCommCode( 51, Error.UnknownFlash             ),
                new LoadByBootToCommCode( 52, Error.BootWriteBadAddr         ),
                new LoadByBootToCommCode( 53, Error.BootReadBadAddr          ),
                new LoadByBootToCommCode( 54, Error.UpKeyClear               ),
                new LoadByBootToCommCode( 55, Error.FileAlreadyExist         ),
                new LoadByBootToCommCode( 56, Error.FileNotExist             ),
                new LoadByBootToCommCode( 57, Error.ArrayDim                 ),
                new LoadByBootToCommCode( 58, Error.ArrayBound               ),
                new LoadByBootToCommCode( 59, Error.ArrayLowerBound          ),
                new LoadByBootToCommCode( 60, Error.ArrayUpperBound          ),
                new LoadByBootToCommCode( 61, Error.ArrayPointer             ),
                new LoadByBootToCommCode( 62, Error.UpKeyMissing             ),
                new LoadByBootToCommCode( 63, Error.UpKeyUnknown             ),
                new LoadByBootToCommCode( 64, Error.UpKeyNotManageable       ),
                new LoadByBootToCommCode( 65, Error.UpKeyBroken              ),
                new LoadByBootToCommCode( 66, Error.BadMicro                 ),
                new LoadByBootToCommCode( 67, Error.UpKeyTooSmall            ),
                new LoadByBootToCommCode( 68, Error.LineMan                  ),
                new LoadByBootToCommCode( 69, Error.BootNoFlashType          ),
                new LoadByBootToCommCode( 70, Error.BootNoUniverMemory       )
                };


        /// <summary>
        /// Maps a numeric boot-side state to a Status by its position in ByBootStatusTab. For
        /// example, 9 returns Status.Writing and 11 returns Status.BootCheck, while 12 or any
        /// negative value returns Status.Unknown.
        /// </summary>
        public static Status LoadByBootStatusConvert(int Stato) {
            // The same two-sided range check as the error converter, so no index exception can
            // escape.
            if ((Stato >= 0) && (Stato < ByBootStatusTab.Length)) {
                return ByBootStatusTab[Stato].CommStatus;
            }
            return Status.Unknown;
        }
        /// <summary>
        /// Row type for ByBootStatusTab. LoadStatus mirrors the row's index and is not consulted by
        /// the lookup.
        /// </summary>
        private struct LoadByBootToCommStatus {
            private int LoadStatus;
            public Status CommStatus;
            public LoadByBootToCommStatus(int loadStatus, Status commStatus) {
                LoadStatus = loadStatus;
                CommStatus = commStatus;
            }
        }
        /// <summary>
        /// Entries run 0 through 11 in order, so each row's index and stored number agree. Keep
        /// that agreement when adding states.
        /// </summary>
        private static readonly LoadByBootToCommStatus[] ByBootStatusTab = new LoadByBootToCommStatus[] {
                new LoadByBootToCommStatus( 0, Status.Idle          ),
                new LoadByBootToCommStatus( 1, Status.Wait          ),
                new LoadByBootToCommStatus( 2, Status.LoaderInjection),
                new LoadByBootToCommStatus( 3, Status.Connected     ),
                new LoadByBootToCommStatus( 4, Status.Completed     ),
                new LoadByBootToCommStatus( 5, Status.Interrupted   ),
                new LoadByBootToCommStatus( 6, Status.Fault         ),
                new LoadByBootToCommStatus( 7, Status.MicroVerify   ),
                new LoadByBootToCommStatus( 8, Status.WriteVerify   ),
                new LoadByBootToCommStatus( 9, Status.Writing       ),
                new LoadByBootToCommStatus(10, Status.Erasing       ),
                new LoadByBootToCommStatus(11, Status.BootCheck     ),
            };



        /// <summary>
        /// Converts an application-side error to an Error using only its lowest eight bits, so any
        /// higher bits in the enum value are ignored. A value whose low byte is 3 yields the fourth
        /// row, Error.AlreadyOpen. A value whose low byte lies past the last row yields
        /// Error.Unknown.
        /// </summary>
        public static Error LoadByApplCodeConvert(LoadByApplErr Errore) {
            // The mask keeps Num between 0 and 255 whatever the enum holds, so the lower-bound
            // check that follows always passes.
            int Num = (int)Errore & 0xFF;
            // After masking, only the comparison against ByApplCodeTab.Length matters. It stops a
            // low byte such as 255 from indexing past the end of the table.
            if ((Num>=0)&&(Num<ByApplCodeTab.Length)) {
                return ByApplCodeTab[Num].CommCode;
            }
            return Error.Unknown;
        }

       

        /// <summary>
        /// Converts an application-side state by casting the enum to int and indexing
        /// ByApplStatusTab. With the eight rows shown, 2 maps to Status.Connecting, 7 to
        /// Status.WaitingAnswer, and anything outside 0..7 to Status.Unknown. Unlike the error
        /// converter, this one masks no bits, so the full enum value must fall within range.
        /// </summary>
        public static Status LoadByApplStatusConvert(LoadByApplStatus Stato) {
            // The cast is repeated for the check and the index, so both use the same integer.
            if ((int)Stato >= 0 && (int)Stato < ByApplStatusTab.Length) {
                return ByApplStatusTab[(int)Stato].CommStatus;
            }
            return Status.Unknown;
        }

        /// <summary>
        /// Row type for ByApplStatusTab. As in the other row types, only CommStatus is readable
        /// outside the struct.
        /// </summary>
        private struct LoadByApplToCommStatus {
            private LoadByApplStatus LoadStatus;
            public Status CommStatus;
            public LoadByApplToCommStatus(LoadByApplStatus loadStatus, Status commStatus) {
                LoadStatus = loadStatus;
                CommStatus = commStatus;
            }
        }
        /// <summary>
        /// Rows are listed as Idle, CicloInAttesa and so on. The lookup assumes each
        /// LoadByApplStatus member's numeric value equals its row position here, and the table does
        /// not check this.
        /// </summary>
        private static readonly LoadByApplToCommStatus[] ByApplStatusTab = new LoadByApplToCommStatus[] {
                new LoadByApplToCommStatus( LoadByApplStatus.Idle                       ,Status.Idle            ),
                new LoadByApplToCommStatus( LoadByApplStatus.CicloInAttesa              ,Status.Wait            ),
                new LoadByApplToCommStatus( LoadByApplStatus.DistributoreConnessione    ,Status.Connecting      ),
                new LoadByApplToCommStatus( LoadByApplStatus.DistributoreLettura        ,Status.Reading         ),
                new LoadByApplToCommStatus( LoadByApplStatus.DistributoreScrittura      ,Status.Writing         ),
                new LoadByApplToCommStatus( LoadByApplStatus.DistributoreSconnessione   ,Status.Unconnecting   ),
                new LoadByApplToCommStatus( LoadByApplStatus.DistributoreSincronizzazione,Status.Synchronization),
                new LoadByApplToCommStatus( LoadByApplStatus.DistributoreAttesaRisposta ,Status.WaitingAnswer  )
            };

        /// <summary>
        /// Row type for ModuleTypeTab, pairing a module number with its ModuleType. Only Type is
        /// read.
        /// </summary>
        private struct NumToModuleType {
            private int Num;
            public ModuleType Type;
            public NumToModuleType(int num, ModuleType type) {
                Num = num;
                Type = type;
            }
        }

        /// <summary>
        /// Numbers 0 to 9 run in sequence and match their indexes. SyratoModuleTypeConvert(int)
        /// reads by position, so 7 yields ModuleType.EvaDts.
        /// </summary>
        private static readonly NumToModuleType[] ModuleTypeTab = new NumToModuleType[] {
            new NumToModuleType( 0, ModuleType.Program  ),
            new NumToModuleType( 1, ModuleType.Boot     ),
            new NumToModuleType( 2, ModuleType.Data     ),
            new NumToModuleType( 3, ModuleType.Setup    ),
            new NumToModuleType( 4, ModuleType.Statistics),
            new NumToModuleType( 5, ModuleType.Expansion),
            new NumToModuleType( 6, ModuleType.NewProgram),
            new NumToModuleType( 7, ModuleType.EvaDts   ),
            new NumToModuleType( 8, ModuleType.Reserved ),
            new NumToModuleType( 9, ModuleType.Mmi      )
        };


        /// <summary>
        /// Forwards an AnalisiFile.TipoProg by its numeric value. That enum's numbers must line up
        /// with the rows of ModuleTypeTab to produce the intended ModuleType.
        /// </summary>
        internal static ModuleType SyratoModuleTypeConvert(AnalisiFile.TipoProg Num) {
            return SyratoModuleTypeConvert((int)Num);
        }


        /// <summary>
        /// In-range numbers index ModuleTypeTab directly. Negative numbers, or numbers past the
        /// last row such as 10, return ModuleType.Unknown.
        /// </summary>
        public static ModuleType SyratoModuleTypeConvert(int Num) {
            // Bounds are checked before indexing, so out-of-range input never throws here.
            if (Num >= 0 && Num < ModuleTypeTab.Length) {
                return ModuleTypeTab[Num].Type;
            }
            return ModuleType.Unknown;
        }

        /// <summary>
        /// Row type for ModuleSubTypeTab. Only SubType is read by the converter.
        /// </summary>
        private struct NumToModuleSubType {
            private int Num;
            public ModuleSubType SubType;
            public NumToModuleSubType(int num, ModuleSubType type) {
                Num = num;
                SubType = type;
            }
        }

        /// <summary>
        /// Three rows in index order: 0 Generic, 1 Image, 2 Font.
        /// </summary>
        private static readonly NumToModuleSubType[] ModuleSubTypeTab = new NumToModuleSubType[] {
             new NumToModuleSubType( 0, ModuleSubType.Generic  ),
             new NumToModuleSubType( 1, ModuleSubType.Image    ),
             new NumToModuleSubType( 2, ModuleSubType.Font     )
        };
        /// <summary>
        /// Numbers 0 to 2 go through the table. Every other value skips it, and unlike the other
        /// converters there is no Unknown fallback.
        /// </summary>
        internal static ModuleSubType SyratoModuleSubTypeConvert(int Num) {
            if (Num >= 0 && Num < ModuleSubTypeTab.Length) {
                return ModuleSubTypeTab[Num].SubType;
            }
            // Out of range, the raw number is cast straight to ModuleSubType. For example, 5
            // returns a ModuleSubType whose underlying value is 5, whether or not the enum names
            // such a value.
            return (ModuleSubType) Num;
        }
    }


}

namespace VallaNexEnums {
    /// <summary>
    /// Sottotipo di un modulo MMI: e' il byte SottoTipo scritto nell'intestazione dell'albero
    /// (BinEditor.CreateTreeFile) e riletto da BinEditor.GetModuleParameters.
    /// </summary>
    public enum MMIModuleSubtype {
        Unknown = 0,
        MMIStructure,
        AnimationsArchive,
        PicturesArchive,
        SelectionsArchive,
        FontsArchive,
        Program,
        StartupPictures,
        UserInterfaceStructure,
        LayoutUIInfo,
        MessagesArchive,
        ProgramModule,
        ApplicationModule,
        FontsModule,
        CPUModule,
        MachineBoardModule,
        Free,
        Free1,
        PlaylistArchive,
        PlaylistSettings,
        LanguagesStructure,
        LanguagesArchive,
        DatabaseStructure,
        ProductsInfoArchive,
        ProductsSelectionArchive,
        ProductsSettings,
        CategoriesArchive,
        CategoriesSettings,
        PromotionsArchive,
        PromotionsSettings,
        PlanogramsArchive,
        SMTPSettings,
        QtOSLibraries,
    }

    /// <summary>Nomi delle cartelle di primo livello del file system Linux della MMI</summary>
    public static class MMILinuxFolders {
        public const string app = "app";
        public const string mnt = "mnt";
        public const string mmcblk0p1 = "mmcblk0p1";
    }
}

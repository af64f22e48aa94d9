namespace VallaNex {
    /// <summary>Defines the different states of the external application</summary>
    public enum LoadByApplStatus {
        /// <summary>
        /// Only Idle is numbered; the rest run from 1 in declaration order, so reordering them
        /// changes their values.
        /// </summary>
        Idle = 0,
        CicloInAttesa,
        DistributoreConnessione,
        DistributoreLettura,
        DistributoreScrittura,
        DistributoreSconnessione,
        DistributoreSincronizzazione,
        DistributoreAttesaRisposta,
    }
}

namespace VallaNex {
    /// <summary>Defines the different ports from which we can downaload programs</summary>
    public enum PortType {
        /// <summary>
        /// UpKey and Pic take 1 and 2 by declaration order.
        /// </summary>
        Serial = 0,
        UpKey,
        Pic,
    }
}

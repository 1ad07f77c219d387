using System;

namespace DorvoLor.Core
{
    /// <summary>
    /// DTO class to hold futures contract specific information.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class Future : IContract
    {
        /// <summary>
        /// Overwritten by InstrumentManager.SetInstruments with a running counter.
        /// </summary>
        public string RequestId { get; set; }
        public int DefaultTradeSize { get; set; } // For DOM Components to set the default values
        /// <summary>
        /// Matched case-insensitively together with ExpiryDate when looking up by symbol.
        /// </summary>
        public string GenericSymbol { get; set; }
        public string Symbol { get; set; }
        public string Exchange { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// InstrumentManager matches this case-insensitively, and a null value throws during
        /// lookup.
        /// </summary>
        public string Local { get; set; }
        public string Class { get; set; }
        /// <summary>
        /// Compared by exact string equality in InstrumentManager, so both sides need the same
        /// format.
        /// </summary>
        public string ExpiryDate { get; set; }
        public string ExpiryCode { get; set; }
        public int Digits { get; set; }
        public decimal Increment { get; set; }
        public decimal Multiplier { get; set; }
        public int PriceCorrection { get; set; }

        /// <summary>
        /// The currency in which the contact is represented and traded in.  
        /// </summary>
        public string Currency { get; set; }

        public string PriceDisplayType { get; set; }

       /// <summary>
       /// The price of one tick for the given contract. Values are specific to exchange and underlying product and depend on
       /// the multiplier. Usually CME products contain a value of 1.00, yet some do not (ex. emini currency contracts). 
       /// </summary>
        public decimal PointValue { get; set; }

        /// <summary>
        /// The unique security identifier provided the exchange for a contract (ISIN, CUSIP, etc.)
        /// </summary>
        public string SecurityId { get; set; }
        public string RthClose { get; set; }
        public string RthOpen { get; set; }

        /// Optional: Mainly for use in combinations where legs represent multiple underlying
        /// data derived from the execution of strategies
        public string Source { get; set; }
    }
}

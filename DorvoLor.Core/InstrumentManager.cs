/*
 * Holds the application's one list of contracts. SetInstruments replaces the whole list and stamps
 * each contract with a new request id. Lookups ignore case and return the first match or null.
 */
using System.Collections.Generic;
using System.Linq;

namespace DorvoLor.Core
{
    /// <summary>
    /// Class to maintain subscription to single instruments set for all application 
    /// </summary>
    public class InstrumentManager : List<IContract>
    {
        /// <summary>
        /// This is never reset, so ids keep rising across calls: three contracts get "1" to "3",
        /// and the next call starts at "4".
        /// </summary>
        private int _requestId = 1;

        public void SetInstruments(IEnumerable<IContract> contracts)
        {
            Clear();
            foreach (var contract in contracts)
            {
                contract.RequestId = (_requestId++).ToString();
                Add(contract);
            }
        }

        public IContract GetInstrument(string local)
        {
            return this.FirstOrDefault(i => i.Local.ToLower() == local.ToLower());
        }

        public List<IContract> GetInstruments()
        {
            return this.ToList();
        }

        public IContract GetInstrument(string symbol, string expiryDate)
        {
            return this.FirstOrDefault(i => i.GenericSymbol.ToLower() == symbol.ToLower() && i.ExpiryDate == expiryDate);
        }
    }
}

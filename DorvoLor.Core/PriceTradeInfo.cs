/*
 * Plain data holder for a message, symbol, price, volume and last traded index.
 */
#region


#endregion

namespace DorvoLor.Core
{
    public class PriceTradeInfo
    {
        public string Message { get; set; }
        public string Symbol { get; set; }
        public double Price { get; set; }
        public int Volume { get; set; }
        public int LastTradedIndex { get; set; }
    }
}

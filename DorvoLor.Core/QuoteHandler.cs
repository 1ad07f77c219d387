/*
 * Exposes a parameterless constructor and a tick-update method with an empty body, so calls have
 * no effect.
 */
#region


#endregion

namespace DorvoLor.Core
{
    public class QuoteHandler
    {
        public QuoteHandler()
        {
        }

        public void UpdateTickData(double dTickPrice, double dTickVol, double dBidPrice, double dAskPrice)
        {
        }
    }
}

namespace DorvoLor.Core.Interfaces
{
    /// <summary>
    /// A source of market data for subscribed contracts.
    /// </summary>
    public interface IPriceFeed
    {
    }

    /// <summary>
    /// A connection to a market data server.
    /// </summary>
    public interface IConnection
    {
    }
}

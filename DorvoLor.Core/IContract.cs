namespace DorvoLor.Core
{
    /// <summary>
    /// Contract details shared by the loader, the instrument manager and the data handlers.
    /// </summary>
    public interface IContract
    {
        string RequestId { get; set; }
        string GenericSymbol { get; set; }
        string Symbol { get; set; }
        string Exchange { get; set; }
        string Name { get; set; }
        string Local { get; set; }
        string Class { get; set; }
        string ExpiryDate { get; set; }
        string ExpiryCode { get; set; }
        string RthOpen { get; set; }
        string RthClose { get; set; }
        int Digits { get; set; }
        int PriceCorrection { get; set; }
        decimal Increment { get; set; }
        decimal Multiplier { get; set; }
    }
}

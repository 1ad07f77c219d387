namespace AdapterIqFeed
{
    /// <summary>
    /// IQFeed protocol strings used by the connection.
    /// </summary>
    internal static class StringLookup
    {
        internal static string GetString(int id)
        {
            switch (id)
            {
                case -653284159: return "S,SET PROTOCOL,5.0\r\n";
                case -653285279: return "Most Recent Trade";
                case -653285345: return "Ask";
                case -653285355: return "Bid";
                default: return string.Empty;
            }
        }
    }
}

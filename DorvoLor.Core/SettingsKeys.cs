namespace DorvoLor.Core
{
    /// <summary>
    /// Keys of the values kept in the SettingsBag.
    /// </summary>
    public enum SettingsKeys
    {
        AlertSubscription,
        AppMessage_Pub,
        AppMessage_Push,
        ApplicationMessagesProducer,
        BasePath,
        BasePort,
        BusTradeInfoProducerEndPoint,
        ConfigPath,
        ConnSetting,
        ConnectionSetting,
        HeartBeat,
        IndexSource,
        InstDataRequestEndPoint,
        InstRequestGWEndPoint,
        InstResponseEndPoint,
        InstrumentUpdate,
        IqFeedSetting,
        L1_Pub,
        LogPath,
        Log_Path,
        LoggingLevel,
        MarketInstrumentSource,
        PortNumber,
        PsFolderPath,
        PushSocket,
        RequestSubscription,
        SettingsPersistence,
        SimulationMode,
        StatusPersistencePull,
        StatusSubscription,
        SubscriptionPair
    }
}

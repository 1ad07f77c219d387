namespace DorvoLor.Lib
{
    /// <summary>
    /// Names of the recorded voice sounds of the soundfont used for volume alerts.
    /// Each name is looked up in alertLookups (the soundfont presets, keyed by name) and played on the alert channel;
    /// a name the loaded soundfont does not have plays nothing.
    /// </summary>
    internal static class RecordingVoice
    {
        /// <summary>Short word between spoken words; PlayWordSequence leaves a shorter pause after it.</summary>
        public const string Exch = "Exch";

        public const string VolumeFemaleAlert = "Volume Alert Female";
        public const string VolumeMaleAlert = "Volume Alert Male";

        public const string VolumeFemaleMin = "Volume Min Female";
        public const string VolumeMaleMin = "Volume Min Male";
        public const string VolumeFemaleMed = "Volume Med Female";
        public const string VolumeMaleMed = "Volume Med Male";
        public const string VolumeFemaleMax = "Volume Max Female";
        public const string VolumeMaleMax = "Volume Max Male";
        public const string VolumeFemaleMinDecreasing = "Volume Min Decreasing Female";
        public const string VolumeMaleMinDecreasing = "Volume Min Decreasing Male";

        public const string VolumeFemaleBid = "Volume Bid Female";
        public const string VolumeMaleBid = "Volume Bid Male";
        public const string VolumeFemaleOrder = "Volume Order Female";
        public const string VolumeMaleOrder = "Volume Order Male";
        public const string VolumeFemaleMinTob = "Volume Min Tob Female";
        public const string VolumeMaleMinTob = "Volume Min Tob Male";
        public const string VolumeFemaleMedTob = "Volume Med Tob Female";
        public const string VolumeMaleMedTob = "Volume Med Tob Male";
        public const string VolumeFemaleMaxTob = "Volume Max Tob Female";
        public const string VolumeMaleMaxTob = "Volume Max Tob Male";
        public const string VolumeFemaleMinOffer = "Volume Min Offer Female";
        public const string VolumeMaleMinOffer = "Volume Min Offer Male";
        public const string VolumeFemaleMedOffer = "Volume Med Offer Female";
        public const string VolumeMaleMedOffer = "Volume Med Offer Male";
        public const string VolumeFemaleMaxOffer = "Volume Max Offer Female";
        public const string VolumeMaleMaxOffer = "Volume Max Offer Male";
        public const string VolumeFemaleNotReachBidTob = "Volume Not Reach Bid Tob Female";
        public const string VolumeMaleNotReachBidTob = "Volume Not Reach Bid Tob Male";
        public const string VolumeFemaleBelowMin = "Volume Below Min Female";
        public const string VolumeMaleBelowMin = "Volume Below Min Male";

        public const string VolumeFemaleTradedBelowBid = "Volume Traded Below Bid Female";
        public const string VolumeMaleTradedBelowBid = "Volume Traded Below Bid Male";
        public const string VolumeFemaleTradedAboveOffer = "Volume Traded Above Offer Female";
        public const string VolumeMaleTradedAboveOffer = "Volume Traded Above Offer Male";
        public const string VolumeFemaleNotBelow = "Volume Not Below Female";
        public const string VolumeFemaleNotAboveBuy = "Volume Not Above Buy Female";
        public const string VolumeFemaleTradedMin = "Volume Traded Min Female";
        public const string VolumeFemaleTradedMinBelowBid = "Volume Traded Min Below Bid Female";
        public const string VolumeFemaleTradedMed = "Volume Traded Med Female";
        public const string VolumeFemaleTradedMedBuyPrice = "Volume Traded Med Buy Price Female";
        public const string VolumeFemaleTradedMax = "Volume Traded Max Female";
        public const string VolumeFemaleTradedMaxBuyPrice = "Volume Traded Max Buy Price Female";
    }
}

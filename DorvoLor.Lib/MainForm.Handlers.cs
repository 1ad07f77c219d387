using System ;
using System.ComponentModel ;
using System.Diagnostics ;
using System.Drawing ;
using System.Drawing.Design ;
using System.Drawing.Imaging ;
using System.Linq ;
using System.Reflection ;
using System.Windows.Forms ;
using Midi ;
using L = DorvoLor . Logger . Logging ;
using F = System . Windows . Forms ;

namespace DorvoLor . Lib
{
  public partial class MainForm : Form
  {
    #region .  Events, Setters & Delegates  .
    #region .  Events & Setters  .
    private void UpdateInsideMarket ( BidOfferUpdate update , Int64 tradeVolume , Int32 tradeRow )
    {
      var matcher = new InsideMarketMatcher { State = update } ;
      try
      {
        var row = priceRows . FirstOrDefault ( matcher . MatchesInsideMarket ) ;
        if ( row == null ) return ;
        var rowIndex = priceRows . IndexOf ( row ) ;
        if ( priceGrid == null ) { logger . AddLog ( L . LogEntryType . Error , "Fatal error: The DataGridView control could not find the target row!" ) ; return ; }
        if ( rowIndex < 0 || priceGrid . RowCount <= rowIndex ) return ;
        switch ( matcher . State . GetMarketEvent ( ) )
        {
          case InsideMarketEvent . BidUpdate :
          case InsideMarketEvent . NewHigherBid :
          case InsideMarketEvent . NewLowerBid :
            if ( bidRowIndex != rowIndex )
            ResetAnimationCell ( bidRowIndex ) ;
            ShowCellAnimation ( matcher . State , rowIndex , true , tradeVolume , tradeRow ) ;
            ShowCellAnimation ( lastOfferUpdate , lastMarkedRow , false , tradeVolume , tradeRow ) ;
            lastBidUpdate = matcher . State ; bidRowIndex = rowIndex ; break ;
          case InsideMarketEvent . NewHigherOffer :
          case InsideMarketEvent . NewLowerOffer :
          case InsideMarketEvent . OfferUpdate :
            if ( lastMarkedRow != rowIndex )
            ResetAnimationCell ( lastMarkedRow ) ;
            ShowCellAnimation ( matcher . State , rowIndex , false , tradeVolume , tradeRow ) ;
            ShowCellAnimation ( lastBidUpdate , bidRowIndex , true , tradeVolume , tradeRow ) ;
            lastOfferUpdate = matcher . State ; lastMarkedRow = rowIndex ; break ;
        }
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void ShowCellAnimation ( BidOfferUpdate update , Int32 row , Boolean isBid , Int64 tradeVolume , Int32 tradeRow )
    {
      try
      {
        var cell = new AnimationCell
        { Mode = EqualizerMode . PlaySparse , VolumeText = update . GetIndex ( ) , VpMultiplier = 1 , VpTextColor = options . VPTextColor } ;
        cell . VpBarColor = isBid ? options . BidBarColor : options . AskBarColor ;
        cell . TradeText = row == tradeRow ? tradeVolume : 0 ;
        priceRows [ row ] . Equalizer = cell ;
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void UpdateSession ( )
    {
      try
      {
        if ( lastBidTime . CompareTo ( DateTime . MaxValue ) >= 0 ) return ;
        var now = DateTime . Now ;
        var timeOfDay = now . TimeOfDay ;
        if ( Math . Abs ( timeOfDay . TotalSeconds - lastBidTime . TimeOfDay . TotalSeconds ) < 1 )
        {
          if ( sessionStarted == false )
          {
            ResetVp ( ) ;
            if ( options . EnableSessionAlerts )
            ScheduleEventTune ( 8 ) ;
            var index = sessionTimes . FindIndex ( IsSameBidTime ) ;
            lastBidTime = index < sessionTimes . Count - 1 ? sessionTimes [ index + 1 ] : sessionTimes [ 0 ] ;
          }
          sessionStarted = true ;
        }
        else sessionStarted = false ;
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private Boolean CheckAlerts ( )
    {
      try
      {
        if ( nextAlertTime . CompareTo ( DateTime . MaxValue ) >= 0 )
        {
          if ( DateTime . Now . Hour == 00 && DateTime . Now . Minute == 00 && minuteAlertFired == false )
          { minuteAlertFired = true ; UpdateAlertState ( ) ; }
          else if ( DateTime . Now . Minute > 00 && minuteAlertFired == true )
            minuteAlertFired = false ;
        }
        if ( DateTime . Compare ( DateTime . Now , nextAlertTime ) >= 0 )
        {
          alertPending = true ;
          PlayTimedSound ( String . IsNullOrEmpty ( options . AlertSound ) ? "Ring.mid" : options . AlertSound , options . GlobalVolume , true ) ;
          var index = alertTimes . FindIndex ( e => e . Equals ( nextAlertTime ) ) ;
          nextAlertTime = index < alertTimes . Count - 1 ? alertTimes [ index + 1 ] : DateTime . MaxValue ;
          return true ;
        }
        else if ( DateTime . Compare ( DateTime . Now , preWarningTime ) >= 0 )
        {
          alertPending = true ;
          PlayTimedSound ( String . IsNullOrEmpty ( options . WarningSound ) ? "Chime.mid" : options . WarningSound , options . GlobalVolume , true ) ;
          var warningIndex = alertTimes . FindIndex ( IsSameAskTime ) ;
          if ( warningIndex >= 00 && warningIndex < alertTimes . Count - 1 )
          preWarningTime = alertTimes [ warningIndex + 1 ] . AddMinutes ( - options . AlertPreWarning ) ;
          else preWarningTime = DateTime . MaxValue ;
          return true ;
        }
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
      return false ;
    }
    #endregion

    #region .  Event Handlers  .
    private void RaiseSettingsChanged ( Object sender , EventArgs args )
    {
      this . OnSettingsChanged ( new SettingsChangedEventArgs ( "Win_Size" ) ) ;
    }

    private void ClearPriceVolumes ( Object sender , EventArgs args )
    {
      try
      {
        if ( resetVolumeMenuItem . Checked == false )
        {
          foreach ( var row in priceRows )
          row . Volume = 0 ;
          lock ( syncRoot ) { animationCells . Clear ( ) ; }
          alertsAcknowledged = false ;
        }
        else
        {
          lock ( syncRoot ) { animationCells . Clear ( ) ; }
          alertsAcknowledged = true ;
        }
        OnSettingsChanged ( new SettingsChangedEventArgs ( String . Empty ) ) ;
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void HandleVolumeOptionChanged ( Object sender , EventArgs args )
    {
      try
      {
        if ( volumeAlertsMenuItem . Checked )
        {
          alertTrackingEnabled = true ;
          alertIntervalBox . Enabled = true ;
          alertCountBox . Enabled = true ;
          alertVolumeBox . Enabled = true ;
          volumeColorCombo . BackColor = Color . White ;
          timeWindowUpDown . BackColor = Color . White ;
        }
        else
        {
          alertTrackingEnabled = false ;
          if ( options . EnableVolumeAlerts == false )
          {
            alertIntervalBox . Enabled = false ;
            alertCountBox . Enabled = false ;
            alertVolumeBox . Enabled = false ;
            volumeColorCombo . BackColor = Color . Gray ;
            timeWindowUpDown . BackColor = Color . Gray ;
            ResetVolumeStats ( ) ;
          }
        }
        OnSettingsChanged ( new SettingsChangedEventArgs ( String . Empty ) ) ;
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }
    #endregion
    #region .  Delegates  .
    private void ResetVolumeStats ( )
    {
      try
      { bidCount = 0 ; volumeInTime = 0 ; askCount = 0 ; autoVolume = 0 ; lastTradeVolume = 0 ; volumeAtPrice = 0 ; lastBidIndex = 0 ; autoVolumeLevel = 0 ; lastVolumeTotal = 0 ; }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void HandleNewPriceOnlyChanged ( Object sender , EventArgs args )
    {
      try { NewPriceOnlyEnabled = newPriceOnlyMenuItem . Checked ; OnSettingsChanged ( new SettingsChangedEventArgs ( String . Empty ) ) ; }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }
    #endregion
    #region .  Control Handlers  .
    private void HandleVolumeAlertsChanged ( Object sender , EventArgs args )
    {
      try
      {
        options . EnableVolumeAlerts = volumeAlertsEnabledItem . Checked ;
        if ( options . EnableVolumeAlerts )
        { alertIntervalBox . Enabled = true ; alertCountBox . Enabled = true ; alertVolumeBox . Enabled = true ; volumeColorCombo . BackColor = Color . White ; timeWindowUpDown . BackColor = Color . White ; }
        else if ( alertTrackingEnabled == false )
        { alertIntervalBox . Enabled = false ; alertCountBox . Enabled = false ; alertVolumeBox . Enabled = false ; volumeColorCombo . BackColor = Color . Gray ; timeWindowUpDown . BackColor = Color . Gray ; ResetVolumeStats ( ) ; }
        clearVolumeButton . Enabled = volumeAlertsEnabledItem . Checked ;
        resetVolumeButton . Enabled = volumeAlertsEnabledItem . Checked ;
        sortButton . Enabled = volumeAlertsEnabledItem . Checked ;
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void HandleMuteClick ( Object sender , EventArgs args )
    {
      try
      { MuteButtonClick ( ) ; }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void OpenHelpLink ( Object sender , EventArgs args )
    {
      String url ; try
      { url = "https://schedule.example/getmarket?id=" + appInfo [ "Major" ] ;
        try
        { Process . Start ( url ) ; }
        catch ( Exception )
        {
          Clipboard . SetText ( appInfo [ "Major" ] ) ;
          F . MessageBox . Show ( "The volume schedule will now load in your default browser. If the page does not" + Environment . NewLine + Environment . NewLine +
          "open please follow these directions: Paste this key into the Market ID field on this page:" + Environment . NewLine +
          appInfo [ "Major" ] + Environment . NewLine + "and press the Query button." , "Need Help?" , MessageBoxButtons . OK ) ;
        }
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void OnTabSelecting ( Object sender , TabControlCancelEventArgs args )
    {
      try
      { if ( args . TabPage == helpTab ) recenterPending = true ; }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void OpenWizard ( Object sender , EventArgs args )
    {
      try
      { setupWizard = new Wizard ( this ) ; setupWizard . Initialize ( ) ; setupWizard . Show ( this ) ; }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void ShowHotkeyForm ( Object sender , EventArgs args )
    {
      try
      {
        using ( var hotkeyForm = new HotkeyForm ( this , globalHotkeys ) )
        { globalHotkeys = HotkeyForm . HotkeyRegister ; }
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void ShowOptions ( Object sender , EventArgs args )
    {
      try
      {
        var optionsForm = new OptionsForm ( options ) { Size = new Size ( 800 , 440 ) } ;
        optionsForm . PropertyEventHandler += new EventHandler < PropertyValueChangedEventArgs > ( HandlePropertyChanged ) ;
        optionsForm . StartPosition = FormStartPosition . CenterParent ;
        optionsForm . ShowDialog ( this ) ;
        optionsForm . Dispose ( ) ;
        ApplySettings ( ) ;
        OnSettingsChanged ( new SettingsChangedEventArgs ( "Settings Saved" ) ) ;
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void HandlePropertyChanged ( Object sender , PropertyValueChangedEventArgs args )
    {
      try
      {
        var deviceMatcher = new OutputDeviceNameMatcher ( ) ;
        deviceMatcher . DeviceName = args . ChangedItem . Value . ToString ( ) ;
        if ( String . IsNullOrEmpty ( deviceMatcher . DeviceName ) ) return ;
        var label = args . ChangedItem . Label != null ? args . ChangedItem . Label . Trim ( ) : default ( String ) ;
        if ( label == null ) return ;
        if ( deviceMatcher . DeviceName . Equals ( "SoundDevice" ) )
        if ( String . IsNullOrEmpty ( options . SoundDevice ) || options . SoundDevice . ToLower ( ) . Equals ( "no sound" ) )
        { logger . AddLog ( L . LogEntryType . Warning , "Cannot set sound mode to PriceSquawk soundfont while audio device is disabled!" ) ; return ; }
        if ( label == StringResolver . ResolveString ( -1267771528 ) )
        {
          if ( ! deviceMatcher . DeviceName . ToLower ( ) . Equals ( "no sound" ) && options . SoundMode == Soundfont . External )
          {
            if ( OutputDevice . InstalledDevices . FirstOrDefault ( deviceMatcher . MatchesDeviceName ) == null )
            {
              var installedNames = OutputDevice . InstalledDevices . Aggregate ( String . Empty ,
                ( names , device ) => names + device . Name + StringResolver . ResolveString ( -1267784414 ) ) ;
              logger . AddLog ( L . LogEntryType . Error , String . Format ( StringResolver . ResolveString ( -1267772097 ) , deviceMatcher . DeviceName , installedNames ) ) ;
            }
            else
            {
              InitializeSound ( ) ;
              logger . AddLog ( L . LogEntryType . Info , StringResolver . ResolveString ( -1267772034 ) + deviceMatcher . DeviceName ) ;
            }
          }
          else if ( deviceMatcher . DeviceName . ToLower ( ) . Contains ( StringResolver . ResolveString ( -1267772073 ) ) )
          {
            logger . AddLog ( L . LogEntryType . Error , StringResolver . ResolveString ( -1267771996 ) ) ;
            LoadSoundDevice ( ) ;
          }
        }
        else if ( label == StringResolver . ResolveString ( -1267771574 ) )
          InitializeSound ( ) ;
        else if ( label == StringResolver . ResolveString ( -1267771563 ) )
        {
          if ( options . SoundMode == Soundfont . Custom )
          {
            midiOutput . ChangeSoundFont ( deviceMatcher . DeviceName ) ;
            InitializeSoundEffectOptions ( midiOutput . GetSoundfontPresets ( ) ) ;
            logger . AddLog ( L . LogEntryType . Warning , StringResolver . ResolveString ( -1267772021 ) + deviceMatcher . DeviceName ) ;
          }
        }
        else if ( label == StringResolver . ResolveString ( -1267771488 ) )
        {
          if ( options . SoundMode == Soundfont . PriceSquawk && options . IsPro && ( Boolean ) args . ChangedItem . Value )
          { BidBox . SelectedValue = StringResolver . ResolveString ( -1267771934 ) ; AskBox . SelectedValue = StringResolver . ResolveString ( -1267771960 ) ; BidAskPitchCheckBox . Checked = true ; }
        }
        else if ( label == StringResolver . ResolveString ( -1267771507 ) )
        { GlobalVolumeTrackBar . Value = options . GlobalVolume ; ScaleVolumeSettings ( Convert . ToDouble ( args . OldValue ) ) ; }
        else if ( label == StringResolver . ResolveString ( -1267771497 ) )
        { squawkMenuItem . Checked = ( SquawkMode ) args . ChangedItem . Value > ( 0 ) ; squawkMode = ( SquawkMode ) args . ChangedItem . Value ; }
        else if ( label == StringResolver . ResolveString ( -1267771423 ) ||
          label == StringResolver . ResolveString ( -1267771448 ) ||
          label == StringResolver . ResolveString ( -1267771440 ) )
          ApplyVolumeThresholds ( ) ;
        else if ( label == StringResolver . ResolveString ( -1267771826 ) ||
          label == StringResolver . ResolveString ( -1267771823 ) ||
          label == StringResolver . ResolveString ( -1267771713 ) ||
          label == StringResolver . ResolveString ( -1267771769 ) ||
          label == StringResolver . ResolveString ( -1267771667 ) ||
          label == StringResolver . ResolveString ( -1267771649 ) ||
          label == StringResolver . ResolveString ( -1267771701 ) ||
          label == StringResolver . ResolveString ( -1267771695 ) )
        {
          if ( ! AlertBox . Items . Contains ( args . ChangedItem . Value ) &&
          ! IsKnownSound ( args . ChangedItem . Value . ToString ( ) ) )
          {
            MessageBox . Show ( String . Format ( StringResolver . ResolveString ( -1267771946 ) , deviceMatcher . DeviceName , label ) ) ;
            args . ChangedItem . PropertyDescriptor . SetValue ( ( ( OptionsForm ) sender ) . propertyGrid . SelectedObject , args . OldValue ) ;
          }
        }
        var parentLabel = args . ChangedItem . Parent . Label . Trim ( ) ;
        if ( parentLabel == StringResolver . ResolveString ( -1267772238 ) )
        if ( ! options . AutoVolumeSettings . EnableTradeSounds && options . AutoVolumeSettings . VolumeAlertMode == 0 )
        { volumeAnalysis . Reset ( ) ; volumeAnalysis . ControlMode = options . VolumeMode ; }
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }

    private void LoadSoundDevice ( )
    {
      try
      {
        if ( ! options . SoundDevice . Contains ( StringResolver . ResolveString ( -1267772265 ) ) ) return ;
        var soundFile = options . SoundDevice . Split ( ':' ) [ 1 ] ;
        if ( soundFile . Equals ( loadedSoundFile ) ) return ;
        if ( midiOutput . CreateStream ( soundFile ) )
        loadedSoundFile = soundFile ;
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }
    #endregion
    #region .  Visualizer  .
    internal void RefreshVolumeProfile ( )
    {
      try
      {
        ClearEqualizerVolumes ( ) ;
        if ( options . VolumeProfileEnabled || options . VolumeProfileTextEnabled )
        lock ( volumeProfileList . VpLock )
        { RefreshVolumeProfiles ( ) ; }
      }
      catch ( Exception ex )
      { logger . AddLog ( L . LogEntryType . Error , MethodInfo . GetCurrentMethod ( ) , ex ) ; }
    }
    #endregion
    #endregion
  }
}

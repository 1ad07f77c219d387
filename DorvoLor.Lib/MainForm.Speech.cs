/*
 * Turns inside-market events and volume alerts into sound on a MIDI output, either as short note
 * patterns or as spoken word sequences. ScheduleSquawk is the entry for market events: with the
 * PriceSquawk soundfont and bid/ask voice enabled it hands off to SpeakMarketEvent, which speaks
 * bid and ask prices through SpeakPrice and plays a squawk for the other events. Otherwise it
 * sends a fixed note or schedules a short arpeggio around currentPitch on midiClock, followed by a
 * scheduled CallbackHandlerClockSquawkEvents callback. Volume alerts enter through
 * ApplyVolumeControl, which picks the settings for the alert's mode and passes them on to
 * DispatchVolumeAlert, PlayTimeSalesAlert or the auto-volume loop in HandleAutoVolume. Form state
 * such as lock counts, currentPitch, lastSpokenCents, alertPending and the auto-loop fields is
 * shared and updated across these calls, and caught exceptions are logged rather than rethrown.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Midi;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib {
    public partial class MainForm : Form {
        /// <summary>
        /// Returns true only when lockCount is 0, which callers treat as "stay silent" and return
        /// at once. Any other count returns false, so the event plays. It also maps the count to
        /// vol: 1 gives 0, 2 gives 127, 3 gives 63, and any other value, negative ones included,
        /// gives 127.
        /// </summary>
        private static bool TryGetVelocity(int lockCount, out int vol) {
            // The out parameter must be assigned before the early return in case 0, so it starts
            // at 0.
            vol = 0;
            try {
                switch (lockCount) {
                    case 0:
                        return true;
                    case 1:
                        vol = 0;
                        break;
                    case 2:
                        vol = 127;
                        break;
                    case 3:
                        vol = 63;
                        break;
                    default:
                        vol = 127;
                        break;
                }
                return false;
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
            return false;
        }
        /// <summary>
        /// Splits priceNumber into place-value pieces and plays them from most to least
        /// significant, followed by priceMod. For example, 1234 becomes pieces 34, 200 and 1000,
        /// which play as 1000, 200, 34 and then priceMod. Zero digits are skipped, so 0 plays only
        /// priceMod.
        /// </summary>
        private void SpeakNumber(long priceNumber, string priceMod, int delay, bool announceMod) {
            try {
                // Holds at most ten pieces. The last two digits take one slot and each further
                // digit takes at most one more.
                var priceStringPieces = new string[10];
                var priceStringLength = 0;
                // The last two digits form a single piece. For 1234 this is 34, and for 1200 it is
                // 0, so nothing is added.
                long digit = priceNumber%100;
                if (digit != 0)
                    priceStringPieces[priceStringLength++] = digit.ToString(StringResolver.ResolveString(-1267782415));
                // tesNum steps through 1000, 10000 and so on while priceNumber*10 > tesNum/10. For
                // 1234 the loop runs with 1000, 10000 and 100000, and stops at 1000000 because
                // 12340 is not above 100000.
                for (var tesNum = 1000; priceNumber*10 > tesNum/10; tesNum *= 10) {
                    // Isolates one digit at its place value. For 1234 with tesNum 1000 this is 234
                    // - 34 = 200, and with tesNum 10000 it is 1234 - 234 = 1000.
                    digit = priceNumber%tesNum - priceNumber%(tesNum/10);
                    if (digit != 0)
                        priceStringPieces[priceStringLength++] = digit.ToString(StringResolver.ResolveString(-1267782415));
                }
                // Keeps the piece count, because priceStringLength is counted back down to 0 while
                // the pieces are read in reverse.
                var priceStringLengthNotAnnoucned = priceStringLength;
                // The extra slot is for priceMod at the end.
                var priceString = new string[priceStringLengthNotAnnoucned + 1];
                for (var i = 0; i < priceStringLengthNotAnnoucned; ++i)
                    priceString[i] = announceMod ? (priceStringPieces[--priceStringLength] + StringResolver.ResolveString(-1267791308)) : priceStringPieces[--priceStringLength];
                priceString[priceStringLengthNotAnnoucned] = priceMod;
                PlayWordsWithPauses(priceString, delay);
            }
            #region Exception
            catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
            #endregion
        }

        /// <summary>
        /// Sends modes above 2, and any sound mode other than PriceSquawk, to the overload that
        /// takes a time of 0f. Only modes 0 to 2 under PriceSquawk go through RouteVolumeAlert.
        /// </summary>
        void DispatchVolumeAlert(PendingAlert alert, UserOptions.VolumeSettings volumeSettings) {
            try {
                if ((int) volumeSettings.VolumeAlertMode > 2 || options.SoundMode != Soundfont.PriceSquawk)
                    DispatchVolumeAlert(alert, volumeSettings, 0f);
                else
                    RouteVolumeAlert(alert, volumeSettings);
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// Bid/offer volume alerts go to PlayBidOfferAlert, and every other mode goes to
        /// PlayVolumeAlert.
        /// </summary>
        private void RouteVolumeAlert(PendingAlert alert, UserOptions.VolumeSettings volumeSettings) {
            try {
                if (alert.GetMode() == VolumeControlMode.BidOfferVolume)
                    PlayBidOfferAlert(alert, volumeSettings);
                else
                    PlayVolumeAlert(alert, volumeSettings);
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Plays the sound for one market event at the given clock time. A time of 0 means "now".
        /// After a played sound it schedules CallbackHandlerClockSquawkEvents, timed to follow the
        /// last note.
        /// </summary>
        public void ScheduleSquawk(InsideMarketEvent type, float time = 0f, bool tuneSeq = false) {
            int lineup;
            try {
                int vol;
                // Every arpeggio is built as offsets from this one snapshot of currentPitch.
                int basePitch = (int) currentPitch;
                // Nothing is sent or scheduled while the MIDI output device is closed.
                if (!SoundOutputDevice.Instance.MidiOutputDevice.IsOpen)
                    return;

                // A time within 1e-07 of zero counts as unset and is replaced by the current clock
                // time.
                if (Math.Abs(time) < 1e-07)
                    time = midiClock.Time;

                // Voice and soundfont mode
                if (options.SoundMode == Soundfont.PriceSquawk && options.EnableBidAskVoice)
                {
                    // Voice mode replaces the note patterns entirely, so none of the MIDI code
                    // below runs.
                    SpeakMarketEvent(type);
                    return;
                }

                // Note velocity comes from the trade sound volume or from the global volume,
                // depending on the option.
                int priceSqawkVol = options.SquawkUseTradeSoundVolume ? tradeVolume : options.GlobalVolume;
                // music mode 
                switch (type) {
                    case InsideMarketEvent.BidPriceAnnounce:
                        // A non-negative activeNote is a fixed note that replaces the
                        // price-derived pitch. Otherwise a timed note is played at the pitch
                        // GetBidPitch derives from bidPrice.
                        if (activeNote >= 0)
                            new NoteOnMessage(midiOutput, primaryChannel, (Pitch) activeNote, priceSqawkVol, time).SendNow();
                        else
                            new NoteOnOffMessage(midiOutput, primaryChannel, GetBidPitch(bidPrice), priceSqawkVol, time, midiClock, noteDuration).SendNow();
                        // The announce cases schedule the callback 70 clock units after the
                        // current clock time, not after the time argument.
                        midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, midiClock.Time + 70));
                        break;
                    case InsideMarketEvent.AskPriceAnnounce:
                        if (askPitch >= 0)
                            new NoteOnMessage(midiOutput, secondaryChannel, (Pitch) askPitch, priceSqawkVol, time).SendNow();
                        else new NoteOnOffMessage(midiOutput, secondaryChannel, GetOfferPitch(askPrice), priceSqawkVol, time, midiClock, noteDuration).SendNow();
                        midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, midiClock.Time + 70));
                        break;
                    case InsideMarketEvent.OfferLifted:
                        // A lock count of 0 suppresses the event. That includes the fixed-note
                        // branch, and no callback is scheduled.
                        if (TryGetVelocity(offerLockCount, out vol)) return;
                        if (askPitch >= 0)
                        {
                            new NoteOnMessage(midiOutput, secondaryChannel, (Pitch) askPitch, priceSqawkVol, time).SendNow();
                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 50));
                        }
                        else
                        {
                            // Three rising notes, each 4 semitones above the one before. With
                            // basePitch 60 they are 64, 68 and 72, starting at time+10, time+20+d
                            // and time+30+2d, where d is noteDuration.
                            lineup = 4;
                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel, ToPitch(basePitch + lineup),
                                priceSqawkVol, time+10, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                                ToPitch(basePitch + lineup + lineup),
                                priceSqawkVol, time + 20 + noteDuration, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                                ToPitch(basePitch + lineup + lineup + lineup),
                                priceSqawkVol, time + 30 + noteDuration + noteDuration, midiClock, noteDuration));

                            // The callback lands at time+30+3d, just as the third note ends.
                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents,  time+30 + noteDuration + noteDuration + noteDuration));
                        }
                        break;
                    case InsideMarketEvent.BidTaken:
                        // Bid-side events are gated by bidLockCount and offer-side events by
                        // offerLockCount. Each case below reads a specific one of the two.
                        if (TryGetVelocity(bidLockCount, out vol))
                            return;

                        if (activeNote >= 0)
                        {
                            new NoteOnMessage(midiOutput, primaryChannel, (Pitch) activeNote, priceSqawkVol, time).SendNow();
                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 50));
                        }
                        else
                        {
                            // A falling mirror of OfferLifted on the primary channel. With
                            // basePitch 60 the notes are 57, 54 and 51.
                            lineup = 3;
                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel, ToPitch(basePitch - lineup), priceSqawkVol, time + 10, midiClock,
                                noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                                ToPitch(basePitch - lineup - lineup), priceSqawkVol, time + 20 + noteDuration, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                                ToPitch(basePitch - lineup - lineup - lineup),
                                priceSqawkVol, time + 30 + noteDuration + noteDuration, midiClock, noteDuration));

                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 30 + noteDuration + noteDuration + noteDuration));
                        }
                        break;
                    case InsideMarketEvent.Unknown:
                        // With bid/ask alerts off, nothing sounds, but the callback is still
                        // scheduled at time+10.
                        if (!options.EnableBidAskAlert)
                        {
                           midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 10));
                            break;
                        }

                        // alertNote uses its own alertChannel. The fallback pattern below plays on
                        // primaryChannel instead.
                        if (alertNote >= 0)
                        {
                            new NoteOnMessage(midiOutput, alertChannel, (Pitch) alertNote, priceSqawkVol, time).SendNow();
                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 70));
                        }
                        else
                        {
                            // A five-note figure stepping 3 semitones: base-3, base, base+3, base,
                            // base-3. With basePitch 60 that is 57, 60, 63, 60 and 57, each note
                            // starting 10 units plus one noteDuration after the previous one.
                            lineup = 3;
                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel, ToPitch(basePitch - lineup), priceSqawkVol, time + 10, midiClock,
                                noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel, ToPitch(basePitch), priceSqawkVol, time + 20 + noteDuration, midiClock,
                                noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel, ToPitch(basePitch + lineup), priceSqawkVol,
                                time + 30 + noteDuration + noteDuration, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel, ToPitch(basePitch), priceSqawkVol,
                                time + 40 + noteDuration + noteDuration + noteDuration, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel, ToPitch(basePitch - lineup), priceSqawkVol,
                                time + 50 + noteDuration + noteDuration + noteDuration + noteDuration, midiClock, noteDuration));

                            // time+70+5d comes 20 units after the fifth note ends.
                            midiClock.Schedule(
                                new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 70 + noteDuration + noteDuration + noteDuration + noteDuration + noteDuration));
                        }
                        break;
                    case InsideMarketEvent.NewBid:
                        // NewBid is gated by offerLockCount. Its fixed-note path uses
                        // primaryChannel, while its two-note pattern uses secondaryChannel.
                        if (TryGetVelocity(offerLockCount, out vol))
                            return;

                        if (activeNote >= 0)
                        {
                            new NoteOnMessage(midiOutput, primaryChannel, (Pitch) activeNote, priceSqawkVol, time).SendNow();
                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 50));
                        }
                        else
                        {
                            // Two rising notes, base+4 and base+8, which are 64 and 68 for
                            // basePitch 60. The callback follows at time+20+2d.
                            lineup = 4;
                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                                ToPitch(basePitch + lineup), priceSqawkVol, time + 10, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                                ToPitch(basePitch + lineup + lineup), priceSqawkVol, time + 20 + noteDuration, midiClock,
                                noteDuration));

                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 20 + noteDuration + noteDuration));
                        }
                        break;
                    case InsideMarketEvent.NewOffer:
                        // NewOffer is gated by bidLockCount. Its fallback plays base-3 and base-6
                        // on primaryChannel.
                        if (TryGetVelocity(bidLockCount, out vol))
                            return;

                        if (askPitch >= 0)
                        {
                            new NoteOnMessage(midiOutput, secondaryChannel, (Pitch) askPitch, priceSqawkVol, time).SendNow();
                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 50));
                        }
                        else
                        {
                            lineup = 3;
                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel, ToPitch(basePitch - lineup),
                                priceSqawkVol, time + 10, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                                ToPitch(basePitch - lineup - lineup), priceSqawkVol, time + 20 + noteDuration, midiClock,
                                noteDuration));

                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 20 + noteDuration + noteDuration));
                        }
                        break;
                    case InsideMarketEvent.BidPulled:
                        if (TryGetVelocity(bidLockCount, out vol))
                            return;

                        if (activeNote >= 0)
                        {
                            new NoteOnMessage(midiOutput, primaryChannel, (Pitch) activeNote, priceSqawkVol, time).SendNow();
                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 50));
                        }
                        else
                        {
                            // Starts one step lower than BidTaken: base-6 and then base-9, which
                            // are 54 and 51 for basePitch 60.
                            lineup = 3;
                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                                ToPitch(basePitch - lineup - lineup), priceSqawkVol, time + 10, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, primaryChannel,
                                ToPitch(basePitch - lineup - lineup - lineup), priceSqawkVol, time + 20 + noteDuration, midiClock,
                                noteDuration));

                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 20 + noteDuration + noteDuration));
                        }
                        break;
                    case InsideMarketEvent.OfferPulled:
                        if (TryGetVelocity(offerLockCount, out vol))
                            return;

                        if (askPitch >= 0)
                        {
                            new NoteOnMessage(midiOutput, secondaryChannel, (Pitch) askPitch, priceSqawkVol, time).SendNow();
                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 50));
                        }
                        else
                        {
                            // Starts one step higher than OfferLifted: base+8 and then base+12,
                            // which are 68 and 72 for basePitch 60.
                            lineup = 4;
                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                                ToPitch(basePitch + lineup + lineup), priceSqawkVol, time + 10, midiClock, noteDuration));

                            midiClock.Schedule(new NoteOnOffMessage(midiOutput, secondaryChannel,
                                ToPitch(basePitch + lineup + lineup + lineup), priceSqawkVol, time + 20 + noteDuration, midiClock,
                                noteDuration));

                            midiClock.Schedule(new CallbackMessage(CallbackHandlerClockSquawkEvents, time + 20 + noteDuration + noteDuration));
                        }
                        break;
                    // Any other event value plays nothing and schedules no callback.
                    default:
                        break;
                }
            }
            #region Exception
            catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
            #endregion
        }
        /// <summary>
        /// Voice counterpart of ScheduleSquawk. Bid and ask announcements speak a price with a
        /// resolved suffix, and the other events play one of two resolved squawks.
        /// </summary>
        private void SpeakMarketEvent(InsideMarketEvent e) {
            try {
                // Each squawk event selects between two resolved strings with this flag.
                bool isMale = options.EnableMaleVoice;
                switch (e) {
                    case InsideMarketEvent.BidPriceAnnounce:
                        // These two resolved suffixes are the same values SpeakPrice compares
                        // against to detect a bid/ask announcement.
                        SpeakPrice(bidPrice, StringResolver.ResolveString(-1267784375));
                        break;
                    case InsideMarketEvent.AskPriceAnnounce:
                        SpeakPrice(askPrice, StringResolver.ResolveString(-1267782164));
                        break;
                    case InsideMarketEvent.NewBid:
                        PlaySquawk(isMale ? StringResolver.ResolveString(-1267782153) : StringResolver.ResolveString(-1267782176));
                        break;
                    case InsideMarketEvent.NewOffer:
                        PlaySquawk(isMale ? StringResolver.ResolveString(-1267782185) : StringResolver.ResolveString(-1267782202));
                        break;
                    case InsideMarketEvent.BidPulled:
                        PlaySquawk(isMale ? StringResolver.ResolveString(-1267782608) : StringResolver.ResolveString(-1267782624));
                        break;
                    case InsideMarketEvent.OfferPulled:
                        PlaySquawk(isMale ? StringResolver.ResolveString(-1267782546) : StringResolver.ResolveString(-1267782628));
                        break;
                    case InsideMarketEvent.BidTaken:
                        PlaySquawk(isMale ? StringResolver.ResolveString(-1267782587) : StringResolver.ResolveString(-1267782540));
                        break;
                    case InsideMarketEvent.OfferLifted:
                        PlaySquawk(isMale ? StringResolver.ResolveString(-1267782496) : StringResolver.ResolveString(-1267782570));
                        break;
                    case InsideMarketEvent.Unknown:
                        PlaySquawk(isMale ? StringResolver.ResolveString(-1267782499) : StringResolver.ResolveString(-1267782514));
                        break;
                    default:
                        break;
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Builds up to five words for a price and plays them with PlayWordSequence. Non-fractional
        /// prices with a tick size below 1 take the short path that stops before the grid lookup.
        /// All other prices take their modifier word from the matching price-grid row.
        /// </summary>
        private void SpeakPrice(double price, string suffix) {
            // PriceBox carries the price as Distance. That value is used for splitting into whole
            // and fraction and for matching rows in priceRows.
            var priceBox = new PriceBox();
            priceBox.Distance = price;
            try {
                // At most four slots are filled: the leading suffix, two words for the last two
                // digits, and a closing word.
                var words = new string[5];
                var wordCount = 0;
                // Only suffixes equal to the two bid/ask resolved strings count as an
                // announcement. Any other suffix is spoken first as its own word.
                bool isBidOrAsk = suffix == StringResolver.ResolveString(-1267784375) || suffix == StringResolver.ResolveString(-1267782164);
                int velocity = options.GlobalVolume;
                if (isBidOrAsk) {
                    velocity = options.SquawkUseTradeSoundVolume ? tradeVolume : options.GlobalVolume;
                    // A bid/ask announcement at velocity 0 plays nothing and clears alertPending.
                    if (velocity == 0) {
                        alertPending = false;
                        return;
                    }
                }
                if (!isBidOrAsk)
                    words[wordCount++] = suffix;

                // With a tick size below 1, the last two digits of the whole part are spoken
                // separately from the fractional part.
                if (tickSize < 1d) {
                    int wholePart = (int) Math.Truncate(priceBox.Distance);
                    double fraction = priceBox.Distance - wholePart;
                    // The last two digits of the whole part. For 4512.5 the whole part is 4512 and
                    // this value is 12.
                    int cents = wholePart % 100;
                    // For bid/ask, the two digits are spoken only when they differ from the last
                    // spoken value. Other suffixes always speak them. After a change,
                    // lastSpokenCents takes the new value.
                    if (cents != lastSpokenCents || !isBidOrAsk) {
                        words[wordCount++] = options.EnableMaleVoice ? StringResolver.ResolveString(-1267782429) : StringResolver.ResolveString(-1267782420);
                        words[wordCount++] = options.EnableMaleVoice
                            ? (wholePart % 100).ToString(StringResolver.ResolveString(-1267782415)) + StringResolver.ResolveString(-1267791308)
                            : (wholePart % 100).ToString(StringResolver.ResolveString(-1267782415));
                        lastSpokenCents = cents;
                    }
                    // A whole-number price ends here with one closing word. The closing word is
                    // combined with the suffix for bid/ask and stands alone otherwise.
                    if (Math.Abs(fraction) < 1e-07) {
                        // The closing word is written at wordCount without advancing it. Unfilled
                        // slots in the array stay null.
                        if (isBidOrAsk)
                            words[wordCount] = options.EnableMaleVoice
                                ? StringResolver.ResolveString(-1267782456) + suffix + StringResolver.ResolveString(-1267791308)
                                : StringResolver.ResolveString(-1267782456) + suffix;
                        else
                            words[wordCount] = options.EnableMaleVoice ? StringResolver.ResolveString(-1267782436) : StringResolver.ResolveString(-1267782456);
                        PlayWordSequence(words, velocity);
                        return;
                    }
                }

                // Finds the first row whose price lies within the box's distance. A miss gives a
                // default value, whose IndexOf is -1.
                var priceData = priceRows.FirstOrDefault(priceBox.IsPriceWithinDistance);
                int rowIndex = priceRows.IndexOf(priceData);
                // With no matching row, nothing is spoken and alertPending is cleared.
                if (rowIndex == -1) {
                    alertPending = false;
                    return;
                }

                // Relies on priceRows and the grid rows being in the same order, so the list index
                // also addresses the grid row.
                string priceString = priceGrid.Rows[rowIndex].Cells[StringResolver.ResolveString(-1267782445)].EditedFormattedValue.ToString();
                // Takes the last two characters of the displayed price plus a resolved string.
                // Cell text shorter than two characters makes Substring throw, and the catch below
                // logs it.
                string priceModifier = priceString.Substring(priceString.Length - 2) + StringResolver.ResolveString(-1267782880);
                // Dots become zeros. For text ending in ".5", the first two characters become
                // "05".
                priceModifier = priceModifier.Replace('.', '0');
                // For these three modifier values, the modifier and the suffix form a single word.
                if (priceModifier == StringResolver.ResolveString(-1267782856) || priceModifier == StringResolver.ResolveString(-1267782862) || priceModifier == StringResolver.ResolveString(-1267782908)) {
                    if (isBidOrAsk)
                        words[wordCount] = options.EnableMaleVoice ? priceModifier + suffix + StringResolver.ResolveString(-1267791308) : priceModifier + suffix;
                    else
                        words[wordCount] = options.EnableMaleVoice ? priceModifier + StringResolver.ResolveString(-1267791308) : priceModifier;
                } else {
                    // Otherwise the modifier is its own word, and a bid/ask suffix follows as a
                    // separate word.
                    words[wordCount++] = options.EnableMaleVoice ? priceModifier + StringResolver.ResolveString(-1267791308) : priceModifier;
                    if (isBidOrAsk)
                        words[wordCount] = options.EnableMaleVoice ? suffix + StringResolver.ResolveString(-1267791308) : suffix;
                }
                PlayWordSequence(words, velocity);
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Routes an alert by its volume-control mode to the settings block for that mode. Modes
        /// not listed here are ignored.
        /// </summary>
        void ApplyVolumeControl(PendingAlert alert) {
            try {
                switch (alert.GetMode()) {
                    case VolumeControlMode.TimeAndSales:
                        // Time-and-sales alerts in modes 0 to 2 under PriceSquawk are spoken,
                        // using the voice choice from the time-and-sales settings. Other alerts go
                        // straight to the timed overload.
                        if ((int) options.TimeSalesVolumeSettings.VolumeAlertMode <= 2 && options.SoundMode == Soundfont.PriceSquawk) {
                            bool enableVolumeMaleVoice = options.TimeSalesVolumeSettings.EnableVolumeMaleVoice;

                            PlayTimeSalesAlert(alert, enableVolumeMaleVoice);
                        } else
                            DispatchVolumeAlert(alert, options.TimeSalesVolumeSettings, 0f);
                        break;
                    case VolumeControlMode.VolumeAtPrice:
                        DispatchVolumeAlert(alert, options.VolAtPriceVolumeSettings);

                        break;
                    case VolumeControlMode.VolumeInTime:
                        var vint = options.VolInTimeVolumeSettings;
                        DispatchVolumeAlert(alert, vint);
                        break;
                    case VolumeControlMode.Auto:
                        var volume = options.AutoVolumeSettings;
                        // Auto mode enters the looping handler only when pit background is on and
                        // the alert mode is OneOff. Otherwise it is dispatched like the other
                        // modes.
                        if (options.PitBackGround && options.AutoVolumeSettings.VolumeAlertMode == VolumeAlertMode.OneOff)
                            HandleAutoVolume(alert, volume);
                        else
                            DispatchVolumeAlert(alert, volume);
                        break;
                    case VolumeControlMode.VolumeProfileFixed:
                        var vpf = options.VpVolumeSettings;
                        DispatchVolumeAlert(alert, vpf);
                        break;
                    case VolumeControlMode.VolumeProfileRelative:
                        var vpr = options.RelativeVpVolumeSettings;
                        DispatchVolumeAlert(alert, vpr);
                        break;
                    case VolumeControlMode.SmartVolume:
                        var si = options.SmartVolumeSettings;
                        DispatchVolumeAlert(alert, si);
                        break;
                    case VolumeControlMode.BidOfferVolume:
                        var bid = options.BidOfferAlertSettings;
                        DispatchVolumeAlert(alert, bid);
                        break;
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// A small state machine for the auto-volume loop. It uses a threshold of 10 on the alert's
        /// ask value, read as an int, to split increased volume from dropped volume.
        /// </summary>
        private void HandleAutoVolume(PendingAlert alert, UserOptions.VolumeSettings volumeSettings) {
            try {
                // The first alert outside a loop always plays. It records whether it was above or
                // below the threshold and starts the loop callback.
                if (autoLoopState == AutoLoopState.NoLoop) {
                    DispatchVolumeAlert(alert, volumeSettings);

                    if ((int) alert.GetAskAlert() >= 10) {
                        autoLoopState = AutoLoopState.VolumeIncreased;
                        increasingAlert = alert.GetAskAlert();
                    } else {
                        autoLoopState = AutoLoopState.VolumeDropped;
                        dropAlert = alert.GetAskAlert();
                    }

                    // The loop callback fires PitInterval*100 clock units later. For a PitInterval
                    // of 5 that is 500 units.
                    midiClock.Schedule(new CallbackMessage(CallbackHandlerLoopSound, midiClock.Time + options.PitInterval*100));
                } else {
                    // While a loop is running, an alert at or above the threshold plays only if it
                    // is higher than the last increasing value.
                    if ((int) alert.GetAskAlert() >= 10)
                        // Volume just increased
                    {
                        if ((int) alert.GetAskAlert() > (int) increasingAlert)
                            //New Volume is more than the old Volume
                        {
                            DispatchVolumeAlert(alert, volumeSettings);
                        } else
                            alertPending = false;
                        // The latest value is stored even when it did not play, so the next alert
                        // is compared against it.
                        increasingAlert = alert.GetAskAlert();
                        autoLoopState = AutoLoopState.VolumeIncreased;
                    } else if ((int) alert.GetAskAlert() < 10) // the new vol is below threshold
                    {
                        autoLoopState = AutoLoopState.VolumeDropped;
                        dropAlert = alert.GetAskAlert();
                        alertPending = false;
                    }
                }
            } catch (Exception ex) {
                logger.AddLog(LogEntryType.Error, MethodInfo.GetCurrentMethod(), ex);
            }
        }
    }
}

/*
 * Turns user-entered text into the library's band, modulation, time-slot and sub-frame enums.
 * Matching ignores letter case because each input, or each token of a list, is upper-cased before
 * comparison, and a null input throws NullReferenceException. Single-value converters switch on
 * the whole string. Mask converters split on commas and OR in one flag per token. The GSM band
 * converter throws NtaBlockException on an unknown name, while the other converters throw
 * ArgumentException, which callers such as GsmTXDacRequest catch and rewrap.
 */
using System;

namespace Nokia.NtaBlockLibrary.Utility
{
    public class StringConversions
    {
        /// <summary>
        /// GSM and EDGE names of the same frequency map to the same band, so "edge900" and "GSM900"
        /// both give GsmBand.GSM900.
        /// </summary>
        public static GsmBand Convert(string strGsmBand)
        {
            switch (strGsmBand.ToUpper())
            {
                case "GSM850":
                case "EDGE850":
                    return GsmBand.GSM850;
                case "GSM900":
                case "EDGE900":
                    return GsmBand.GSM900;
                case "GSM1800":
                case "EDGE1800":
                    return GsmBand.GSM1800;
                case "GSM1900":
                case "EDGE1900":
                    return GsmBand.GSM1900;
                default:
                    // The message repeats the rejected text and lists all eight accepted names.
                    throw new NtaBlockException("Band : " + strGsmBand + " is not a recognized band. \"GSM850\" \"GSM900\" \"GSM1800\" \"GSM1900\" \"EDGE850\" \"EDGE900\" \"EDGE1800\" \"EDGE1900\" are valid names.");
            }
        }

        /// <summary>
        /// Tokens are not trimmed, so "0, 1" fails on " 1". An empty string splits into one empty
        /// token and throws. Repeated tokens do no harm because OR-ing a flag twice changes
        /// nothing.
        /// </summary>
        public static LteSubFrames ConvertToLteSubFrames(string strBitMask)
        {
            var sfMask = LteSubFrames.None;
            foreach (var sfString in strBitMask.Split(','))
            {
                switch (sfString.ToUpper())
                {
                    // NONE clears everything gathered so far, but later tokens still add to the
                    // mask. For example, "1,NONE,3" yields SF3 only.
                    case "NONE":
                        sfMask = LteSubFrames.None;
                        break;
                    case "0":
                        sfMask = sfMask | LteSubFrames.SF0;
                        break;
                    case "1":
                        sfMask = sfMask | LteSubFrames.SF1;
                        break;
                    case "2":
                        sfMask = sfMask | LteSubFrames.SF2;
                        break;
                    case "3":
                        sfMask = sfMask | LteSubFrames.SF3;
                        break;
                    case "4":
                        sfMask = sfMask | LteSubFrames.SF4;
                        break;
                    case "5":
                        sfMask = sfMask | LteSubFrames.SF5;
                        break;
                    case "6":
                        sfMask = sfMask | LteSubFrames.SF6;
                        break;
                    case "7":
                        sfMask = sfMask | LteSubFrames.SF7;
                        break;
                    case "8":
                        sfMask = sfMask | LteSubFrames.SF8;
                        break;
                    case "9":
                        sfMask = sfMask | LteSubFrames.SF9;
                        break;

                    default:
                        throw new ArgumentException("Error in Activity parameter");
                }
            }
            // The returned mask is the union of every token after the last NONE, or of all tokens
            // if there was none.
            return sfMask;
        }

        /// <summary>
        /// Accepts exactly QPSK, QAM16 or QAM64 in any letter case. Anything else throws
        /// ArgumentException naming the valid choices.
        /// </summary>
        public static LteModulation ConvertToLteModulation(string strModulation)
        {
            LteModulation modulation;
            switch (strModulation.ToUpper())
            {
                case "QPSK":
                    modulation = LteModulation.Qpsk;
                    break;
                case "QAM16":
                    modulation = LteModulation.Qam16;
                    break;
                case "QAM64":
                    modulation = LteModulation.Qam64;
                    break;

                default:
                    throw new ArgumentException("Modulation type = \"" + strModulation +
                        "\" is not a recognised LTE modulation type. Valid types are \"QPSK\", \"QAM16\", or \"QAM64\".");
            }
            return modulation;
        }

        /// <summary>
        /// Follows the same token rules as ConvertToLteSubFrames, but for slots 0 to 7. "0,1"
        /// yields TS0|TS1, "8" throws, and "NONE" alone gives an empty mask.
        /// </summary>
        public static GsmTimeSlots ConvertToGsmTimeSlots(string strModulationMask)
        {
            var activityMask = GsmTimeSlots.None;
            foreach (var tsString in strModulationMask.Split(','))
            {
                switch (tsString.ToUpper())
                {
                    case "NONE":
                        activityMask = GsmTimeSlots.None;
                        break;
                    case "0":
                        activityMask = activityMask | GsmTimeSlots.TS0;
                        break;
                    case "1":
                        activityMask = activityMask | GsmTimeSlots.TS1;
                        break;
                    case "2":
                        activityMask = activityMask | GsmTimeSlots.TS2;
                        break;
                    case "3":
                        activityMask = activityMask | GsmTimeSlots.TS3;
                        break;
                    case "4":
                        activityMask = activityMask | GsmTimeSlots.TS4;
                        break;
                    case "5":
                        activityMask = activityMask | GsmTimeSlots.TS5;
                        break;
                    case "6":
                        activityMask = activityMask | GsmTimeSlots.TS6;
                        break;
                    case "7":
                        activityMask = activityMask | GsmTimeSlots.TS7;
                        break;

                    default:
                        throw new ArgumentException("Error in Activity parameter. ");
                }
            }
            return activityMask;
        }

        /// <summary>
        /// Recognises only GMSK and PSK8, so a spelling such as "8PSK" throws ArgumentException.
        /// </summary>
        public static GsmModulation ConvertToGsmModulation(string strModulation)
        {
            GsmModulation modulation;
            switch (strModulation.ToUpper())
            {
                case ("GMSK"):
                    modulation = GsmModulation.GMSK;
                    break;
                case ("PSK8"):
                    modulation = GsmModulation.PSK8;
                    break;

                default:
                    throw new ArgumentException("Modulation type = \"" + strModulation +
                        "\" is not a recognised GSM modulation type. Valid types are \"GMSK\", or \"PSK8\".");
            }
            return modulation;
        }

        public static TdScdmaBand ConvertToTdScdmaBand(string strTdScdmaBand)
        {
            TdScdmaBand band;
            switch (strTdScdmaBand.ToUpper())
            {
                case "TDSCDMA1":
                    band = TdScdmaBand.I;
                    break;
                case "TDSCDMA2":
                    band = TdScdmaBand.II;
                    break;

                default:
                    throw new ArgumentException("Band : " + strTdScdmaBand + " is not a recognized band. \"TDSCDMA1\" \"TDSCDMA2\" are valid names.");
            }
            return band;
        }

        /// <summary>
        /// TD-SCDMA masks cover slots 0 to 6 only, so "7" throws ArgumentException. NONE resets the
        /// mask as in the other mask converters.
        /// </summary>
        public static TdScdmaTimeSlots ConvertToTdScdmaTimeSlots(string strActivityMask)
        {
            var activityMask = TdScdmaTimeSlots.None;
            foreach (var tsString in strActivityMask.Split(','))
            {
                switch (tsString.ToUpper())
                {
                    case "NONE":
                        activityMask = TdScdmaTimeSlots.None;
                        break;
                    case "0":
                        activityMask = activityMask | TdScdmaTimeSlots.TS0;
                        break;
                    case "1":
                        activityMask = activityMask | TdScdmaTimeSlots.TS1;
                        break;
                    case "2":
                        activityMask = activityMask | TdScdmaTimeSlots.TS2;
                        break;
                    case "3":
                        activityMask = activityMask | TdScdmaTimeSlots.TS3;
                        break;
                    case "4":
                        activityMask = activityMask | TdScdmaTimeSlots.TS4;
                        break;
                    case "5":
                        activityMask = activityMask | TdScdmaTimeSlots.TS5;
                        break;
                    case "6":
                        activityMask = activityMask | TdScdmaTimeSlots.TS6;
                        break;
                    default:
                        throw new ArgumentException("Error in Activity parameter.");

                }
            }
            return activityMask;
        }

        /// <summary>
        /// The continuous-wave option matches only the spelling CONTINOUSWAVE, in any letter case.
        /// Any other spelling falls to the default branch and throws.
        /// </summary>
        public static TdScdmaModulation ConvertToTdScdmaModulation(string strModulation)
        {
            TdScdmaModulation modulation;
            switch (strModulation.ToUpper())
            {
                case ("QPSK"):
                    modulation = TdScdmaModulation.Qpsk;
                    break;
                case ("PSK8"):
                    modulation = TdScdmaModulation.Psk8;
                    break;
                case ("QAM16"):
                    modulation = TdScdmaModulation.Qam16;
                    break;
                case ("CONTINOUSWAVE"):
                    modulation = TdScdmaModulation.ContinousWave;
                    break;
                default:
                    throw new ArgumentException("Modulation type = \"" + strModulation +
                        "\" is not a recognised TD-SCDMA modulation type. Valid types are \"QPSK\", \"PSK8\", \"QAM16\", or \"CONTINOUSWAVE\".");
            }
            return modulation;
        }
    }
}

/*
 * Converts between DateTime and an Int32 holding year*10000 + month*100 + day; reading it back
 * splits off the year, then month and day, with two DivRem steps.
 */
using System;

namespace QHDAP
{
    internal static class Helper
    {
        internal static DateTime Int32ToDate(this Int32 date)
        {
            int ikind;
            var kind = Math.DivRem(date, 10000, out ikind);
            int ipart;
            var part = Math.DivRem(ikind, 100, out ipart);
            return new DateTime(kind, part, ipart);
        }
        internal static Int32 DateToInt32(this DateTime date)
        {
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }
    }
}

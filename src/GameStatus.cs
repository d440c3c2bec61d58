/*
 * Game-wide static state. DiscardPile reads Preferences.DrawMode, so Preferences must be set
 * before cards reach a discard pile.
 */
using System;

namespace Solitarie
{
    internal static class GameStatus
    {
        internal static Int32 Passes { get; set; }
        internal static Boolean GameOver { get; set; }
        internal static GameSettings Preferences { get; set; }
        internal static TimeSpan ElapsedSeconds { get; set; }
        internal static Int32 BankRoll { get; set; }
    }
}

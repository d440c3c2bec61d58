using System;

namespace Solitarie
{
    /// <summary>
    /// Carries the card handed out when the draw pile is tapped.
    /// </summary>
    public class CardReturnEventArgs : EventArgs
    {
        Card _c;

        public CardReturnEventArgs(Card c)
        {
            _c = c;
        }
        public Card CardReturned
        {
            get { return _c; }
        }
    }
}

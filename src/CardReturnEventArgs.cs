/*
 * Event data carrying one card, used when StartPile reports a clicked card.
 */
using System;

namespace Solitarie
{
    public class CardReturnEventArgs : EventArgs
    {
        Card _card;

        public CardReturnEventArgs(Card c)
        {
            _card = c;
        }
        public Card CardReturned
        {
            get { return _card; }
        }
    }
}

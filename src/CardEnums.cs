/*
 * Card ranks run from Ace = 1 to King = 13, so ranks compare and subtract as integers. The four
 * suits are listed alongside.
 */
namespace Solitarie
{
    public enum CardValue
    {
        Ace = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7,
        Eight = 8,
        Nine = 9,
        Ten = 10,
        Jack = 11,
        Queen = 12,
        King = 13
    }

    public enum CardSuit
    {
        Clubs, Diamonds, Hearts, Spades
    }
}

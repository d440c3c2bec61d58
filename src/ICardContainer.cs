/*
 * Operations shared by card piles such as StartPile and DiscardPile. Each of those piles sets a
 * card's FromContainer to itself when adding it.
 */
using System.Collections.Generic;
using System.Windows;

namespace Solitarie
{
    public interface ICardContainer
    {
        Card RetrieveTopCard();
        Card RetrieveCard(Card c);
        List<Card> RetrieveCardAndDescendants(Card c);
        void AddCard(Card c);
        bool IsInside(Point p);
        int TotalCards { get; }
        void Clear();
        void UpdateAllCards();
    }
}

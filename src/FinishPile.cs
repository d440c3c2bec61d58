using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Solitarie
{
    public partial class FinishPile : UserControl, ICardContainer
    {
        #region Fields
        /// <summary>
        /// Stack container for the cards in this 'finish' area.
        /// </summary>
        Stack<Card> _cards = new Stack<Card>();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FinishPile()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        /// <summary>
        /// Method to update all cards state for UI graphics, call from main solitarie layer.
        /// </summary>
        public void UpdateAllCards()
        {
            foreach (Card c in _cards)
            {
                c.ChangeCard();
            }
        }
        /// <summary>
        /// Method to remove the top card from the stack
        /// </summary>
        /// <returns>the removed top card</returns>
        public Card RetrieveTopCard()
        {
            // Pop throws on an empty pile, so callers must check TotalCards first.
            Card card = _cards.Pop();
            UpdateCardDisplay();
            // Under Vegas rules, taking a card back off the pile undoes the 5 gained when it was
            // placed.
            if (GameStatus.Preferences.EnableVegasRules == true)
                GameStatus.BankRoll -= 5;
            return card;
        }
        /// <summary>
        /// Cards are only taken from the top of this pile, a specific card cannot be retrieved.
        /// </summary>
        /// <param name="c">specified card</param>
        /// <returns>always null</returns>
        public Card RetrieveCard(Card c)
        {
            // Always null, because a specific card cannot be taken from this pile.
            return null;
        }
        /// <summary>
        /// The card argument is ignored; only the top card is returned, as a one-item list, with
        /// the same Vegas deduction as RetrieveTopCard.
        /// </summary>
        public List<Card> RetrieveCardAndDescendants(Card c)
        {
            Card card = _cards.Pop();
            List<Card> result = new List<Card>();
            result.Add(card);
            UpdateCardDisplay();
            if (GameStatus.Preferences.EnableVegasRules == true)
                GameStatus.BankRoll -= 5;
            return result;
        }
        /// <summary>
        /// Add a card to the stack, update local view
        /// </summary>
        /// <param name="c">specified card</param>
        public void AddCard(Card c)
        {
            // FromContainer is set so a later drag knows to take the card back from this pile.
            _cards.Push(c);
            c.FromContainer = this;
            UpdateCardDisplay();
            // Under Vegas rules each card placed on a pile adds 5 to the bank roll.
            if (GameStatus.Preferences.EnableVegasRules == true)
                GameStatus.BankRoll += 5;
        }

        /// <summary>
        /// See if a specified point is inside this area, test against dragged card.
        /// </summary>
        /// <param name="p">specified card</param>
        /// <returns>true if inside drop area</returns>
        public bool IsInside(Point p)
        {
            // return if point is out to the left of the cardcolumn
            if (p.X < Canvas.GetLeft(this) || p.X > Canvas.GetLeft(this) + this.Width)
                return false;
            // return if point is out above the top of the card column
            if (p.Y < Canvas.GetTop(this) || p.Y > Canvas.GetTop(this) + this.Height)
                return false;
            return true;
        }

        /// <summary>
        /// Method to update current card display, remove cards from display and show the top card from the stack (if any)
        /// </summary>
        void UpdateCardDisplay()
        {
            // Only the top card is kept in the visual tree, so cards underneath are never drawn.
            ClearAllCardsFromUI();
            if (_cards.Count > 0)
                LayoutRoot.Children.Add(_cards.Peek());
        }
        #endregion

        #region Properties
        public int TotalCards
        {
            get { return _cards.Count; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// To check if card is a good candidate
        /// </summary>
        /// <param name="c">card to test</param>
        /// <returns>true if good, false otherwise</returns>
        public bool IsGoodCardCandidate(Card c)
        {
            // A non-empty pile takes only the same suit, exactly one rank higher, e.g. the Two of
            // Hearts onto the Ace of Hearts.
            if (_cards.Count > 0)
            {
                Card top = _cards.Peek();

                // If the new card is a diferent suit then reject
                if (top.CardSuit != c.CardSuit)
                    return false;

                // examine the values to see if they are sequential, if the peek is higher than
                // the incoming card, then reject.
                if ((int)c.CardValue - (int)top.CardValue != 1)
                    return false;
            }
            else
            {
                // If the first card in the container is not an ace then reject it
                if (c.CardValue != CardValue.Ace)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Clear all cards and clear the display
        /// </summary>
        public void Clear()
        {
            // This clears the pile without any change to the bank roll.
            ClearAllCardsFromUI();
            _cards.Clear();
        }

        /// <summary>
        /// Returns the top card, does not modify underlying stack
        /// </summary>
        /// <returns>top card or null if no card exists</returns>
        internal Card PeekTopCard()
        {
            if (_cards.Count > 0)
                return _cards.Peek();
            else
                return null;
        }

        /// <summary>
        /// Remove all cards and clear the display
        /// </summary>
        void ClearAllCardsFromUI()
        {
            // Cards are gathered first so the Children collection is not changed while it is being
            // enumerated.
            List<Card> cardsTobeRemoved = new List<Card>();
            foreach (UIElement o in LayoutRoot.Children)
                if (o is Card)
                    cardsTobeRemoved.Add((Card)o);
            while (cardsTobeRemoved.Count > 0)
            {
                LayoutRoot.Children.Remove(cardsTobeRemoved[0]);
                cardsTobeRemoved.RemoveAt(0);
            }
        }
        #endregion
    }

}

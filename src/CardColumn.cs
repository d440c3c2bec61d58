/*
 * Keeps a tableau column as a list ordered from bottom (index 0) to top and draws it as cards
 * stacked down the LayoutRoot canvas. AddCard and the retrieve methods change the list and then
 * rebuild the canvas through UpdateCardView. IsGoodCardCandidate decides drops: an empty column
 * takes only a King, and otherwise the card must be the other colour and one value below the top.
 * Single retrieved cards come back as clones, while runs come back as the column's own instances.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Solitarie
{
    public partial class CardColumn : UserControl, ICardContainer
    {
        #region Fields
        List<Card> _cards = new List<Card>();
        #endregion

        #region Constructor
        public CardColumn()
        {
            InitializeComponent();
            this.Height = 340 + (12 * 7); 
        }
        #endregion

        #region Properties
        public Card BottomCard
        {
            get
            {
                if (_cards.Count > 0) return _cards[0]; else return null;
            }
        }

        public int TotalCards
        {
            get { return _cards.Count; }
        }


        #endregion

        #region Methods

        int TopCardIndex
        {
            get { return _cards.Count - 1; }
        }
        /// <summary>
        /// Rebuilds the card children from scratch in list order, so later cards get a higher
        /// z-index and lie on top. Each offset depends on the element last added to LayoutRoot:
        /// with no other children there, face-down, face-down, face-up, face-up cards get tops of
        /// 0, 7, 14 and 39, and only the fourth becomes draggable.
        /// </summary>
        void UpdateCardView()
        {
            ClearAllCardsFromUI();
            int offset = 0;
            int zIndex = 1;
            foreach (Card c in _cards)
            {
                Canvas.SetZIndex(c, zIndex++);
                Canvas.SetLeft(c, 0);
                Canvas.SetTop(c, offset);

                if (LayoutRoot.Children.Count > 0)
                {
                    if (LayoutRoot.Children.Last() is Card && ((Card)LayoutRoot.Children.Last()).FaceUp)
                    {
                        Canvas.SetTop(c, offset += 25);
                        c.DragEnabled = true;
                    }
                    else
                        Canvas.SetTop(c, offset += 7);
                }

                LayoutRoot.Children.Add(c);

            }
        }
        /// <summary>
        /// Returns the card drawn on top, does not modify the column
        /// </summary>
        /// <returns>top card or null if no card exists</returns>
        internal Card PeekTopCard()
        {
            if (_cards.Count > 0)
                return _cards[TopCardIndex];
            else
                return null;
        }
        /// <summary>
        /// Turns over the last card in the list, the one drawn on top, only when it is face-down.
        /// </summary>
        internal void FlipTopCardUp()
        {
            if (_cards.Count > 0 && !_cards[TopCardIndex].FaceUp)
            {
                _cards[TopCardIndex].FaceUp = true;
                _cards[TopCardIndex].DragEnabled = true;
            }
        }
        /// <summary>
        /// Cards are gathered first and removed afterwards, since removing them inside the foreach
        /// would change the collection being enumerated; children that are not Cards stay.
        /// </summary>
        void ClearAllCardsFromUI()
        {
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

        /// <summary>
        /// Unlike AddCard, this neither sets FromContainer nor clears the canvas. It appends the
        /// one new card as a child and repositions the whole list, judging each offset by the
        /// previous card in the list rather than by the canvas.
        /// </summary>
        public void AddCardNoContainerUpdate(Card c)
        {
            _cards.Add(c);
            LayoutRoot.Children.Add(c);

            int offset = 0;
            int zIndex = 1;
            Card previous = null;
            foreach (Card temp in _cards)
            {
                Canvas.SetZIndex(temp, zIndex++);
                Canvas.SetLeft(temp, 0);
                Canvas.SetTop(temp, offset);

                if (previous != null)
                {
                    if (previous.FaceUp)
                    {
                        Canvas.SetTop(temp, offset += 25);
                        temp.DragEnabled = true;
                    }
                    else
                        Canvas.SetTop(temp, offset += 7);
                }
                previous = temp;
            }
        }
        public void AddCard(Card c)
        {

            c.FromContainer = this;
            _cards.Add(c);
            UpdateCardView();
        }
        public Card RetrieveTopCard()
        {
            Card top = null;
            if (TopCardIndex >= 0)
            {
                // The caller gets a clone while the original instance leaves both the list and the
                // canvas; on an empty column null is returned and nothing is redrawn.
                top = _cards[TopCardIndex].Clone();
                _cards.RemoveAt(TopCardIndex);
                UpdateCardView();
            }
            return top;
        }
        public bool IsGoodCardCandidate(Card c)
        {

            // An empty column accepts only a King, whatever its colour.
            if (_cards.Count == 0)
            {
                if (c.CardValue == CardValue.King)
                    return true;
                else
                    return false;
            }

            Card topOfStackCard = _cards[TopCardIndex];

            // alternate colors
            if (topOfStackCard.SuitColor == c.SuitColor) return false;

            // check if next card 
            if (((int)topOfStackCard.CardValue - (int)c.CardValue) != 1) return false;

            return true;

        }
        /// <summary>
        /// Returns a clone of c; if c is not in the column, Remove changes nothing but the column
        /// is still redrawn.
        /// </summary>
        public Card RetrieveCard(Card c)
        {
            Card ret = c.Clone();
            _cards.Remove(c);
            UpdateCardView();
            return ret;
        }
        public List<Card> RetrieveCardAndDescendants(Card c)
        {
            if (!_cards.Contains(c)) return null;

            // For five cards with c at index 2, indices 2 to 4 are copied out, then RemoveAt(2)
            // runs three times, each call shifting the next card down into index 2. Returns null
            // when c is not in this column.
            int topIndex = _cards.IndexOf(c);
            List<Card> retList = new List<Card>();
            for (int i = topIndex; i <= TopCardIndex; i++)
            {
                retList.Add(_cards[i]);
            }
            for (int i = TopCardIndex; i >= topIndex; i--)
            {
                _cards.RemoveAt(topIndex);
            }

            UpdateCardView();
            return retList;
        }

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

        public void Clear()
        {
            ClearAllCardsFromUI();
            _cards.Clear();
        }

        public void UpdateAllCards()
        {
            foreach (Card c in _cards)
            {
                c.ChangeCard();
            }
        }
        #endregion
    }
}

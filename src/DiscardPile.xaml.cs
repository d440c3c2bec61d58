/*
 * A pile of face-up cards that implements ICardContainer. Each change to the card list is followed
 * by UpdateCardDisplay. That method removes the card controls from the canvas and re-adds them in
 * list order with stacking and offsets. It also spreads the top three cards in DrawThree mode and
 * lets only the top card be dragged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Solitarie
{
    public partial class DiscardPile : UserControl, ICardContainer
    {
        List<Card> _cards = new List<Card>();

        public DiscardPile()
        {
            InitializeComponent();
        }

        public void UpdateAllCards()
        {
            foreach (Card c in _cards)
            {
                c.ChangeCard();
            }
        }

        public Card RetrieveTopCard()
        {
            // Expects a non-empty pile. The caller gets a clone, and the redraw drops the original
            // from the canvas.
            Card top = _cards[_cards.Count-1].Clone();
            _cards.RemoveAt(_cards.Count -1);
            UpdateCardDisplay();
            return top;
        }

        public void AddCard(Card c)
        {
            _cards.Add(c);
            // Flipping up here does not re-enable drag; the redraw decides that.
            c.FaceUp = true;
            c.FromContainer = this;
            UpdateCardDisplay();
        }

        private void UpdateCardDisplay()
        {
            ClearAllCardsFromUI();

            // offset is decremented before use, so cards sit at 0, -0.2, -0.4 and so on, each
            // nudged up and left. The rising z-index keeps the last card on top.
            double offset = .2;
            int zIndex = 1;

            foreach (Card c in _cards)
            {
                Canvas.SetZIndex(c, zIndex++);
                Canvas.SetTop(c, offset-=.2);
                Canvas.SetLeft(c, offset);
                c.DragEnabled = false;
                LayoutRoot.Children.Add(c);
            }

            // Needs GameStatus.Preferences to be set. In DrawThree mode the top card moves to left
            // 30 and the one below it to 15. With two cards only the top card moves, to 15.
            if (GameStatus.Preferences.DrawMode == DrawModes.DrawThree)
            {
                switch (_cards.Count)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        Canvas.SetLeft(_cards[TotalCards - 1], 15);
                        _cards[TotalCards - 2].FaceUp = true;
                        break;
                    default:
                        Canvas.SetLeft(_cards[TotalCards - 1], 30);
                        Canvas.SetLeft(_cards[TotalCards - 2], 15);
                        _cards[TotalCards - 2].FaceUp = true;
                        _cards[TotalCards - 3].FaceUp = true;
                        break;
                }
            }

            // Every card was made undraggable in the loop; only the top one is re-enabled.
            if (TotalCards > 0)
            {
                _cards[TotalCards - 1].DragEnabled = true;
            }
        }

        private void ClearAllCardsFromUI()
        {
            List<Card> cards = new List<Card>();

            // Cards are collected first so Children is not changed while it is being enumerated.
            // Removal is needed before re-adding, because a control cannot be added while it is
            // still a child.
            foreach (UIElement ele in LayoutRoot.Children)
            {
                if (ele is Card)
                    cards.Add((Card)ele);
            }

            while (cards.Count > 0)
            {
                LayoutRoot.Children.Remove(cards[0]);
                cards.RemoveAt(0);
            }
        }
        public void Clear()
        {
            ClearAllCardsFromUI();
            _cards.Clear();
        }

        public Card RetrieveCard(Card c)
        {
            _cards.Remove(c);
            UpdateCardDisplay();
            return c;
        }

        public bool IsInside(System.Windows.Point p)
        {
            throw new NotImplementedException();
        }

        public List<Card> RetrieveCardAndDescendants(Card c)
        {
            List<Card> ret = new List<Card>();
            ret.Add(c);
            // Only the given card is removed; this pile returns no cards above it.
            _cards.Remove(c);
            UpdateCardDisplay();

            return ret;
        }

        public int TotalCards
        {
            get { return _cards.Count; }
        }
    }
}

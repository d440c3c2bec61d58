/*
 * A face-down draw pile that implements ICardContainer. Only the top card carries the click
 * handler, and AddCard moves it onto each new card. A click removes the top card and passes a
 * clone of it to StartCardClicked subscribers. It then moves the handler to the new top and
 * redraws the stack.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solitarie
{
    public partial class StartPile : UserControl, ICardContainer
    {
        private event EventHandler<CardReturnEventArgs> _startCardClicked;
        
        public StartPile()
        {
            InitializeComponent();
            // Field initializers run before this body, so _downCard already exists; turning it
            // down also disables its drag.
            _downCard.FaceUp = false;
        }

        public event EventHandler<CardReturnEventArgs> StartCardClicked
        {
            add { _startCardClicked += value; }
            remove { _startCardClicked -= value; }
        }

        List<Card> _cards = new List<Card>();

        Card _downCard = new Card(CardValue.Ace, CardSuit.Spades);

        public void UpdateAllCards()
        {
            foreach (Card c in _cards)
            {
                c.ChangeCard();
            }
        }

        public Card RetrieveTopCard()
        {
            if (this.TotalCards == 0)
            {
                return null;
            }

            // Returns null on an empty pile. Unlike RetrieveCard, this neither redraws nor moves
            // the click handler; c_MouseLeftButtonDown does both after calling it.
            Card top = _cards[_cards.Count - 1].Clone();
            _cards.RemoveAt(_cards.Count -1);
            return top;
        }

        public void AddCard(Card c)
        {
            if (_cards.Count > 0)
                _cards[_cards.Count - 1].MouseLeftButtonDown -= c_MouseLeftButtonDown;
            // Face down also forces DragEnabled off through the FaceUp setter.
            c.FaceUp = false;

            c.MouseLeftButtonDown += c_MouseLeftButtonDown;
            c.FromContainer = this;

            _cards.Add(c);
            UpdateCardView();
        }

        private void UpdateCardView()
        {
            ClearAllCardsFromUI();

            // Cards sit at 0, -0.2, -0.4 and so on, with later ones drawn on top. Drag state is
            // left as AddCard set it.
            double offset = .2;
            int zIndex = 1;

            foreach (Card c in _cards)
            {
                Canvas.SetZIndex(c, zIndex++);
                Canvas.SetTop(c, offset-=.2);
                Canvas.SetLeft(c, offset);
                LayoutRoot.Children.Add(c);
            }

        }

        void c_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers a click removes nothing and is only marked handled.
            if (_startCardClicked != null)
            {
                // RetrieveTopCard returns a copy; only the top card of a non-empty pile has this
                // handler, so there is always one.
                _startCardClicked(this, new CardReturnEventArgs(RetrieveTopCard()));

                // The new top lost its handler when the removed card was added, so adding it here
                // gives it exactly one subscription.
                if (_cards.Count > 0)
                    _cards[_cards.Count - 1].MouseLeftButtonDown += c_MouseLeftButtonDown;

                UpdateCardView();
            }
            // Marks the event handled whether or not a card was dealt.
            e.Handled = true;
        }

        private void ClearAllCardsFromUI()
        {
            List<Card> cards = new List<Card>();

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
            UpdateCardView();
            return c;
        }

        public bool IsInside(System.Windows.Point p)
        {
            throw new NotImplementedException();
        }

        public List<Card> RetrieveCardAndDescendants(Card c)
        {
            throw new NotImplementedException();
        }

        public int TotalCards
        {
            get { return _cards.Count; }
        }
    }
}

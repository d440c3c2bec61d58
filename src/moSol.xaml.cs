using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Solitarie
{
    /// <summary>
    /// The game board: deals, draws and recycles the stock, moves cards between the piles, keeps
    /// the Vegas bank roll and the timer, and turns the back key into undo.
    /// </summary>
    public partial class moSol : UserControl
    {
        #region Fields
        CardColumn[] _columns;
        FinishPile[] _finishPiles;
        /// <summary>
        /// Each entry undoes one draw, recycle or move; the back key runs the latest.
        /// </summary>
        Stack<Action> _history = new Stack<Action>();
        DispatcherTimer _timer = new DispatcherTimer();
        /// <summary>
        /// The lifted cards, first card first, and where the finger holds the first one.
        /// </summary>
        List<Card> _draggedCards;
        Point _grabOffset;
        /// <summary>
        /// The open options or photos dialog, closed first by the back key.
        /// </summary>
        UserControl _dialog;
        #endregion

        #region Constructor
        public moSol()
        {
            InitializeComponent();
            _columns = new CardColumn[] { cardColumn1, cardColumn2, cardColumn3, cardColumn4, cardColumn5, cardColumn6, cardColumn7 };
            _finishPiles = new FinishPile[] { finishPile1, finishPile2, finishPile3, finishPile4 };

            // DiscardPile and FinishPile read the preferences on every card, so they are set
            // before the first deal.
            GameStatus.Preferences = new GameSettings { DrawMode = DrawModes.DrawOne };

            _timer.Interval = TimeSpan.FromSeconds(1);
            _timer.Tick += timer_Tick;
            startPile.StartCardClicked += startPile_StartCardClicked;
            startPile.ellipse1.MouseLeftButtonDown += ellipse1_MouseLeftButtonDown;

            NewGame();
        }
        #endregion

        #region Properties
        IEnumerable<ICardContainer> AllPiles
        {
            get { return new ICardContainer[] { startPile, discardPile }.Concat(_finishPiles).Concat(_columns); }
        }

        /// <summary>
        /// Vegas rules allow one pass through the stock when drawing one and three when drawing
        /// three, the same number as the cards drawn per tap.
        /// </summary>
        bool PassesLeft
        {
            get { return !GameStatus.Preferences.EnableVegasRules || GameStatus.Passes + 1 < (int)GameStatus.Preferences.DrawMode; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shuffles the 52 cards and deals them: column i gets i + 1 cards, face down but the
        /// last, and the rest go onto the start pile.
        /// </summary>
        void NewGame()
        {
            foreach (ICardContainer pile in AllPiles)
                pile.Clear();
            dragCanvas.Children.Clear();
            _draggedCards = null;

            Random random = new Random();
            List<Card> deck = new List<Card>();
            foreach (CardSuit suit in Enum.GetValues(typeof(CardSuit)))
                foreach (CardValue value in Enum.GetValues(typeof(CardValue)))
                    deck.Add(new Card(value, suit));
            deck = deck.OrderBy(c => random.Next()).ToList();

            int next = 0;
            for (int i = 0; i < _columns.Length; i++)
            {
                for (int j = 0; j <= i; j++)
                {
                    deck[next].FaceUp = j == i;
                    _columns[i].AddCard(deck[next++]);
                }
            }
            while (next < deck.Count)
                startPile.AddCard(deck[next++]);

            GameStatus.Passes = 0;
            GameStatus.GameOver = false;
            GameStatus.ElapsedSeconds = TimeSpan.Zero;
            if (GameStatus.Preferences.EnableVegasRules)
                GameStatus.BankRoll -= 52;
            _history.Clear();
            if (GameStatus.Preferences.EnableTimer)
                _timer.Start();
            else
                _timer.Stop();
            UpdateStatus();
        }

        /// <summary>
        /// Shows the bank roll and the timer when their rules are on, and the start pile's X
        /// once no pass through the stock is left.
        /// </summary>
        void UpdateStatus()
        {
            startPile.ellipse1.Visibility = PassesLeft ? Visibility.Visible : Visibility.Collapsed;
            startPile.cvX.Visibility = PassesLeft ? Visibility.Collapsed : Visibility.Visible;
            tbBankRoll.Visibility = GameStatus.Preferences.EnableVegasRules ? Visibility.Visible : Visibility.Collapsed;
            tbBankRoll.Text = "$" + GameStatus.BankRoll;
            tbTimer.Visibility = GameStatus.Preferences.EnableTimer ? Visibility.Visible : Visibility.Collapsed;
            tbTimer.Text = FormatTime(GameStatus.ElapsedSeconds);
        }

        static string FormatTime(TimeSpan time)
        {
            return string.Format("{0}:{1:00}", (int)time.TotalMinutes, time.Seconds);
        }

        /// <summary>
        /// Once all 52 cards are on the finish piles the game is over and the player is told.
        /// </summary>
        void CheckWin()
        {
            if (_finishPiles.Sum(p => p.TotalCards) < 52)
                return;
            GameStatus.GameOver = true;
            _timer.Stop();
            string message = "You won in " + FormatTime(GameStatus.ElapsedSeconds);
            if (GameStatus.Preferences.EnableVegasRules)
                message += " with a bank roll of $" + GameStatus.BankRoll;
            MessageBox.Show(message, "Solitarie", MessageBoxButton.OK);
        }

        /// <summary>
        /// Puts the lifted cards on the first pile under the finger that takes them, else back
        /// where they came from.
        /// </summary>
        void DropCards(List<Card> cards, Point p)
        {
            ICardContainer from = cards[0].FromContainer;
            ICardContainer to = (ICardContainer)_columns.FirstOrDefault(c => c.IsInside(p) && c.IsGoodCardCandidate(cards[0]))
                ?? _finishPiles.FirstOrDefault(f => cards.Count == 1 && f.IsInside(p) && f.IsGoodCardCandidate(cards[0]));
            if (to == null)
            {
                foreach (Card c in cards)
                    from.AddCard(c);
                return;
            }

            foreach (Card c in cards)
                to.AddCard(c);
            // A column left with a face-down top card turns it up; undo turns it down again.
            Card turned = from is CardColumn ? ((CardColumn)from).PeekTopCard() : null;
            if (turned != null && !turned.FaceUp)
                ((CardColumn)from).FlipTopCardUp();
            else
                turned = null;

            _history.Push(() =>
            {
                List<Card> back = to.RetrieveCardAndDescendants(cards[0]);
                if (turned != null)
                    turned.FaceUp = false;
                foreach (Card c in back)
                    from.AddCard(c);
            });
            UpdateStatus();
            CheckWin();
        }

        void ShowDialog(UserControl dialog)
        {
            _dialog = dialog;
            Canvas.SetZIndex(dialog, 200);
            LayoutRoot.Children.Add(dialog);
        }

        void CloseDialog()
        {
            LayoutRoot.Children.Remove(_dialog);
            _dialog = null;
        }

        /// <summary>
        /// Redraws every card on the board, as after a new card photo.
        /// </summary>
        public void UpdateAllCards()
        {
            foreach (ICardContainer pile in AllPiles)
                pile.UpdateAllCards();
        }

        /// <summary>
        /// The back key closes an open dialog, else undoes the last move; either way the phone
        /// stays in the game. With nothing to undo the phone closes the game.
        /// </summary>
        public void OnBack(object sender, CancelEventArgs e)
        {
            if (_dialog != null)
            {
                CloseDialog();
                e.Cancel = true;
            }
            else if (_history.Count > 0)
            {
                _history.Pop()();
                UpdateStatus();
                e.Cancel = true;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The start pile hands out its top card; in draw-three mode two more follow while there
        /// are any.
        /// </summary>
        void startPile_StartCardClicked(object sender, CardReturnEventArgs e)
        {
            discardPile.AddCard(e.CardReturned);
            int drawn = 1;
            while (drawn < (int)GameStatus.Preferences.DrawMode && startPile.TotalCards > 0)
            {
                discardPile.AddCard(startPile.RetrieveTopCard());
                drawn++;
            }
            _history.Push(() =>
            {
                for (int i = 0; i < drawn; i++)
                    startPile.AddCard(discardPile.RetrieveTopCard());
            });
        }

        /// <summary>
        /// A tap on the empty start pile turns the discard pile back over onto it, to be drawn
        /// again in the same order, while passes are left.
        /// </summary>
        void ellipse1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (discardPile.TotalCards == 0 || !PassesLeft)
                return;
            while (discardPile.TotalCards > 0)
                startPile.AddCard(discardPile.RetrieveTopCard());
            GameStatus.Passes++;
            _history.Push(() =>
            {
                while (startPile.TotalCards > 0)
                    discardPile.AddCard(startPile.RetrieveTopCard());
                // RetrieveTopCard leaves the old cards on view.
                startPile.Clear();
                GameStatus.Passes--;
            });
            UpdateStatus();
        }

        /// <summary>
        /// Lifts a face-up draggable card, with the cards above it in a column, off its pile.
        /// </summary>
        void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            while (source != null && !(source is Card))
                source = ((FrameworkElement)source).Parent;
            Card card = source as Card;
            if (_dialog != null || card == null || !card.FaceUp || !card.DragEnabled || card.FromContainer is StartPile)
                return;

            _grabOffset = e.GetPosition(card);
            _draggedCards = card.FromContainer.RetrieveCardAndDescendants(card);
            foreach (Card c in _draggedCards)
                dragCanvas.Children.Add(c);
            LayoutRoot_MouseMove(sender, e);
            e.Handled = true;
        }

        void LayoutRoot_MouseMove(object sender, MouseEventArgs e)
        {
            if (_draggedCards == null)
                return;
            Point p = e.GetPosition(LayoutRoot);
            for (int i = 0; i < _draggedCards.Count; i++)
            {
                Canvas.SetLeft(_draggedCards[i], p.X - _grabOffset.X);
                Canvas.SetTop(_draggedCards[i], p.Y - _grabOffset.Y + 25 * i);
            }
        }

        void LayoutRoot_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_draggedCards == null)
                return;
            List<Card> cards = _draggedCards;
            _draggedCards = null;
            dragCanvas.Children.Clear();
            DropCards(cards, e.GetPosition(LayoutRoot));
        }

        void timer_Tick(object sender, EventArgs e)
        {
            GameStatus.ElapsedSeconds += TimeSpan.FromSeconds(1);
            tbTimer.Text = FormatTime(GameStatus.ElapsedSeconds);
        }

        private void btnNewGame_Click(object sender, RoutedEventArgs e)
        {
            NewGame();
        }

        /// <summary>
        /// Shows the preferences in force; OK deals a new game under the chosen ones.
        /// </summary>
        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {
            PreferencesDialog dialog = new PreferencesDialog();
            dialog.rbDrawThree.IsChecked = GameStatus.Preferences.DrawMode == DrawModes.DrawThree;
            dialog.cbEnableVegas.IsChecked = GameStatus.Preferences.EnableVegasRules;
            dialog.cbTimedGame.IsChecked = GameStatus.Preferences.EnableTimer;
            dialog.btnSubmitPrefs.Click += delegate
            {
                GameStatus.Preferences = new GameSettings
                {
                    DrawMode = dialog.rbDrawThree.IsChecked == true ? DrawModes.DrawThree : DrawModes.DrawOne,
                    EnableVegasRules = dialog.cbEnableVegas.IsChecked == true,
                    EnableTimer = dialog.cbTimedGame.IsChecked == true
                };
                CloseDialog();
                NewGame();
            };
            dialog.btnCancelPrefs.Click += delegate { CloseDialog(); };
            ShowDialog(dialog);
        }

        private void btnPhotos_Click(object sender, RoutedEventArgs e)
        {
            ShowDialog(new PhotoPreview { DataContext = new SolitarieDataContext(), mainMoSol = this });
        }
        #endregion
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using Xunit;

namespace Solitarie.Tests
{
    public class GameTests
    {
        [Fact]
        public void Start_ShowsMainPageWithADealtGameAndAds_LeavingStopsThem()
        {
            App app = Phone.Start();

            MainPage page = Assert.IsType<MainPage>(app.RootFrame.Content);
            Assert.Same(app.RootFrame, app.RootVisual);
            // A fresh deal puts 1+2+…+7 = 28 cards in the columns and leaves 52 − 28 = 24 in the
            // start pile.
            Assert.Equal(24, page.Sol.startPile.TotalCards);
            Assert.True(page.somaAdViewer.AdsStarted);
            // Closing the frame is what turns the ads off, so the viewer is started before this
            // line and stopped after it.
            app.RootFrame.Close();
            Assert.False(page.somaAdViewer.AdsStarted);
        }

        [Fact]
        public void NewGame_DealsColumnsAndStock_AndEmptiesTheHistory()
        {
            moSol board = Phone.Board(Phone.Start());
            // Drawing one card first puts a move in the history, so the back-key check below shows
            // that the new game cleared it.
            Phone.Tap(Phone.Cards(board.startPile.LayoutRoot).Last());
            Phone.Tap(board.btnNewGame);

            List<Card> all = Phone.Cards(board.startPile.LayoutRoot);
            Assert.Equal(24, all.Count(c => !c.FaceUp));
            CardColumn[] columns = Phone.Columns(board);
            for (int i = 0; i < columns.Length; i++)
            {
                List<Card> cards = Phone.Cards(columns[i].LayoutRoot);
                // Column i holds i+1 cards with the bottom i face down and only the top one face
                // up. The first column has 1 card; the seventh has 7, of which 6 are hidden.
                Assert.Equal(i + 1, cards.Count);
                Assert.Equal(i, cards.Count(c => !c.FaceUp));
                Assert.True(cards.Last().FaceUp);
                all.AddRange(cards);
            }
            // The 24 stock cards and 28 column cards name 52 different suit and value pairs, so
            // the deal holds each card exactly once.
            Assert.Equal(52, all.Select(c => c.CardSuit + " " + c.CardValue).Distinct().Count());
            Assert.Equal(0, board.discardPile.TotalCards);
            Assert.Equal(0, GameStatus.Passes);
            CancelEventArgs back = new CancelEventArgs();
            // With the history empty, back is not cancelled and would leave the page.
            board.OnBack(null, back);
            Assert.False(back.Cancel);
        }

        [Fact]
        public void Draw_PutsTheStartPilesTopCardFaceUpOnTheDiscardPile()
        {
            moSol board = Phone.Board(Phone.Start());
            Card top = Phone.Cards(board.startPile.LayoutRoot).Last();

            Phone.Tap(top);

            // Exactly one card moved and it shows its face; 24 − 1 = 23 stay in the start pile.
            Card drawn = Assert.Single(Phone.Cards(board.discardPile.LayoutRoot));
            Assert.True(drawn.FaceUp);
            Assert.Equal(top.CardSuit, drawn.CardSuit);
            Assert.Equal(top.CardValue, drawn.CardValue);
            Assert.Equal(23, board.startPile.TotalCards);
        }

        [Fact]
        public void Recycle_TurnsTheDiscardPileBackOverToBeDrawnInTheSameOrder()
        {
            moSol board = Phone.Board(Phone.Start());
            // Drawing one at a time moves all 24 cards, and the first one drawn is first among the
            // discard pile's children.
            while (board.startPile.TotalCards > 0)
                Phone.Tap(Phone.Cards(board.startPile.LayoutRoot).Last());
            Card first = Phone.Cards(board.discardPile.LayoutRoot).First();

            // Tapping the emptied start pile's ellipse turns the discard pile back over and counts
            // one pass.
            Phone.Tap(board.startPile.ellipse1);

            Assert.Equal(24, board.startPile.TotalCards);
            Assert.Equal(0, board.discardPile.TotalCards);
            Assert.Equal(1, GameStatus.Passes);
            Phone.Tap(Phone.Cards(board.startPile.LayoutRoot).Last());
            Card again = Phone.Cards(board.discardPile.LayoutRoot).Single();
            // The first card drawn after the recycle is the first card drawn before it, so the
            // pile keeps its order.
            Assert.Equal(first.CardSuit + " " + first.CardValue, again.CardSuit + " " + again.CardValue);
        }

        [Fact]
        public void Recycle_UnderVegasRulesDrawingThree_AllowsThreePassesThenShowsTheX()
        {
            moSol board = Phone.Board(Phone.Start());
            // The new game tapped next deals under these preferences.
            GameStatus.Preferences = new GameSettings { DrawMode = DrawModes.DrawThree, EnableVegasRules = true };
            Phone.Tap(board.btnNewGame);

            // Each round draws the stock dry and then taps the ellipse. The first two recycles
            // count Passes up to 2. The tap after the third round recycles nothing: all 24 cards
            // stay on the discard pile, and the X is shown in place of the ellipse.
            for (int pass = 0; pass < 3; pass++)
            {
                while (board.startPile.TotalCards > 0)
                    Phone.Tap(Phone.Cards(board.startPile.LayoutRoot).Last());
                Phone.Tap(board.startPile.ellipse1);
            }

            Assert.Equal(2, GameStatus.Passes);
            Assert.Equal(24, board.discardPile.TotalCards);
            Assert.Equal(Visibility.Visible, board.startPile.cvX.Visibility);
            Assert.Equal(Visibility.Collapsed, board.startPile.ellipse1.Visibility);
        }

        [Fact]
        public void Move_CarriesTheCardsAboveAndTurnsUpTheCardLeft_BackKeyUndoesBoth()
        {
            moSol board = Phone.Board(Phone.Start());
            board.cardColumn1.Clear();
            board.cardColumn2.Clear();
            // A hidden five sits under a black seven and a red six, and a red eight stands alone
            // in column 2. This gives a move that the board takes, with the six riding on the
            // seven.
            Card hidden = new Card(CardValue.Five, CardSuit.Clubs) { FaceUp = false };
            Card seven = new Card(CardValue.Seven, CardSuit.Spades);
            board.cardColumn1.AddCard(hidden);
            board.cardColumn1.AddCard(seven);
            board.cardColumn1.AddCard(new Card(CardValue.Six, CardSuit.Hearts));
            board.cardColumn2.AddCard(new Card(CardValue.Eight, CardSuit.Diamonds));

            // Dragging the seven carries the six with it, making the eight's column 1+2 = 3 cards.
            // It also leaves the five on top of column 1, turned face up.
            Phone.Drag(seven, board.cardColumn2);

            Assert.Equal(3, board.cardColumn2.TotalCards);
            Assert.Same(hidden, board.cardColumn1.PeekTopCard());
            Assert.True(hidden.FaceUp);
            CancelEventArgs back = new CancelEventArgs();
            // Back undoes the move and the turn-up as one step: both cards return, the five turns
            // face down again, and Cancel keeps the page open.
            board.OnBack(null, back);
            Assert.True(back.Cancel);
            Assert.Equal(1, board.cardColumn2.TotalCards);
            Assert.Equal(3, board.cardColumn1.TotalCards);
            Assert.False(hidden.FaceUp);
        }

        [Fact]
        public void Drop_ThatNoPileTakes_ReturnsTheCardsInOrder_AndFaceDownCardsStay()
        {
            moSol board = Phone.Board(Phone.Start());
            board.cardColumn1.Clear();
            Card hidden = new Card(CardValue.Ace, CardSuit.Clubs) { FaceUp = false };
            Card seven = new Card(CardValue.Seven, CardSuit.Spades);
            Card six = new Card(CardValue.Six, CardSuit.Hearts);
            board.cardColumn1.AddCard(hidden);
            board.cardColumn1.AddCard(seven);
            board.cardColumn1.AddCard(six);

            // Neither drop is taken: the empty finish pile refuses the seven, and dragging the
            // face-down ace leaves it where it was.
            Phone.Drag(seven, board.finishPile1);
            Phone.Drag(hidden, board.finishPile1);

            Assert.Equal(new[] { hidden, seven, six }, Phone.Cards(board.cardColumn1.LayoutRoot));
            Assert.Equal(0, board.finishPile1.TotalCards);
            // A refused drop puts the cards back in their old order and leaves nothing on the drag
            // canvas.
            Assert.Empty(board.dragCanvas.Children);
            board.cardColumn1.AddCardNoContainerUpdate(new Card(CardValue.Five, CardSuit.Clubs) { FaceUp = false });
            // Each card sits 7 below a face-down card and 25 below a face-up one. So the ace is at
            // 0, the seven at 7, the six at 7+25 = 32 and the added five at 32+25 = 57.
            Assert.Equal(new double[] { 0, 7, 32, 57 }, Phone.Cards(board.cardColumn1.LayoutRoot).Select(Canvas.GetTop));
            Assert.Equal(CardValue.Five, board.cardColumn1.RetrieveTopCard().CardValue);
            // Taking the seven takes the six above it too, leaving the ace on top, and removing
            // the ace then empties the column.
            board.cardColumn1.RetrieveCardAndDescendants(seven);
            Assert.Equal(CardValue.Ace, board.cardColumn1.RetrieveTopCard().CardValue);
            Assert.Empty(Phone.Cards(board.cardColumn1.LayoutRoot));
        }

        [Fact]
        public void VegasRules_ChargeTheDeal_AndCountCardsOntoAndOffTheFinishPiles()
        {
            moSol board = Phone.Board(Phone.Start());
            GameStatus.Preferences = new GameSettings { DrawMode = DrawModes.DrawOne, EnableVegasRules = true };
            Phone.Tap(board.btnNewGame);
            // Vegas rules charge 52 for the deal, shown as $-52.
            Assert.Equal("$-52", board.tbBankRoll.Text);
            Card ace = new Card(CardValue.Ace, CardSuit.Hearts);
            board.cardColumn1.AddCard(ace);

            Phone.Drag(ace, board.finishPile3);

            Assert.Same(ace, board.finishPile3.PeekTopCard());
            // One card onto a finish pile pays 5: −52 + 5 = −47.
            Assert.Equal("$-47", board.tbBankRoll.Text);
            board.OnBack(null, new CancelEventArgs());
            // Undoing the move takes the 5 back, so the bank roll returns to −52.
            Assert.Equal(-52, GameStatus.BankRoll);
        }

        [Fact]
        public void Win_TheLastCardOntoTheFinishPiles_EndsTheGameAndTellsThePlayer()
        {
            moSol board = Phone.Board(Phone.Start());
            FinishPile[] piles = { board.finishPile1, board.finishPile2, board.finishPile3, board.finishPile4 };
            // Fills the piles in suit order with values 1 to 13, stopping the fourth pile at 12.
            // That puts 13+13+13+12 = 51 cards home before the king is dragged onto the fourth
            // pile.
            for (int suit = 0; suit < 4; suit++)
                for (int value = 1; value <= (suit == 3 ? 12 : 13); value++)
                    piles[suit].AddCard(new Card((CardValue)value, (CardSuit)suit));
            Card king = new Card(CardValue.King, CardSuit.Spades);
            board.cardColumn1.AddCard(king);
            // The win message goes to standard output, so the console is captured around the drag
            // and restored before the asserts.
            TextWriter console = System.Console.Out;
            StringWriter output = new StringWriter();
            System.Console.SetOut(output);

            Phone.Drag(king, board.finishPile4);

            System.Console.SetOut(console);
            Assert.True(GameStatus.GameOver);
            Assert.Contains("You won in ", output.ToString());
        }

        [Fact]
        public void BackKey_UndoesTheDraw_ThenWithNothingLeftClosesTheApp()
        {
            App app = Phone.Start();
            moSol board = Phone.Board(app);
            bool closed = false;
            // Listens for Closing to see when a back press leaves the application.
            PhoneApplicationService.Current.Closing += delegate { closed = true; };
            Phone.Tap(Phone.Cards(board.startPile.LayoutRoot).Last());

            // The first press undoes the draw and is held by the page, so the application stays
            // open.
            app.RootFrame.PressBackKey();

            Assert.Equal(24, board.startPile.TotalCards);
            Assert.Equal(0, board.discardPile.TotalCards);
            Assert.False(closed);
            // With the history now empty, the second press goes through and the application
            // closes.
            app.RootFrame.PressBackKey();
            Assert.True(closed);
        }
    }
}

/*
 * Works the options dialog the way a player does and checks the results. Each test opens the
 * dialog from the board, taps its radio buttons and check boxes, then submits or cancels. It then
 * checks what the board and the shared GameStatus preferences show. Submitting closes the dialog
 * and deals a game under the new settings. Cancelling or the back key closes it and leaves the
 * preferences object as it was.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Xunit;

namespace Solitarie.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void Options_DrawThreeAndVegasRules_DealAGameThatDrawsThreeChargesAndIsTimed()
        {
            moSol board = Phone.Board(Phone.Start());
            Phone.Tap(board.btnOptions);
            PreferencesDialog dialog = board.LayoutRoot.Children.OfType<PreferencesDialog>().Single();

            Phone.Tap(dialog.rbDrawThree);
            Phone.Tap(dialog.cbEnableVegas);
            Phone.Tap(dialog.btnSubmitPrefs);

            Assert.Empty(board.LayoutRoot.Children.OfType<PreferencesDialog>());
            Assert.Equal(Visibility.Visible, board.tbBankRoll.Visibility);
            // Submitting dealt a new game under Vegas rules, which charges 52 at once.
            Assert.Equal("$-52", board.tbBankRoll.Text);
            Phone.Tap(Phone.Cards(board.startPile.LayoutRoot).Last());
            // With draw three, one tap moves three cards to the discard pile.
            Assert.Equal(3, board.discardPile.TotalCards);
            // Waits up to 5000 ms for one elapsed second, so that the timer text has moved off
            // 0:00.
            Assert.True(SpinWait.SpinUntil(() => GameStatus.ElapsedSeconds >= TimeSpan.FromSeconds(1), 5000));
            Assert.NotEqual("0:00", board.tbTimer.Text);
            Phone.Tap(board.btnOptions);
            dialog = board.LayoutRoot.Children.OfType<PreferencesDialog>().Single();
            Assert.True(dialog.rbDrawThree.IsChecked);
            // Turning on Vegas rules ticked the timed game as well.
            Assert.True(dialog.cbTimedGame.IsChecked);
            // Unticking Vegas and submitting again ends the test with Vegas rules off in the
            // static preferences.
            Phone.Tap(dialog.cbEnableVegas);
            Phone.Tap(dialog.btnSubmitPrefs);
        }

        [Fact]
        public void Options_VegasRulesAndTimedGameGoTogether_CancelAndBackKeyChangeNothing()
        {
            moSol board = Phone.Board(Phone.Start());
            GameSettings before = GameStatus.Preferences;
            Phone.Tap(board.btnOptions);
            PreferencesDialog dialog = board.LayoutRoot.Children.OfType<PreferencesDialog>().Single();

            Phone.Tap(dialog.cbTimedGame);
            // After this tap both boxes are ticked, and unticking Vegas below unticks the timed
            // game too.
            Assert.True(dialog.cbEnableVegas.IsChecked);
            Phone.Tap(dialog.cbEnableVegas);
            Assert.False(dialog.cbTimedGame.IsChecked);
            Phone.Tap(dialog.cbEnableVegas);
            Phone.Tap(dialog.btnCancelPrefs);

            // Cancel keeps the very same preferences object, so nothing was replaced.
            Assert.Same(before, GameStatus.Preferences);
            Assert.Empty(board.LayoutRoot.Children.OfType<PreferencesDialog>());
            Phone.Tap(board.btnOptions);
            CancelEventArgs back = new CancelEventArgs();
            // Back with the dialog open closes it and is cancelled, so the page stays.
            board.OnBack(null, back);
            Assert.True(back.Cancel);
            Assert.Empty(board.LayoutRoot.Children.OfType<PreferencesDialog>());
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xunit;

// The game keeps its status in statics, as on the phone, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solitarie.Tests
{
    /// <summary>
    /// Starts the game as the phone does and gives the user's input to it.
    /// </summary>
    static class Phone
    {
        internal static App Start()
        {
            GameStatus.BankRoll = 0;
            return PhoneHost.Program.Start();
        }

        internal static moSol Board(App app)
        {
            return ((MainPage)app.RootFrame.Content).Sol;
        }

        internal static void Tap(UIElement element)
        {
            element.DeliverMouse(MouseInput.LeftButtonDown, new Point());
            element.DeliverMouse(MouseInput.LeftButtonUp, new Point());
        }

        /// <summary>
        /// Presses the card, moves it onto the target and lets go there.
        /// </summary>
        internal static void Drag(Card card, FrameworkElement target)
        {
            Point p = new Point(Canvas.GetLeft(target) + 10, Canvas.GetTop(target) + 10);
            card.DeliverMouse(MouseInput.LeftButtonDown, p);
            card.DeliverMouse(MouseInput.Move, p);
            card.DeliverMouse(MouseInput.LeftButtonUp, p);
        }

        internal static CardColumn[] Columns(moSol board)
        {
            return new[] { board.cardColumn1, board.cardColumn2, board.cardColumn3, board.cardColumn4, board.cardColumn5, board.cardColumn6, board.cardColumn7 };
        }

        internal static List<Card> Cards(Panel layoutRoot)
        {
            return layoutRoot.Children.OfType<Card>().ToList();
        }
    }
}

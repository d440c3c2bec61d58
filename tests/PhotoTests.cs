/*
 * Checks the photo screen in three ways: choosing an image for a suit, refusing one when no suit
 * is selected or no file is chosen, and drawing suit and value glyphs on card faces. Each test
 * opens the screen through OpenPhotos. OpenPhotos first deletes every saved image from isolated
 * storage, so saves from earlier tests can neither satisfy nor break a check.
 * PhotoChooserTask.ChosenFile is set before a tap on the choose button to give the file the
 * chooser hands back, or null for none.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone.Tasks;
using Xunit;

namespace Solitarie.Tests
{
    public class PhotoTests
    {
        /// <summary>
        /// The four suits and the card back, under whose names GameMemory gives a storage path for
        /// a photo.
        /// </summary>
        static readonly string[] Names = { "Clubs", "Diamonds", "Hearts", "Spades", "FaceDown" };

        static PhotoPreview OpenPhotos(moSol board)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                foreach (string name in Names.Where(n => store.FileExists(GameMemory.GetSuitBmpPath(n))))
                    store.DeleteFile(GameMemory.GetSuitBmpPath(name));
            Phone.Tap(board.btnPhotos);
            return board.LayoutRoot.Children.OfType<PhotoPreview>().Single();
        }

        static string MakePhoto()
        {
            // Four bytes are enough, since only the bytes copied into storage are compared.
            string photo = Path.GetTempFileName();
            File.WriteAllBytes(photo, new byte[] { 1, 2, 3, 4 });
            return photo;
        }

        static RadioButton SuitButton(PhotoPreview preview, string name)
        {
            // Suit buttons are found by their Content text, one button per name.
            return preview.spSuits.Children.OfType<RadioButton>().Single(r => (string)r.Content == name);
        }

        [Fact]
        public void Photo_ChosenForTheSelectedSuit_IsSavedAndTheBoardsCardsRedraw()
        {
            moSol board = Phone.Board(Phone.Start());
            PhotoPreview preview = OpenPhotos(board);
            Card card = board.cardColumn1.PeekTopCard();
            // Cleared so that the Same check below proves the redraw set it again.
            card.ImgCenter.Source = null;
            PhotoChooserTask.ChosenFile = MakePhoto();

            Phone.Tap(SuitButton(preview, "Hearts"));
            Phone.Tap(preview.btnChoosePhoto);

            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream saved = store.OpenFile(GameMemory.GetSuitBmpPath("Hearts"), FileMode.Open))
            {
                MemoryStream bytes = new MemoryStream();
                saved.CopyTo(bytes);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, bytes.ToArray());
            }
            // The card's centre image is now the bitmap GameMemory holds for that card's suit.
            Assert.Same(GameMemory.GetBmp(card.CardSuit.ToString()), card.ImgCenter.Source);
        }

        [Fact]
        public void Photo_WithNoSuitSelectedOrTheChooserCancelled_IsNotSaved()
        {
            moSol board = Phone.Board(Phone.Start());
            PhotoPreview preview = OpenPhotos(board);
            PhotoChooserTask.ChosenFile = MakePhoto();
            // With no suit selected, a chosen photo is not saved.
            Phone.Tap(preview.btnChoosePhoto);
            // Null stands for the chooser being cancelled.
            PhotoChooserTask.ChosenFile = null;
            Phone.Tap(SuitButton(preview, "Hearts"));
            TextWriter console = System.Console.Out;
            StringWriter output = new StringWriter();
            System.Console.SetOut(output);

            Phone.Tap(preview.btnChoosePhoto);

            System.Console.SetOut(console);
            // The refusal is reported on standard output, which is why the console was captured.
            Assert.Contains("Photo not chosen", output.ToString());
            // Neither tap stored an image under any of the five names.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                Assert.DoesNotContain(Names, n => store.FileExists(GameMemory.GetSuitBmpPath(n)));
        }

        static Color GlyphColor(SuitValue glyph)
        {
            // A glyph's LayoutRoot holds one Viewbox whose child is a Path filled with a solid
            // brush.
            Viewbox root = (Viewbox)glyph.LayoutRoot.Children.Single();
            return ((SolidColorBrush)((System.Windows.Shapes.Path)root.Child).Fill).Color;
        }

        [Fact]
        public void CardFaces_ShowSuitAndValueGlyphsInTheirColour_FaceDownOnlyTheBack()
        {
            PhotoPreview preview = OpenPhotos(Phone.Board(Phone.Start()));
            Card hearts = (Card)preview.HeartsView.Children.Single();
            Card spades = (Card)preview.SpadesView.Children.Single();
            Card faceDown = (Card)preview.FaceDownView.Children.Single();

            // Hearts draw red and spades black; a face-down card shows its back and hides both the
            // suit glyph and the centre image.
            Assert.Equal(Colors.Red, GlyphColor(hearts.UpSuit));
            Assert.Equal(Colors.Red, GlyphColor(hearts.DownValue));
            Assert.Equal(Colors.Black, GlyphColor(spades.UpValue));
            Assert.Equal(Visibility.Visible, faceDown.ImgBack.Visibility);
            Assert.Equal(Visibility.Collapsed, faceDown.UpSuit.Visibility);
            Assert.Equal(Visibility.Collapsed, faceDown.ImgCenter.Visibility);
        }
    }
}

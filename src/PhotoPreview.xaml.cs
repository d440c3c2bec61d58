/*
 * Shows one sample card per suit plus a face-down card, and lets the user pick a suit with radio
 * buttons and then a photo from the phone. The radio click stores the chosen suit in the
 * DataContext (DC), and the photo result is passed to GameMemory under that suit's name.
 * Afterwards each preview card calls ChangeCard and mainMoSol updates its cards, so mainMoSol must
 * be set before a photo returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace Solitarie
{
    public partial class PhotoPreview : UserControl
    {
        PhotoChooserTask photoChooserTask;
        /// <summary>
        /// Holds the five preview cards under "Clubs", "Spades", "Hearts", "Diamonds" and
        /// "FaceDown"; these same instances are added to the views.
        /// </summary>
        Dictionary<string, Card> carddictionary;
        public moSol mainMoSol;
        private SolitarieDataContext DC
        {
            get { return DataContext as SolitarieDataContext; }
        }
        public PhotoPreview()
        {
            InitializeComponent();

            Random postcardRandom = new Random();
            carddictionary = new Dictionary<string, Card>();

            // Random.Next excludes its upper bound, so each index is 1 through 12 before the cast
            // to CardValue.
            Int32 index = postcardRandom.Next(1, 13);
            carddictionary.Add("Clubs", new Card((CardValue)index, CardSuit.Clubs));
            index = postcardRandom.Next(1, 13);
            carddictionary.Add("Spades", new Card((CardValue)index, CardSuit.Spades));
            index = postcardRandom.Next(1, 13);
            carddictionary.Add("Hearts", new Card((CardValue)index, CardSuit.Hearts));
            index = postcardRandom.Next(1, 13);
            carddictionary.Add("Diamonds", new Card((CardValue)index, CardSuit.Diamonds));
            // Reuses the Diamonds index, since index was last set for the Diamonds card.
            Card faceDownCard = new Card((CardValue)index, CardSuit.Diamonds);
            faceDownCard.FaceUp = false;
            carddictionary.Add("FaceDown", faceDownCard);

            ClubsView.Children.Add(carddictionary["Clubs"]);
            SpadesView.Children.Add(carddictionary["Spades"]);
            HeartsView.Children.Add(carddictionary["Hearts"]);
            DiamondsView.Children.Add(carddictionary["Diamonds"]);
            FaceDownView.Children.Add(carddictionary["FaceDown"]);

            photoChooserTask = new PhotoChooserTask();
            photoChooserTask.Completed += new EventHandler<PhotoResult>(photoChooserTask_Completed);

        }

        private void frameRadioButton_Click(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            var name = (rb.Content as String);
            try
            {
                // The button's Content text is matched against suit names; with no match
                // FirstOrDefault yields null, and a null DC throws, which is swallowed and leaves
                // the selection unchanged.
                DC.SelectedCardSuit = DC.CardSuits.Where(suit => suit.Name == name).FirstOrDefault();
            }
            catch(Exception)
            {
            }
        }
        private void OnChoosePhoto(object sender, RoutedEventArgs e)
        {
            photoChooserTask.Show();
        }

        private void ApplyPhoto()
        {
            try
            {
                foreach(KeyValuePair<string, Card> s in carddictionary)
                {
                    s.Value.ChangeCard();
                }
            }
            catch (Exception)
            {
            }
        }
        private void photoChooserTask_Completed(object sender, PhotoResult e)
        {
            try
            {
                if (e.TaskResult == TaskResult.OK)
                {
                    using (Stream imgChosenPhotoStream = e.ChosenPhoto)
                    {
                        // If no suit was selected this throws; the catch swallows it and the
                        // refresh below still runs.
                        String name = DC.SelectedCardSuit.Name;
                        GameMemory.SaveBmp(name, imgChosenPhotoStream);
                        GameMemory.LoadBmp(name);
                    }
                }
                else if (e.TaskResult == TaskResult.Cancel)
                {
                    MessageBox.Show("No photo was chosen - operation was cancelled", "Photo not chosen", MessageBoxButton.OK);
                }
                else
                {
                    MessageBox.Show("Error while choosing photo:\n" + e.Error.Message, "Fail", MessageBoxButton.OK);
                }
            }
            catch (Exception)
            {
            }
            // Runs after every outcome, including cancel or error; a null mainMoSol would throw
            // here, outside the catch.
            ApplyPhoto();
            mainMoSol.UpdateAllCards();
        }
    }
}

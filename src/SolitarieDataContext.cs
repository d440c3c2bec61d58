using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Shapes;
using System.Windows.Controls;

namespace Solitarie
{
    ///<summary>
    /// Data manager, controls items in the background for Silverlight binding.
    ///</summary>
    public class SolitarieDataContext : INotifyPropertyChanged
    {
        #region Constructors
        /// <summary>
        /// Constructor, loads default values
        /// </summary>
        public SolitarieDataContext()
        {
            // The list is built in the constructor so CardSuits is filled before any binding reads
            // it.
            SetSuits();

        }
        #endregion

        #region Fields
        // Holds card suits in List<T> format
        private List<CardSuitDetails> _cardSuits;

        // Holds the selected card suit from the user
        private CardSuitDetails _selectedCardSuit;

        #endregion

        #region Properties
        /// <summary>
        /// Property to return available card suits
        /// </summary>
        public List<CardSuitDetails> CardSuits
        {
            get { return _cardSuits; }
            set
            {
                // Raising PropertyChanged lets bound controls pick up a replaced list; changes
                // made inside the same list do not raise it.
                _cardSuits = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CardSuits"));
                }
            }
        }

        /// <summary>
        /// Get and Sets the selected card suit on the settings page
        /// </summary>
        public CardSuitDetails SelectedCardSuit
        {
            get { return _selectedCardSuit; }
            set
            {
                // Setting the same item again does nothing and raises no notification.
                if (value != _selectedCardSuit)
                {
                    // Update Information about the selected card suit
                    if (_selectedCardSuit != null)
                        _selectedCardSuit.IsSelected = false;
                    // Assigning null here throws, so only an actual list item may be selected.
                    value.IsSelected = true;
                    _selectedCardSuit = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("SelectedCardSuit"));
                    }
                }
            }
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Sets up the card suits
        /// </summary>
        private void SetSuits()
        {
            List<CardSuitDetails> internalList = new List<CardSuitDetails>();

            internalList.Add(new CardSuitDetails()
            {
                Name = "Clubs",
            });

            internalList.Add(new CardSuitDetails()
            {
                Name = "Diamonds",
            });

            internalList.Add(new CardSuitDetails()
            {
                Name = "Hearts",
            });

            internalList.Add(new CardSuitDetails()
            {
                Name = "Spades",
            });

            // "FaceDown" is offered with the four suits and has no red or black colour in
            // SuitValue.GetFillByName.
            internalList.Add(new CardSuitDetails()
            {
                Name = "FaceDown",
            });


            CardSuits = internalList;
        }
    }

    /// <summary>
    /// Contains card suit details for UI binding
    /// </summary>
    public class CardSuitDetails
    {
        /// <summary>
        /// IsSelected is an auto-property with no change notification, so bound views are not told
        /// when it changes.
        /// </summary>
        public bool IsSelected { get; set; }
        public string Name { get; set; }
        public System.Windows.Shapes.Path SuitPath { get; set; }
    }
}

/*
 * A user control that draws one playing card face up or face down and carries its game state:
 * value, suit, whether it may be dragged and which container last held it. ChangeCard redraws from
 * the fields. Face up shows the value and suit elements and the center picture, and face down
 * shows only the back picture. Both pictures are shared GameMemory bitmaps, keyed by suit name or
 * by FaceDown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Solitarie
{
    public partial class Card : UserControl
    {
        private CardValue _value;
        private CardSuit _suit;
        private bool _faceUp = true;
        private bool _dragEnabled = true;
        /// <summary>
        /// Set by the containers in AddCard so a moved card can be traced back to its pile.
        /// </summary>
        private ICardContainer _previousContainer = null;

        public CardValue CardValue { get { return _value; } }
        public CardSuit CardSuit { get { return _suit; } }
        /// <summary>
        /// Moveable and DragEnabled both read and write the same _dragEnabled field.
        /// </summary>
        public bool Moveable { get { return _dragEnabled; } set { _dragEnabled = value; } }
        public ICardContainer FromContainer { get { return _previousContainer; } set { _previousContainer = value; } }

        //Constructor for Card class ...
        public Card(CardValue value, CardSuit suit)
        {
            InitializeComponent();
            _value = value;
            _suit = suit;

            // The clip rectangle depends on the control's actual size, so it is rebuilt on every
            // size change rather than once here.
            LayoutRoot.SizeChanged += LayoutRoot_SizeChanged;

            // Runs with _faceUp still at its initial true, so a new card always starts showing its
            // face.
            ChangeCard();            
        }

        void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RectangleGeometry rect = new RectangleGeometry();
            rect.Rect = new Rect(0, 0, LayoutRoot.ActualWidth, LayoutRoot.ActualHeight);

            LayoutRoot.Clip = rect;
        }
        public Card Clone()
        {
            // The constructor draws the card face up, and the initializer then applies FaceUp.
            // Setting FaceUp to false redraws the back and forces drag off, even though
            // DragEnabled was copied first. For example, cloning a face-down card yields a
            // face-down copy with drag disabled.
            return new Card(this.CardValue, this.CardSuit)
            {
                FromContainer = this.FromContainer,
                DragEnabled = this.DragEnabled,
                FaceUp = this.FaceUp
            };
        }
        public bool FaceUp
        {
            get { return _faceUp; }
            set {
                if (value != _faceUp)
                {
                    _faceUp = value;
                    ChangeCard();
                }
                // Turning a card down always disables dragging, even when it was already face
                // down; turning it up leaves drag unchanged.
                if (value == false)
                {
                    _dragEnabled = false;
                }
            }
        }

        public Color SuitColor
        {
            get
            {
                // Clubs and Spades are black; Diamonds and Hearts are red.
                if (_suit == CardSuit.Clubs || _suit == CardSuit.Spades)
                {
                    return Colors.Black;
                }
                else
                {
                    return Colors.Red;
                }
            }
        }

        private string GetSuitString(CardSuit suit)
        {
            // A face-down card ignores its suit and uses the back picture key.
            if (_faceUp)
            {
                switch (suit)
                {
                    case CardSuit.Clubs:
                        return "Clubs";
                    case CardSuit.Hearts:
                        return "Hearts";
                    case CardSuit.Spades:
                        return "Spades";
                    case CardSuit.Diamonds:
                        return "Diamonds";
                    default:
                        return "";
                }
            }

            return "FaceDown";
        }

        private void ApplyPhoto()
        {
            // Exceptions from the lookup or the assignment are swallowed, leaving the previous
            // image in place.
            try
            {
                string path = GetSuitString(_suit);
                BitmapImage img = GameMemory.GetBmp(path);

                // The picture goes to the center image when face up and to the back image when
                // face down, matching whichever of the two ChangeCard makes visible.
                if (_faceUp)
                {
                    ImgCenter.Source = img;
                }
                else
                {
                    ImgBack.Source = img;
                }
            }
            catch (Exception)
            {
            }
        }

        public void ChangeCard()
        {
            if (_faceUp)
            {
                UpValue.ConvertValue(_value, SuitColor);
                UpSuit.ConvertSuit(_suit);
                DownValue.ConvertValue(_value, SuitColor);
                DownSuit.ConvertSuit(_suit);

                ImgBack.Visibility = Visibility.Collapsed;
                UpValue.Visibility = Visibility.Visible;
                UpSuit.Visibility = Visibility.Visible;
                DownSuit.Visibility = Visibility.Visible;
                DownValue.Visibility = Visibility.Visible;
                ImgCenter.Visibility = Visibility.Visible;

            }
            else
            {
                ImgBack.Visibility = Visibility.Visible;
                UpValue.Visibility = Visibility.Collapsed;
                UpSuit.Visibility = Visibility.Collapsed;
                DownSuit.Visibility = Visibility.Collapsed;
                DownValue.Visibility = Visibility.Collapsed;
                ImgCenter.Visibility = Visibility.Collapsed;
            }

            // Runs last because the key it picks depends on _faceUp.
            ApplyPhoto();
        }

        public bool DragEnabled
        {
            get { return _dragEnabled; }
            set { _dragEnabled = value; }
        }

        public FrameworkElement DraggableElement
        {
            get { return this; }
        }

        public void OnLocationChanged()
        {
        }

        public void OnDragEnded()
        {
        }

        public void OnDragStarted()
        {
        }
    }
}

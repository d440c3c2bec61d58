/*
 * Draws a suit symbol or card value as a vector shape loaded from a XAML resource chosen by the
 * SuitValueName dependency property. Setting that property, directly or through ConvertSuit or
 * ConvertValue, runs OnValueChanged, which replaces LayoutRoot's content with the loaded Viewbox
 * and fills its path. Suit names get a fixed black or red fill from GetFillByName, and value names
 * get FillColor, so ConvertValue stores the colour before it sets the name.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Solitarie
{
    ///<summary>
    /// Represents a card suit type
    ///</summary>
    public partial class SuitValue : UserControl
    {
        #region Fields 
        // Control card suit value
        /// <summary>
        /// Dependency property for card suit
        /// </summary>
        public static readonly DependencyProperty SuitValueNameProperty = DependencyProperty.Register("SuitValueName", typeof(string), typeof(SuitValue), new PropertyMetadata("Ixdator", OnValueChanged));
        #endregion

        #region Properties
        /// <summary>
        /// Used only when GetFillByName returns Transparent, that is, for names other than the four
        /// suits.
        /// </summary>
        public Color FillColor { get; set; }

        /// <summary>
        /// Get and Sets the card's suit type
        /// </summary>
        public string SuitValueName
        {
            get { return (string)this.GetValue(SuitValueNameProperty); }
            set { SetValue(SuitValueNameProperty, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SuitValue()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        ///<summary>
        ///Loads the shape for the new suit or value name and colours it.
        ///</summary>
        private static void OnValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Runs only when the stored value changes, so setting the same name again, even after
            // changing FillColor, does not redraw.
            try
            {
                SuitValue sv = o as SuitValue;
                // The old shape is removed before loading, so a failure below leaves the control
                // empty.
                sv.LayoutRoot.Children.Clear();

                //Create XML-ized .Net object based on the command
                string surl = "/Solitarie;component/SolitarieRes/" + sv.SuitValueName + ".xaml";
                Uri uri = new Uri(surl, UriKind.Relative);
                // The path is built from the name; for example "K" gives
                // /Solitarie;component/SolitarieRes/K.xaml. When streaminfo is null, nothing is
                // added.
                System.Windows.Resources.StreamResourceInfo streaminfo = Application.GetResourceStream(uri);

                if (streaminfo != null)
                    using (StreamReader sr = new StreamReader(streaminfo.Stream))
                    {
                        string xaml = sr.ReadToEnd();

                        //Get the control based on the xaml
                        Viewbox root = XamlReader.Load(xaml) as Viewbox;
                        // The resource must be a Viewbox containing an element named "Path". Any
                        // other shape makes root or rpath null, and the resulting exception ends
                        // in the empty catch.
                        System.Windows.Shapes.Path rpath = root.FindName("Path") as System.Windows.Shapes.Path;
                        Color c = sv.GetFillByName();
                        // For "Hearts" the fill is red and FillColor is ignored. For "7",
                        // GetFillByName gives Transparent, so the FillColor stored by ConvertValue
                        // is used.
                        if(c != Colors.Transparent)
                            rpath.Fill = new SolidColorBrush(c);
                        else
                            rpath.Fill = new SolidColorBrush(sv.FillColor);
                        // Stretching with no margin lets the Viewbox take the full area of
                        // LayoutRoot.
                        root.HorizontalAlignment = HorizontalAlignment.Stretch;
                        root.VerticalAlignment = VerticalAlignment.Stretch;
                        root.Margin = new Thickness(0, 0, 0, 0);
                        sv.LayoutRoot.Children.Add(root);
                    }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Transparent serves as the marker for names that are not suits, which OnValueChanged
        /// reads as "use FillColor".
        /// </summary>
        public Color GetFillByName()
        {
            if(SuitValueName == "Clubs" || SuitValueName == "Spades")
                return Colors.Black;
            else if(SuitValueName == "Hearts" || SuitValueName == "Diamonds")
                return Colors.Red;
            else
                return Colors.Transparent;
        }

        /// <summary>
        /// Converts the CardSuit value into the UserControl's Dependency property type.
        /// </summary>
        /// <param name="suit">suit type</param>
        public void ConvertSuit(CardSuit suit)
        {
            // CardSuit values other than these four leave SuitValueName unchanged, so the previous
            // shape stays.
            switch (suit)
            {
                case CardSuit.Clubs:
                    this.SuitValueName = "Clubs";
                    break;
                case CardSuit.Hearts:
                    this.SuitValueName = "Hearts";
                    break;
                case CardSuit.Diamonds:
                    this.SuitValueName = "Diamonds";
                    break;
                case CardSuit.Spades:
                    this.SuitValueName = "Spades";
                    break;
            }
        }

        /// <summary>
        /// Converts the CardValue value into the UserControl's Dependency property type.
        /// </summary>
        /// <param name="value">card value</param>
        /// <param name="color">fill colour used for the value</param>
        public void ConvertValue(CardValue value, Color color)
        {
            // FillColor must be assigned before the name, because the name change triggers the
            // redraw that reads it.
            FillColor = color;
            switch (value)
            {
                case CardValue.Ace:
                    this.SuitValueName = "A";
                    break;
                case CardValue.Two:
                    this.SuitValueName = "2";
                    break;
                case CardValue.Three:
                    this.SuitValueName = "3";
                    break;
                case CardValue.Four:
                    this.SuitValueName = "4";
                    break;
                case CardValue.Five:
                    this.SuitValueName = "5";
                    break;
                case CardValue.Six:
                    this.SuitValueName = "6";
                    break;
                case CardValue.Seven:
                    this.SuitValueName = "7";
                    break;
                case CardValue.Eight:
                    this.SuitValueName = "8";
                    break;
                case CardValue.Nine:
                    this.SuitValueName = "9";
                    break;
                case CardValue.Ten:
                    this.SuitValueName = "10";
                    break;
                case CardValue.Jack:
                    this.SuitValueName = "J";
                    break;
                case CardValue.Queen:
                    this.SuitValueName = "Q";
                    break;
                case CardValue.King:
                    this.SuitValueName = "K";
                    break;
            }
        }
    }
}

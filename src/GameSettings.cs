/*
 * Player preferences. DrawModes values equal the number of cards drawn, one or three.
 */
using System;

namespace Solitarie
{
    public enum DrawModes
    {
        DrawOne = 1,
        DrawThree = 3
    }
    
    public class GameSettings
    {
        public DrawModes DrawMode { get; set; }
        public Boolean EnableTimer { get; set; }
        public Boolean EnableScoring { get; set; }
        public Boolean EnableVegasRules { get; set; }
    }
}

/*
 * Holds margin options: whether to add margins to shapes and to PDFs, four per-side border widths,
 * and a fill color. The defaults are both flags on, zero borders and white.
 */
using System.Drawing;

namespace DormeRia.PowerBI.Settings
{
    public class MarginSettings
    {
        bool _addMarginToShape = true;
        bool _addMarginToPdf = true;
        /// <summary>
        /// All four borders start at 0, so a default instance adds no width on any side even with
        /// both flags on.
        /// </summary>
        int _topBorder = 0;
        int _bottomBorder = 0;
        int _leftBorder = 0;
        int _rightBorder = 0;
        Color _color = Color.White;

        public bool AddMarginToShape { get { return _addMarginToShape; } set { _addMarginToShape = value; } }
        public bool AddMarginToPdf { get { return _addMarginToPdf; } set { _addMarginToPdf = value; } }
        public int TopBorder { get { return _topBorder; } set { _topBorder = value; } }
        public int BottomBorder { get { return _bottomBorder; } set { _bottomBorder = value; } }
        public int LeftBorder { get { return _leftBorder; } set { _leftBorder = value; } }
        public int RightBorder { get { return _rightBorder; } set { _rightBorder = value; } }
        public Color Color { get { return _color; } set { _color = value; } }

        /// <summary>
        /// Returns a fresh instance with the field defaults above.
        /// </summary>
        public static MarginSettings GetDefaultSettings()
        {
            return new MarginSettings();
        }
    }
}

/*
 * Holds timestamp stamping settings in plain backing fields and turns a DateTime into text, using
 * the custom format string when one is set and otherwise the locale's short date and short time.
 */
using System;
using System.Globalization;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Where and how a timestamp is stamped onto rendered output; defaults are bottom-right corner,
    /// current culture and stamping shapes.
    /// </summary>
    public class TimestampPreferences
    {
        public enum InprintPosition { TopLeft, TopRight, BottomLeft, BottomRight }
        InprintPosition _timestampPosition = InprintPosition.BottomRight; 
        /// <summary>
        /// CurrentCulture is read once, when the object is constructed, so later thread culture
        /// changes do not reach an existing instance.
        /// </summary>
        CultureInfo _locale = CultureInfo.CurrentCulture;
        bool _addTimeStampToShapes = true;
        string _dateTimeFormat = null;

        public InprintPosition TimestampPosition { get { return _timestampPosition; } set { _timestampPosition = value; } }

        public CultureInfo Locale { get { return _locale; } set { _locale = value; } }

        public bool AddTimeStampToShapes { get { return _addTimeStampToShapes; } set { _addTimeStampToShapes = value; } }
        public string DateTimeFormat { get { return _dateTimeFormat; } set { _dateTimeFormat = value; } }

        public string FormatDateTime(DateTime dt)
        {
            string result;
            // A null or whitespace-only format falls back to short date plus short time joined by
            // a space; otherwise "yyyy-MM-dd" becomes the item "{0:yyyy-MM-dd}" formatted with
            // Locale.
            if (!String.IsNullOrWhiteSpace(DateTimeFormat))
                result = string.Format(Locale, "{0:" + DateTimeFormat + "}", dt);
            else
                result = String.Format("{0} {1}", dt.Date.ToString("d", Locale), dt.ToString("t", Locale));

            return result;
        }

        public TimestampPreferences()
        {
           
        }

        public static TimestampPreferences GetDefaultSettings()
        {
            return new TimestampPreferences();
        }
    }
}

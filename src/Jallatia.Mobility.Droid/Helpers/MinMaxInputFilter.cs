/*
 * An Android input filter for an EditText that accepts an edit only when the resulting text parses
 * as an int within two bounds; otherwise it drops the typed text.
 */
using Java.Lang;
using System;
using Android.Text;

namespace Jallatia.Mobility.Helpers
{
    public class MinMaxInputFilter : Java.Lang.Object, Android.Text.IInputFilter
    {
        private int _min;
        private int _max;

        public MinMaxInputFilter(int min, int max)
        {
            _min = min;
            _max = max;
        }

        /// <summary>
        /// Android calls this before applying each edit. Returning null keeps the edit as typed.
        /// Returning an empty string replaces the inserted text with nothing.
        /// </summary>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            try
            {
                // Builds the text as it would be after the edit: for dest "12" with dstart = dend
                // = 2 and source "5", the result is "125".
                string input = dest.ToString().Remove(dstart, dend - dstart).Insert(dstart, source.ToString());
                var newVal = int.Parse(input);
                if (IsInRange(_min, _max, newVal))
                    return null;
            }
            catch (System.Exception)
            {
                // ignored
            }

            // Reached when the value is out of range or the text fails to parse, for example "" or
            // "-" or a value beyond int range.
            return new Java.Lang.String(string.Empty);
        }

        /// <summary>
        /// Accepts the bounds in either order: min 10 and max 1 checks 1 through 10, inclusive.
        /// </summary>
        private bool IsInRange(int min, int max, int input)
        {
            if (max > min)
                return input >= min && input <= max;
            return input >= max && input <= min;
        }
    }
}

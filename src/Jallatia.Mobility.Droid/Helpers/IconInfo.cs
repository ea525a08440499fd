/*
 * A fixed set of three values, as Common's icon and status tables build them: a font file path,
 * the text to draw in that font and a hex colour.
 */
namespace Jallatia.Mobility.Helpers
{
    public class IconInfo
    {
        public IconInfo(string fontPath, string statusText, string hexColor)
        {
            this.fontPath = fontPath;
            this.statusText = statusText;
            this.hexColor = hexColor;
        }

        public string fontPath { get; }
        public string statusText { get; }
        public string hexColor { get; }
    }
}

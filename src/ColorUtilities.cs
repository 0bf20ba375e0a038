/*
 * Colour helpers: a fully transparent white, a parser for 8-digit hex colours, and extensions that
 * set a colour's alpha to 0 or 1.
 */
using System.Globalization;
using UnityEngine;

public static class ColorUtilities {

    public static readonly Color TransparentWhite = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Reads "RRGGBBAA", e.g. "FF0000FF" is opaque red.
    /// </summary>
    public static Color HexToColor(string hex) {
        return new Color(Channel(hex, 0), Channel(hex, 2), Channel(hex, 4), Channel(hex, 6));
    }

    private static float Channel(string hex, int index) {
        // Each pair of hex digits becomes a 0 to 1 channel. "FF" gives 255/255 = 1 and "80" gives
        // 128/255 ≈ 0.502. The string needs at least 8 characters for all four channels.
        return int.Parse(hex.Substring(index, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture) / 255f;
    }

    public static Color ToTransparent(this Color color) {
        return new Color(color.r, color.g, color.b, 0f);
    }

    public static Color ToOpaque(this Color color) {
        return new Color(color.r, color.g, color.b, 1f);
    }
}

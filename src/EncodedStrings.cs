using System.Globalization;

// The code's hidden strings: none is decoded here. Each key gives back an opaque name made from
// the key alone (the number as text), the same name each time it is asked for.
internal sealed class EncodedStrings
{
    internal static string GetString(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}

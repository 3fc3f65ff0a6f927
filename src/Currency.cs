/// <summary>
/// Formats amounts for display with thousands separators: 1234567 gives "1,234,567".
/// </summary>
public class Currency {
    public static string currency(long n) {
        return n.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }
}

/*
 * Invariant culture keeps commas whatever the device's locale; -1234 gives "-1,234".
 */
using System.Globalization;

public static class Utils {
	/// <summary>
	/// 1234567 gives "1,234,567".
	/// </summary>
	public static string IntToStringWithThousandSeparator(int value) {
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}
}

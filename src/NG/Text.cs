/*
 * Formats ints with comma group separators in the invariant culture, so device locale doesn't
 * change the output.
 */
namespace NG {
	public static class Text {
		/// <summary>
		/// 1000 gives "1,000".
		/// </summary>
		public static string Int2Currency(int value) {
			return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}

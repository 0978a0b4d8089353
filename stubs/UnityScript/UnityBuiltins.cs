// Part of the headless stand-in of the UnityScript/Boo runtime.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		static readonly Regex LeadingNumber = new Regex(@"^\s*[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?", RegexOptions.CultureInvariant);
		static readonly Regex LeadingInteger = new Regex(@"^\s*[+-]?\d+", RegexOptions.CultureInvariant);

		public static float parseFloat(string value)
		{
			float f;
			if (value == null) return float.NaN;
			if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
			Match m = LeadingNumber.Match(value);
			return m.Success && float.TryParse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : float.NaN;
		}

		public static int parseInt(string value)
		{
			int i;
			long l;
			if (value == null) return 0;
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
			Match m = LeadingInteger.Match(value);
			if (!m.Success || !long.TryParse(m.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return 0;
			return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, l));
		}
	}
}

using System;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Number texts for counters and prices. Amounts are rounded down; large ones are shortened
	/// with K, M, B or T and one decimal (1,234,567 gives "1.2M").
	/// </summary>
	public static class FormatUtils
	{
		static readonly string[] SUFFIX = { "K", "M", "B", "T" };

		/// <summary>A cost or count in full with thousands separators: 12345 gives "12,345".</summary>
		public static string FormatCostNoSign (long _value)
		{
			return _value.ToString ("#,0", CultureInfo.InvariantCulture);
		}

		/// <summary>A picked-up amount: in full below 1,000, shortened above ("1.5K").</summary>
		public static string FormatPickCoin (double _value)
		{
			return Shorten (_value, 1000);
		}

		/// <summary>The coin counter: in full below 1,000,000, shortened above.</summary>
		public static string FormatCoins (double _value)
		{
			return Shorten (_value, 1000000);
		}

		/// <summary>The diamond counter: in full below 1,000, shortened to one decimal above.</summary>
		public static string FormatOneDecimal (double _value)
		{
			return Shorten (_value, 1000);
		}

		/// <summary>A counter after a change; the same text as FormatCoins.</summary>
		public static string FormatSkillPower (double _value)
		{
			return Shorten (_value, 1000000);
		}

		static string Shorten (double _value, double _from)
		{
			double value = Math.Floor (_value);
			if (Math.Abs (value) < _from)
			{
				return value.ToString ("#,0", CultureInfo.InvariantCulture);
			}
			int suffix = -1;
			while (Math.Abs (value) >= 1000 && suffix < SUFFIX.Length - 1)
			{
				value /= 1000;
				suffix++;
			}
			return (Math.Floor (value * 10) / 10).ToString ("#,0.#", CultureInfo.InvariantCulture) + SUFFIX[suffix];
		}
	}
}

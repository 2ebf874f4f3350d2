// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredLong (Anti-Cheat Toolkit plug-in):
// a long kept XOR-masked with a per-instance random key, converting to and from long (and from int).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredLong : IEquatable<ObscuredLong>, IFormattable
	{
		private long key;
		private long hidden;

		private ObscuredLong(long value)
		{
			key = Random.Shared.NextInt64();
			hidden = value ^ key;
		}

		private long Value { get { return hidden ^ key; } }

		public static implicit operator ObscuredLong(long value) { return new ObscuredLong(value); }
		public static implicit operator long(ObscuredLong value) { return value.Value; }

		public bool Equals(ObscuredLong other) { return Value == other.Value; }
		public override bool Equals(object obj) { return obj is ObscuredLong && Equals((ObscuredLong)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }

		public override string ToString() { return Value.ToString(); }
		public string ToString(string format) { return Value.ToString(format); }
		public string ToString(string format, IFormatProvider provider) { return Value.ToString(format, provider); }
	}
}

// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble (Anti-Cheat Toolkit plug-in):
// a double whose bit pattern is kept XOR-masked with a per-instance random key; converts to and
// from double (int and float arrive through their usual widening to double).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredDouble : IEquatable<ObscuredDouble>, IFormattable
	{
		private long key;
		private long hidden;

		private ObscuredDouble(double value)
		{
			key = Random.Shared.NextInt64();
			hidden = BitConverter.DoubleToInt64Bits(value) ^ key;
		}

		private double Value { get { return BitConverter.Int64BitsToDouble(hidden ^ key); } }

		public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble(value); }
		public static implicit operator double(ObscuredDouble value) { return value.Value; }

		public bool Equals(ObscuredDouble other) { return Value.Equals(other.Value); }
		public override bool Equals(object obj) { return obj is ObscuredDouble && Equals((ObscuredDouble)obj); }
		public override int GetHashCode() { return Value.GetHashCode(); }

		public override string ToString() { return Value.ToString(); }
		public string ToString(string format) { return Value.ToString(format); }
		public string ToString(string format, IFormatProvider provider) { return Value.ToString(format, provider); }
	}
}

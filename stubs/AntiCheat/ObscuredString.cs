// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredString (Anti-Cheat Toolkit plug-in):
// a string whose characters are kept XOR-masked with a per-instance random key; converts to and from string.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		private char key;
		private char[] hidden;

		private ObscuredString(string value)
		{
			key = (char)Random.Shared.Next(1, char.MaxValue);
			hidden = new char[value.Length];
			for (int i = 0; i < value.Length; i++)
				hidden[i] = (char)(value[i] ^ key);
		}

		private string Value
		{
			get
			{
				char[] plain = new char[hidden.Length];
				for (int i = 0; i < hidden.Length; i++)
					plain[i] = (char)(hidden[i] ^ key);
				return new string(plain);
			}
		}

		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString value) { return (object)value == null ? null : value.Value; }

		public bool Equals(ObscuredString other) { return (object)other != null && Value == other.Value; }
		public override bool Equals(object obj) { return Equals(obj as ObscuredString); }
		public override int GetHashCode() { return Value.GetHashCode(); }

		public override string ToString() { return Value; }
	}
}

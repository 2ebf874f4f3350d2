using System;
using System.IO;
using System.Text;

namespace DataObject
{
	/// <summary>
	/// Base of every saved record. The base part of a record writes no bytes, so a record's block
	/// in the file is exactly what its own serialize writes.
	/// </summary>
	[Serializable]
	public abstract class AbstractContent : IContent
	{
		public virtual void serialize(BinaryWriter writer)
		{
		}

		public virtual void deserialize(BinaryReader reader)
		{
		}

		public abstract IContent NewInstance();

		public abstract void copyFrom(IContent copyTarget);

		/// <summary>
		/// Writes the UTF-8 byte count as a 4-byte int, then the bytes; readers take ReadInt32 and
		/// then that many bytes. A null string is written as empty.
		/// </summary>
		protected void putString(string value, BinaryWriter writer)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
			writer.Write(bytes.Length);
			writer.Write(bytes);
		}
	}
}

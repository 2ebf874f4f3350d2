using System.IO;

namespace DataObject
{
	/// <summary>
	/// A saved record: writes and reads itself in the binary save layout, makes a blank instance of
	/// its own type and copies the values of another record of that type.
	/// </summary>
	public interface IContent
	{
		void serialize(BinaryWriter writer);
		void deserialize(BinaryReader reader);
		IContent NewInstance();
		void copyFrom(IContent copyTarget);
	}
}

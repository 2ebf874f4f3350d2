using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One gift of a reward chest: a resource code (6000+ for items) and its count.
/// </summary>
public class OpenGiftBoxData
{
	public ObscuredInt itemID = -1;
	public ObscuredLong count = 0;
}

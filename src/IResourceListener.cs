using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Told by GameStartUpManager each time a resource's amount changes.
/// </summary>
public interface IResourceListener {
	void UpdateResourcesLabel(ResourceType _resType, ObscuredDouble _value);
}

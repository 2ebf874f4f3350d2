/// <summary>
/// Items a character holds during its animations. A member's name is the item's child object and
/// its sprite under Sprites/Character/{bodyId}/Item/; the values run from 0 without gaps.
/// </summary>
public enum CharacterBodyItemType
{
    Microphone,
    Note,
    Heart,
}

/// <summary>
/// Body parts of a character. A member's name is the name of the part's child object and of its
/// sprite under Sprites/Character/{bodyId}/; the values run from 0 without gaps.
/// </summary>
public enum CharacterBodyNodeType
{
    Body,
    Head,
    Face,
    Hair,
    ArmLeft,
    ArmRight,
    LegLeft,
    LegRight,
}

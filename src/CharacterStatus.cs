/// <summary>
/// What a CharacterController is doing; Idle is the default.
/// </summary>
public enum CharacterStatus
{
    Idle,
    Touch,
    Singing,
}

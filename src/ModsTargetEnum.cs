/// <summary>
/// Number of unlocked medals needed before each modifier can be changed.
/// </summary>
public enum ModsTargetEnum : ushort
{
    Mode = 5,
    ExtraLife = 10,
    Noir = 15,
    Jump = 20,
    StartScore = 25
}

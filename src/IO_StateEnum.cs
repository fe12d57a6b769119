/// <summary>
/// Which save file GameData reads and writes.
/// </summary>
public enum IO_StateEnum
{
    Local,
    Remote
}

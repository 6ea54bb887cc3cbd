/// <summary>
/// Holds enum types for enemy and extra kinds, each with one value.
/// </summary>
public class Constants
{
    public enum EnemyType
    {
        kEnemyNone
    }

    public enum ExtraType
    {
        kExtraNone
    }
}

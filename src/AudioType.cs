/// <summary>
/// The game's sounds; AudioScript finds each one's clip in audioData by this type.
/// </summary>
public enum AudioType
{
    BallBounce,
    BallDown,
    BriqueDestroyed,
    BriqueHit,
    Lose,
    Win
}

/// <summary>
/// The AudioScript source a sound plays on, one for each effect.
/// </summary>
public enum AudioSourceType
{
    BallBounceSource,
    BallDownSource,
    BriqueDestroyedSource,
    BriqueHitSource,
    LoseSource,
    WinSource
}

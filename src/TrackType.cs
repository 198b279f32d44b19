/// <summary>
/// How the snake runs on a track group: along its path points (Special) or straight ahead (Common).
/// </summary>
public enum TrackType
{
    Common,
    Special
}

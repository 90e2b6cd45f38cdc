/// <summary>
/// Scopes an RTPC value can have: default, global, game object, playing ID, or unavailable.
/// </summary>
public enum RTPCValue_type
{
    RTPCValue_Default = 0,
    RTPCValue_Global = 1,
    RTPCValue_GameObject = 2,
    RTPCValue_PlayingID = 3,
    RTPCValue_Unavailable = 4
}

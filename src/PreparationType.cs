/// <summary>
/// Preparation actions for load, unload, or load and decode, numbered 0 to 2.
/// </summary>
public enum PreparationType
{
    Preparation_Load = 0,
    Preparation_Unload = 1,
    Preparation_LoadAndDecode = 2
}

/// <summary>
/// What a handler did with a Carrot action: nothing, handled it and let the action go on to the
/// next handlers, or handled it and stopped it there.
/// </summary>
public enum CarrotActionResult
{
    Unhandled,
    Handled_Done,
    Handled_Stop
}

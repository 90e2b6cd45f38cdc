namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Grantable ability with no added members, active while any counter entry exists.
    /// </summary>
    public class GravestoneSpy : GrantableAbility
    {
    }
}

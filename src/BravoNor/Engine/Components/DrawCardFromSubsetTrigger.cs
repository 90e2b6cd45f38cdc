namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Trigger for "When you draw a card from a subset set".
    /// </summary>
    public class DrawCardFromSubsetTrigger : MarkerComponent, Trigger
    {
    }
}

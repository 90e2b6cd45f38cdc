/*
 * Card id queue with the same first-in, first-out behavior as CardIdQueue and no added members.
 */
namespace BravoNor.Engine.Components
{
    public class DrawOrder : CardIdQueue
    {
    }
}

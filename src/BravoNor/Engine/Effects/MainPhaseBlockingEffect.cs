using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Engine.Effects
{
    /*  A blocking effect that indicates to the player that their actions on the game state are limited to
     *  Playing a card, or using certain abilities. This is the effect which is used to block until the server is ready
     *  to receive input for the client. It is equivalent to the state WaitingForClientInput.
     *
     *  Since blocking effects occur when they are received, the player will know the default response that the server
     *  is waiting for if they select a card to play, or use another ability. They will not be given the option to
     *  end their turn if they are selecting targets, since the initial blocking wasn't caused by a MainPhaseBlock.
     *
     *  \ingroup effects
     */
    public class MainPhaseBlockingEffect : BlockingEffect
    {
        
    }
}

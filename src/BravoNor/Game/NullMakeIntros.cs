
/*
 * MakeIntros that ignores the intro order and makes no intros.
 */
namespace BravoNor.Game
{
    public class NullMakeIntros : MakeIntros
    {
        public void MakeIntros(IntroOrder introOrder)
        {
        }
    }
}

/*
 * Records single wins and losses.
 */
namespace BravoNor.Draper
{
    public interface ConsecutiveWinLossUpdaterInterface
    {
        void RecordWin();
        void RecordLoss();
    }
}

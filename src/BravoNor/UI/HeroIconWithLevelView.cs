/*
 * A hero icon that adds two progress bars sharing one total, plus a completion label driven by the
 * combined progress.
 */
using UnityEngine;

namespace BravoNor.UI
{
    public class HeroIconWithLevelView : DeckHeaderHeroIconView
    {
        [SerializeField] private HeroesProgressBar HeroProgressBar;
        [SerializeField] private HeroesProgressBar WildShardProgressBar;
        [SerializeField] private GameObject CompleteLabel;

        /// <summary>
        /// The label shows once totalProgress reaches total. With a total of 10, a totalProgress of
        /// 10 shows it and 9.5 hides it, whatever regularCurrencyProgress is.
        /// </summary>
        public void SetProgress(float regularCurrencyProgress, float totalProgress, int total)
        {
            HeroProgressBar.SetProgress(regularCurrencyProgress, total);
            WildShardProgressBar.SetProgress(totalProgress, total);
            CompleteLabel.SetActive(totalProgress >= total);
        }
    }
}

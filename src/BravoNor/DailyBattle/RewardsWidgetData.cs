/*
 * Designer-editable asset holding the reward widget's text formats, its marker and reward sprites,
 * the card prefab, the fallback animator controller and the name of the completed animation state.
 */
using UnityEngine;

namespace BravoNor.DailyBattle
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "Assets/Ship/Prefabs/UI/DailyBattle/RewardsWidgetData.asset", menuName = "UI/Data/RewardsWidgetData", order = 200)]
    public class RewardsWidgetData : ScriptableObject
    {
        [SerializeField]
        public string TitleLocKey;
        
        [SerializeField]
        public string AmountFormat;
        
        [SerializeField] 
        public Sprite CompletedIcon;
        
        [SerializeField]
        public Sprite NotCompletedIcon;

        [SerializeField] 
        public Color NotCompletedIconColor = Color.white;

        [SerializeField] 
        public Sprite SparkIcon;

        [SerializeField] 
        public Sprite TicketIcon;

        [SerializeField] 
        public Sprite GemIcon;
        
        [SerializeField]
        public GameObject CardViewRewardPrefab;

        [SerializeField] 
        public RuntimeAnimatorController TodaysRewardAnimator;
        [SerializeField] 
        public string CompletedAnimKey = "Completed";
        /// <summary>
        /// Stays 0 when CompletedAnimKey is null or empty, because Awake then skips hashing.
        /// </summary>
        public int CompletedAnimKeyHash { get; private set; }

        private void Awake()
        {
            if (!string.IsNullOrEmpty(CompletedAnimKey))
            {
                // Hashed once here, so AnimateCompleted can play the state by integer instead of
                // by string.
                CompletedAnimKeyHash = Animator.StringToHash(CompletedAnimKey);
            }
        }
    }
}

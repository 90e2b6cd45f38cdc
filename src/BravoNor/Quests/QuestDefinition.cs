/*
 * Holds one quest's editable definition and moves it between memory, a JSON file named after its
 * QuestId, and the runtime QuestConfig. Serialize first adjusts the GameState constraints for the
 * trigger, then prunes empty constraint lists through ToJsonObject and writes the file.
 * OnAfterDeserialize reads the same file back but takes only its constraints and trigger.
 * ToQuestConfig fills in missing localization keys and asks QuestEventConfigAdapterFactory for the
 * single event config: a card-crafting config for buy and sell triggers, and a plain goal adapter
 * for every other trigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Quests.QuestConstraints;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Quests
{
	public class QuestDefinition : JsonEnabledAssetProcessor, QuestDataConverter
	{
	    public string QuestId;
		public int GoalAmt;
	    public FactionType RelevantFactions;
        public string Title;
        public string Description;


        public QuestTriggerType Trigger;
        public QuestIncrementType Incrementer;
	    public List<QuestComponent.RewardTierType> RewardTiers = new List<QuestComponent.RewardTierType>();
    
		/// <summary>
		/// Constraints grouped by type; each list is created on the first AddQuestConstraint for
		/// its type, and empty lists are removed before writing.
		/// </summary>
		public Dictionary<QuestConstraintType, List<QuestConstraintData>> Constraints = new Dictionary<QuestConstraintType, List<QuestConstraintData>>();

	    /// <summary>
	    /// Mutates this instance by deleting every constraint type whose list is empty, then
	    /// returns the instance itself as the object to serialize.
	    /// </summary>
	    public object ToJsonObject()
	    {
	        foreach(QuestConstraintType enumVal in Enum.GetValues(typeof(QuestConstraintType)))
	        {
	            if(Constraints.ContainsKey(enumVal) && Constraints[enumVal].Count < 1)
	                Constraints.Remove(enumVal);
	        }

	        return this;
	    }
        /// <summary>
        /// Rewrites the quest file; the GameState constraint handling runs before ToJsonObject, so
        /// the written JSON includes its changes.
        /// </summary>
        public void Serialize()
        {
            // A WinGame quest ends up with at least one TargetIsLocalPlayerConstraintData in its
            // GameState list; one is added only when none is present, whether the list is missing,
            // empty or holds other constraints.
            if (Trigger == QuestTriggerType.WinGame)
            {
                if (!HasConstraints(QuestConstraintType.GameState))
                {
                    AddIsLocalPlayerConstraint();
                }
                else
                {
                    var constraintList = Constraints[QuestConstraintType.GameState];

                    bool shouldAppendLocalPlayerConstraint = false;
                    foreach (var constraint in constraintList)
                    {
                        if (constraint is TargetIsLocalPlayerConstraintData)
                        {
                            shouldAppendLocalPlayerConstraint = true;
                            break;
                        }

                    }

                    // Reached with false when the loop found no TargetIsLocalPlayerConstraintData
                    // in the list.
                    if (!shouldAppendLocalPlayerConstraint)
                        AddIsLocalPlayerConstraint();
                }
            }
            else
            {
                // For every other trigger, only the first TargetIsLocalPlayerConstraintData in the
                // GameState list is removed; any later ones stay.
                if (HasConstraints(QuestConstraintType.GameState))
                {
                    var constraintList = Constraints[QuestConstraintType.GameState];

                    QuestConstraintData constraintToRemove = null;
                    foreach (var constraint in constraintList)
                    {
                        if (!(constraint is TargetIsLocalPlayerConstraintData))
                            continue;
                        
                        constraintToRemove = constraint;
                        break;
                        
                    }

                    constraintList.Remove(constraintToRemove);
                }
            }
            

            var fileSystem = FileSystemImpl.GetInstance();
            var conversionWrapper = new JsonClassDeserializationWrapper();

            
           var writtingPath = GetOutputFilePath();
		
           var jObject = ToJsonObject();
		
           var type = jObject.GetType();
           // The target type is the object's own runtime type, so ChangeType returns the same
           // object and serialization uses QuestDefinition's type.
           var objToSerialize = Convert.ChangeType(jObject, type);

		
           var jsonString = conversionWrapper.Serialize(type, objToSerialize);
            fileSystem.WriteAllTextToFile(writtingPath, jsonString);
        }

	   
	    /// <summary>
	    /// Adds a TargetIsLocalPlayerConstraintData with IsLocalPlayer set to false under
	    /// GameState, creating the list if needed.
	    /// </summary>
	    private void AddIsLocalPlayerConstraint()
	    {
            var isLocal = new TargetIsLocalPlayerConstraintData{IsLocalPlayer = false};
            AddQuestConstraint(QuestConstraintType.GameState, isLocal);
        }

	    /// <summary>
	    /// Reads this quest's JSON file; when the file text is null or empty, nothing changes.
	    /// </summary>
	    public void OnAfterDeserialize()
		{
			var fileSystem = FileSystemImpl.GetInstance();
			var conversionWrapper = new JsonClassDeserializationWrapper();

			var loadPath = GetOutputFilePath();
		
			string jsonString = fileSystem.LoadFile(loadPath);

            if (!string.IsNullOrEmpty(jsonString))
            {
                var rollupDefinition = (QuestDefinition)conversionWrapper.Deserialize(GetType(), jsonString);
                // Only Constraints and Trigger come from the file; every other field keeps its
                // current value.
                Constraints = rollupDefinition.Constraints;
                Trigger = rollupDefinition.Trigger;

                if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Description))
                {
                    CreateLocKeys();
                }
            }
		
		}


        /// <summary>
        /// Builds upper-case localization keys from the id. For example, QuestId "win_3" gives
        /// Title "WIN_3_TITLE" and Description "WIN_3_DESC". Any existing title and description are
        /// overwritten.
        /// </summary>
        public void CreateLocKeys()
	    {
	        Title = string.Format("{0}_Title", QuestId).ToUpper();
	        Description = string.Format("{0}_Desc", QuestId).ToUpper();
	    }

		/// <summary>
		/// Every quest file lives in this folder: the Unity data path, then Ship, then
		/// QuestDefinitionDataService.RELATIVE_PATH.
		/// </summary>
		public static string GetQuestFolderPath()
		{
			return $"{UnityEngine.Application.dataPath}/Ship/{QuestDefinitionDataService.RELATIVE_PATH}";
		}

		/// <summary>
		/// One file per quest, built from the folder path, a slash, the QuestId and .json; two
		/// definitions with the same QuestId share one file.
		/// </summary>
		public string GetOutputFilePath()
		{

			var folderPath = GetQuestFolderPath();
		
			string writingPath = $"{folderPath}/{ QuestId }.json";
			
			return writingPath;
		}

		public void AddQuestConstraint(QuestConstraintType constraintType, QuestConstraintData data)
		{
			if(!Constraints.ContainsKey(constraintType))
			{
				Constraints.Add(constraintType, new List<QuestConstraintData>());
			}
			Constraints[constraintType].Add(data);
		}

		/// <summary>
		/// True only when the dictionary exists and holds a non-empty list for the type.
		/// </summary>
		public bool HasConstraints(QuestConstraintType constraintType)
		{
			return Constraints != null && Constraints.ContainsKey(constraintType) && Constraints[constraintType].Count > 0;
		}

    /// <summary>
    /// A null RewardTiers is replaced by an empty list on this instance, and each tier enum becomes
    /// its int value in the config.
    /// </summary>
    public QuestConfig ToQuestConfig()
    {
        var rewardTierList = new List<int>();
        if(RewardTiers == null)
            RewardTiers = new List<QuestComponent.RewardTierType>();
        foreach (var rewardTierType in RewardTiers)
        {
            rewardTierList.Add((int)rewardTierType);
        }
        
        // Both keys are regenerated when either one is empty, so a filled title is replaced if the
        // description is missing.
        if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Description))
        {
            CreateLocKeys();
        }
        var questConfig = new QuestConfig()
        {
            QuestId = QuestId,
            Title = Title,
            Description = Description,
            RewardTiers = rewardTierList,
            RelevantFactions = RelevantFactions
        };
        
        // The config gets exactly one event, chosen by Trigger.
        questConfig.QuestEvents.Add(QuestEventConfigAdapterFactory.GetConfigAdapter(this));

        return questConfig;
    }

    }

    /// <summary>
    /// Event config for triggers that have no type of their own; its goal is the definition's
    /// GoalAmt.
    /// </summary>
    public class QuestEventConfigAdapter:QuestEventConfig
    {
        public int Goal;

        public override int GetGoal()
        {
            return Goal;
        }
    }

    public class QuestEventConfigAdapterFactory
    {
        /// <summary>
        /// BuyCard and SellCard become crafting configs; every other trigger gets the generic
        /// adapter.
        /// </summary>
        public static QuestEventConfig GetConfigAdapter(QuestDefinition questDefinition)
        {
            switch (questDefinition.Trigger)
            {
                case QuestTriggerType.BuyCard:
                case QuestTriggerType.SellCard:
                    return CreateCraftCardAdapter(questDefinition);
                default:
                    return CreateDefaultAdapter(questDefinition);
            }
        }

        private static QuestEventConfig CreateCraftCardAdapter(QuestDefinition questDefinition)
        {
            // The first CardIdConstraintData in the Source list, or null when there is no Source
            // entry or no such constraint.
            var cardIdConstraint = questDefinition.Constraints.ContainsKey(QuestConstraintType.Source) ? questDefinition.Constraints[QuestConstraintType.Source].Find((constraint => constraint is CardIdConstraintData)) as CardIdConstraintData : null;
            
            // GoalAmt becomes Count, and without a card constraint CardId is -1. TransactionType
            // is Buy for BuyCard and Sell otherwise, which on this path means SellCard.
            return new CraftSpecificCardQuestEventConfig
            {
                QuestId = questDefinition.QuestId,
                Count = questDefinition.GoalAmt,
                EventId = "ConstructSpecificCards",
                CardId = cardIdConstraint?.CardEntry.CardGuid ?? -1,
                TransactionType = questDefinition.Trigger == QuestTriggerType.BuyCard? CraftTransactionType.Buy : CraftTransactionType.Sell
            };

        }

        /// <summary>
        /// Copies GoalAmt into Goal and sets EventId to "DefaultAdapterEvent".
        /// </summary>
        private static QuestEventConfig CreateDefaultAdapter(QuestDefinition questDefinition)
        {
            return new QuestEventConfigAdapter
            {
                Goal = questDefinition.GoalAmt,
                QuestId = questDefinition.QuestId,
                EventId = "DefaultAdapterEvent"
            };
        }


    }

}

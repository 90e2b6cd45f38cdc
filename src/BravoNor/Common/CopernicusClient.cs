/*
 * Declares the metric table selector and a client contract: Initialize takes an owning
 * MonoBehaviour, IsInitialized reports setup, Update and SaveQueue act on the client, and
 * SendMetric posts a Hashtable payload to one table, optionally with a sampling key provider.
 */
using LanroNix.Copernicus;
using System.Collections;
using UnityEngine;

namespace BravoNor.Common
{
	/// <summary>
	/// Tables are numbered in declaration order, so inserting a member shifts every later value.
	/// </summary>
	public enum CopernicusTables
	{
		Patch,
		HockeyAppErrors,
		Gameplay_PvP,
		Gameplay_PvE,
		PvP_Match_Progress,
		Crafting,
		Funnel,
		GameCurrency,
		ErrorLogging,
		SessionStart,
		Social,
		UIBehavior,
		PvpBackgroundEvent,
		gameplay_pvp_start,
		Ecomm,
		Quests,
		Transition,
		DeckEditor
	}

	public interface CopernicusClient
	{
		void Initialize(MonoBehaviour owningBehavior);
		bool IsInitialized();
		void Update();
		void SaveQueue();
		void SendMetric(CopernicusTables inTable, Hashtable inPayload);
		void SendMetric(CopernicusTables inTable, Hashtable inPayload, SamplingKeyProvider samplingKeyProvider);
	}
}

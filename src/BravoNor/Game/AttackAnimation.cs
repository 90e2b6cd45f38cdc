/*
 * Builder for an attack animation: add effect records singly or as a list, mark the card as local,
 * and convert it to an EffectAnimation.
 */
using System.Collections.Generic;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	public interface AttackAnimation
	{
		void AddAttackEvent(EffectRecord record);

		void AddAttackEvents(List<EffectRecord> records);

		void SetIsLocalCard(bool isLocal);

		EffectAnimation ToEffectAnimation();
	}
}

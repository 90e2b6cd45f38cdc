/*
 * An EntityFilter subclass that also implements Condition and adds no members.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Components
{
	public class TriggerSourceFilter : EntityFilter,Condition
	{
	}
}

/*
 * Any automation request reports its kind as an AutomationRequestType value.
 */
namespace BravoNor.AutomationServer
{
	public interface AutomationRequest
	{
		AutomationRequestType GetRequestType();
	}
}

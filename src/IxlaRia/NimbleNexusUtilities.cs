/*
 * Builds a Nexus status record with the given status and a fresh default error from
 * NimbleErrorUtilities. Both persona flags are false unless passed.
 */
namespace IxlaRia
{
	public static class NimbleNexusUtilities
	{
		public static NimbleBridge_NexusService.StatusInfo CreateNexusStatusInfo(NimbleBridge_NexusService.StatusInfo.Status status, bool hasPersonaConflict = false, bool hasPersonaIdChanged = false)
		{
			return 
				new NimbleBridge_NexusService.StatusInfo() {
					error = NimbleErrorUtilities.CreateDefaultError(),
					hasPersonaConflict = hasPersonaConflict,
					hasPersonaIdChanged = hasPersonaIdChanged,
					status = status
				};
		}
	}
}

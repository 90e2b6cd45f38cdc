/*
 * Success is member 0, so a default-initialized status reads as Success.
 */
namespace NimbleCommands
{
	public enum NimbleCommandStatus {

		Success,
		Fail,
		FailChallengeInvalidState,
		FailInviteeAlreadyFriend,
		FailInviteeIsSelf,
		FailNimbleNotReady,
		FailNotConnected,
		FailPersonaConflict,
		FailPersonaNameDuplicate,
		FailPersonaNameWrongLength,
		FailPersonaNameNotAllowed
	}
}

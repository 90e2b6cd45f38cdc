/*
 * Describes one group member. Equality compares only userId, so entries that differ in role or
 * timestamp still count as equal.
 */
#pragma warning disable 1591

public struct NimbleBridge_GroupsGroupUser : System.IEquatable<NimbleBridge_GroupsGroupUser>
{
	public string userId;
	public string invitedBy;
	public string nucleusId;
	public long timestamp;
	public string role;

	public bool Equals(NimbleBridge_GroupsGroupUser other)
	{
		return this.userId == other.userId;
	}
};
#pragma warning restore 1591

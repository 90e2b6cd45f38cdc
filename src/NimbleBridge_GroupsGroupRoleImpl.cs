/*
 * Mirrors a native group role record with sequential layout so it can be marshalled field by
 * field. ToRole then copies it into the public role type, turning the native activities pointer
 * into a managed array.
 */
#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct NimbleBridge_GroupsGroupRoleImpl
{
	public string maxICanBan;
	public string maxICanKick;
	public string maxICanPromote;
	public string maxICanDemote;
	public string name;
	public IntPtr activities;
	public bool obsoleted;

	public NimbleBridge_GroupsGroupRole ToRole()
	{
		return new NimbleBridge_GroupsGroupRole
		{
			maxICanBan = this.maxICanBan,
			maxICanKick = this.maxICanKick,
			maxICanPromote = this.maxICanPromote,
			maxICanDemote = this.maxICanDemote,
			name = this.name,
			activities = MarshalUtility.ConvertPtrToArray(activities),
			obsoleted = this.obsoleted
		};
	}
}
#pragma warning restore 1591

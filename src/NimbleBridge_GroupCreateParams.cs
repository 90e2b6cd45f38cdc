/*
 * Holds the values used to create a group; assigning JoinOptions also sets a private flag, so
 * HasJoinOptions can tell an assigned value from the struct's default.
 */
#pragma warning disable 1591

using System.Collections.Generic;

public struct NimbleBridge_GroupCreateParams
{
	public string name;
	public string shortName;
	public string groupType;
	public string password;
	private bool joinOptionsSet;
	private NimbleBridge_GroupJoinOptions joinOptions;
	public bool HasJoinOptions { get { return joinOptionsSet; } }
	public NimbleBridge_GroupJoinOptions JoinOptions
	{
		get { return joinOptions; }
		set
		{
			joinOptionsSet = true;
			joinOptions = value;
		}
	}
	public Dictionary<string, string> Attributes;
}
#pragma warning restore 1591

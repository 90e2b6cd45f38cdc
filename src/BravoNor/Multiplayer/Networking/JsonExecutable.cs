/*
 * Executable whose input is a parsed JSON object held as a string-keyed dictionary.
 */
using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace BravoNor.Multiplayer.Networking
{
	public interface JsonExecutable : IExecutable
	{
		Dictionary<string, object> Data { get; set; }
	}
}

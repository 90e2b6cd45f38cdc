using System;

namespace BravoNor.Identity
{
	/// <summary>
	/// Thrown when the user service is used before a user is loaded.
	/// </summary>
	public class UserServiceException : Exception
	{
		public UserServiceException(string message) : base(message)
		{
		}
	}
}

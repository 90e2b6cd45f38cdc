/*
 * Exposes one readable and writable string property, LastWwwRequestUrl.
 */
namespace BravoNor.Application
{
	public interface ILastWwwRequestTracker
	{
		string LastWwwRequestUrl { get; set; }
	}
}

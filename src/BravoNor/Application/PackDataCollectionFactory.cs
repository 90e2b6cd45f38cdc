/*
 * Builds a PackDataCollection from a single string parameter named jsonData.
 */
namespace BravoNor.Application
{
	public interface PackDataCollectionFactory
	{
		PackDataCollection CreatePackDataCollection(string jsonData);
	}
}

/*
 * Asks the implementer to preload through a ResourceInstantiator.
 */
namespace BravoNor.Common
{
	public interface PreloadableResource
	{
		void Preload(ResourceInstantiator instantiator);
	}
}

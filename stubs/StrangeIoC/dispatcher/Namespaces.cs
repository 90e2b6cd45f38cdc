// Stands in for StrangeIoC's event dispatcher and implicit-binding namespaces. The game imports them
// (strange.extensions.dispatcher.eventdispatcher.api/impl, strange.extensions.implicitBind.api) but
// calls none of their members; each namespace holds one empty type so that the imports resolve.
namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public interface IEventDispatcher
	{
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	public class EventDispatcher : strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher
	{
	}
}

namespace strange.extensions.implicitBind.api
{
	public interface IImplicitBinder
	{
	}
}

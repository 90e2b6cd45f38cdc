// Stands in for StrangeIoC's strange.framework.api: the binder and binding shapes shared by the extensions.
namespace strange.framework.api
{
	/// <summary>A binding from a key to one or more values.</summary>
	public interface IBinding
	{
		IBinding To<T>();
	}

	/// <summary>Makes bindings.</summary>
	public interface IBinder
	{
		IBinding Bind<T>();
	}
}

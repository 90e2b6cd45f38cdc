namespace IxlaRia
{
	/// <summary>
	///	This signal is triggered to pass the social resource loader implementation. Should only be triggered once during setup of
	/// Antelope components.
	/// </summary>
	public class SetupResourceLoaderSignal : strange.extensions.signal.impl.Signal<ISocialResourceLoader>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SetupResourceLoaderSignal"/> class.
		/// </summary>
		public SetupResourceLoaderSignal() {}
	}

	/// <summary>
	/// This command passes the social resource loader implementation to the resource loader.
	/// </summary>
	/// <see cref="SetupResourceLoaderSignal"/>
	public class SetupResourceLoaderCommand : strange.extensions.command.impl.Command 
	{
		/// <summary>
		/// This is the ISocialResourceLoader passed as the SetupResourceLoaderSignal payload.
		/// StrangeIoC injects it for this command only.
		/// </summary>
		[Inject]  public ISocialResourceLoader 		IncomingLoader 		{ get; set; }
		[Inject] public IResourceLoader 			ResourceLoader 		{ get; set; }
		
		public override void Execute()
		{
			ResourceLoader.SetSocialResourceLoader (IncomingLoader);
		}
	}
}

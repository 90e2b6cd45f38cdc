/*
 * Acts on a visibility request for the name entry screen: Show opens it through the controller,
 * while Hide and Toggle are accepted but change nothing.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class NameEntrySetVisibilityCommand : Command
	{
		[Inject]
		public NameEntryController Controller { get; set; }

		[Inject]
		public SocialViewVisibilityParams Params { get; set; }

		public override void Execute()
		{
			switch (Params.Action)
			{
			case SocialViewLayerAction.Hide:
				break;
			case SocialViewLayerAction.Show:
				Controller.ShowNameEntryView();
				break;
			case SocialViewLayerAction.Toggle:
				break;
			}
		}
	}
}

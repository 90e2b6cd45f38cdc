/*
 * Writes the translated key into a LocalizedTextSetter on registration and on each OnKeyChanged,
 * unless its override flag is set.
 */
using BravoNor.Game;
using strange.extensions.mediation.impl;

namespace BravoNor.Utilities
{
	public class LocalizedTextSetterMediator : Mediator
	{
		[Inject]
		public LocalizedTextSetter View { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		public override void OnRegister()
		{
			this.UpdateViewTextFromKey();

			this.View.OnKeyChanged += this.UpdateViewTextFromKey;
		}

		public override void OnRemove()
		{
			if( null != View )
			{
				this.View.OnKeyChanged -= this.UpdateViewTextFromKey;
			}
		}

		private void UpdateViewTextFromKey()
		{
			// View.SetText sets the override flag itself, so after this write only SetKey, which
			// clears the flag first, allows another update.
			if( false == this.View.IsTextOverrideSet )
			{
				var value = string.IsNullOrEmpty( View.Key ) ? string.Empty : this.LocalizationMapper.TranslateString( View.Key );
				this.View.SetText(value);
			}
		}
	}
}

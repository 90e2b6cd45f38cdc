/*
 * Connects the upload view to the LogUploader. A selected log entry sets the view to uploading and
 * starts an upload. The result calls ShowSuccess or ShowError depending on IsSuccess.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
	public class UploadLogViewMediator : Mediator
	{
		[Inject]
		public UploadLogView View { private get; set; }

		[Inject]
		public LogUploader Uploader { private get; set; }

		public override void OnRegister()
		{
			View.ItemSelectedSignal.AddListener(HandleItemSelected);
		}

		public override void OnRemove()
		{
			// The listener is removed so that a view that is gone no longer starts uploads.
			View.ItemSelectedSignal.RemoveListener(HandleItemSelected);
		}

		private void HandleItemSelected(LogHistoryItem logHistoryItem)
		{
			View.ShowUploadingItem();
			Uploader.UploadLog(logHistoryItem, HandleUploadComplete);
		}

		private void HandleUploadComplete(LogUploadResult logUploadResult)
		{
			if (logUploadResult.IsSuccess)
			{
				View.ShowSuccess(logUploadResult);
			}
			else
			{
				View.ShowError(logUploadResult);
			}
		}
	}
}

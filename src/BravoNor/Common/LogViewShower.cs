/*
 * Instantiates the UploadLogScreen resource and fills its UploadLogView with the current log
 * history. A missing resource or an asset that is not a GameObject makes Show throw.
 */
using System.Collections.Generic;
using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Common
{
	public class LogViewShower
	{
		[Inject]
		public LogHistoryCollectionProvider DataProvider { private get; set; }

		public virtual void Show()
		{
			Object resource = Resources.Load("UploadLogScreen");
			GameObject instance = (GameObject)Object.Instantiate(resource);
			UploadLogView screen = instance.GetComponent<UploadLogView>();

			List<LogHistoryItem> logItems = DataProvider.GetLogHistoryCollection();
			screen.SetItems(logItems);
		}
	}
}

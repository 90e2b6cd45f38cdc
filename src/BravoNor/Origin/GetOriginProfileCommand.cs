/*
 * Requests the Origin profile and stays retained until the callback, releasing whether or not it
 * succeeded.
 */
using BravoNor.Common;
using BravoNor.Purchasing;

namespace BravoNor.Origin
{
	public class GetOriginProfileCommand : OriginCommandBase
	{
		public GetOriginProfileCommand()
		{
		}

		protected override void OnExecute()
		{
			Retain();
			Client.GetOriginProfile(OnGetProfile);
		}


		void OnGetProfile(bool success)
		{
			Release();
		}
	}
}

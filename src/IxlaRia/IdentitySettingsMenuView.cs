/*
 * Menu screen whose serialized container is handed out by GetIdentitySettingsListParent; that
 * method returns null if the field was not assigned.
 */
using UnityEngine;

namespace IxlaRia
{
	public class IdentitySettingsMenuView : ScreenView
	{
		[SerializeField]
		public GameObject IdentitiesListContainer;

		public IdentitySettingsMenuView()
		{
		}
		
		protected override void Awake()
		{
			base.Awake();
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
		

		public GameObject GetIdentitySettingsListParent()
		{
			return this.IdentitiesListContainer;
		}

	}
}

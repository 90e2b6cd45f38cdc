/*
 * Creates one PvpProfileView from a prefab under the given parent and forwards profile data and an
 * optional picture to it.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor.PVP
{
	public class PvpProfileInstantiatingView : View
	{
		public GameObject ProfileViewPrefab;
		public RectTransform ProfileViewParent;

		public bool AutoPopulateWithLocalPlayersProfile;

		private PvpProfileView ProfileViewInstance;

		protected override void Awake()
		{
			base.Awake();
			EnsureProfileViewInstanceExists();
		}

		/// <summary>
		/// Creates the instance lazily, so a data call that arrives before Awake still has a view
		/// to fill. A repeat call finds the instance already set and creates no second copy.
		/// SetParent with false keeps the prefab's local layout instead of its world position.
		/// </summary>
		private void EnsureProfileViewInstanceExists()
		{
			if (ProfileViewInstance == null)
			{
				var profileViewObject = Instantiate(ProfileViewPrefab);
				profileViewObject.transform.SetParent(ProfileViewParent, false);
				ProfileViewInstance = profileViewObject.GetComponent<PvpProfileView>();
			}
		}

		public void SetProfileViewData(PvpRankProfileData profileData)
		{
			EnsureProfileViewInstanceExists();
			ProfileViewInstance.SetData(profileData);
		}

		/// <summary>
		/// The picture is applied after the rank data, so it replaces the icon taken from that
		/// data.
		/// </summary>
		public void SetProfileViewData(PvpRankProfileData profileData, Sprite picData)
		{
			SetProfileViewData(profileData);
			ProfileViewInstance.SetPic(picData);
		}
	}
}

/*
 * Fills a VersusScreenView from inspector-assigned data when Start runs. It blanks both hero names
 * and sets both player names. It attaches fresh copies of the hero prefabs and of the profile
 * prefab, each filled with its side's rank data. Last it plays the screen's intro and then its
 * outro.
 */
using UnityEngine;
using BravoNor.Engine;
using BravoNor.VersusScreen;
using BravoNor.Common;
using BravoNor.PVP;

namespace BravoNor.UI
{
	public class VersusScreenTestController : MonoBehaviour 
	{
		public VersusScreenView VersusScreenView;

		public PvpRankProfileData PlantProfileData;
		public PvpRankProfileData ZombieProfileData;

		public GameObject PlantHero;
		public GameObject ZombieHero;
		public GameObject ProfileView;

		public string PlantName = "가나다가나다가나다가나다가나다";
		public string ZombieName = "WWWWWWWWWWWWWWW";

		public void Start()
		{
			VersusScreenView.SetHeroName( FactionType.Plants, string.Empty );
			VersusScreenView.SetHeroName( FactionType.Zombies, string.Empty );

			VersusScreenView.SetPlayerName(FactionType.Plants, PlantName );
			VersusScreenView.SetPlayerName( FactionType.Zombies, ZombieName );

			// Each side gets its own Instantiate copy, so the prefabs assigned in the inspector
			// are left untouched.
			VersusScreenView.SetAttachedHeroPrefab( FactionType.Plants, Instantiate<GameObject>( PlantHero ) );
			VersusScreenView.SetAttachedHeroPrefab( FactionType.Zombies, Instantiate<GameObject>(ZombieHero));

			// The same profile prefab is instantiated once per faction, and each copy gets its
			// PvpProfileView data before being attached.
			GameObject plantProfile = Instantiate<GameObject>(ProfileView);
			plantProfile.GetComponent<PvpProfileView>().SetData(PlantProfileData);
			VersusScreenView.SetAttachedProfileIcon( FactionType.Plants, plantProfile );

			GameObject zombieProfile = Instantiate<GameObject>(ProfileView);
			zombieProfile.GetComponent<PvpProfileView>().SetData(ZombieProfileData);
			VersusScreenView.SetAttachedProfileIcon( FactionType.Zombies, zombieProfile );

			// Intro and outro are started back to back in the same frame; how they overlap is up
			// to AnimatedScreenTransitionView.
			VersusScreenView.GetComponent< AnimatedScreenTransitionView >().PlayIntro();
			VersusScreenView.GetComponent< AnimatedScreenTransitionView >().PlayOutro();
		}
	}
}

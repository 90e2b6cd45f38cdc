/*
 * Builds the scrolling card panel for a pack preview. SetPresentation must be called before
 * SetupView, which adds top padding and then, for each preview group, a header, a hero group and
 * an unowned card group, before closing with a bottom gutter. The hero group views are recorded in
 * group order and handed out as copies.
 */
using BravoNor.DeckEditor;
using BravoNor.UI;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Store
{
	public class PackPreviewPanelView : CardScreenPanelManager
	{
		public RectTransform CollectionHolder;

		public int TopPadding;

		public CardCollectionHeroGroupView HeroGroupPrefab;

		public PackPreviewHeaderView PackPreviewHeaderPrefab;

		private PackPreviewPresentation Presentation;

		private CardCollectionPanelView CollectionPanel;

		private readonly List<CardCollectionHeroGroupView> HeroGroups = new List<CardCollectionHeroGroupView>();

		public void SetPresentation(PackPreviewPresentation presentation)
		{
			Presentation = presentation;
		}

		/// <summary>
		/// A null Presentation throws here. Panel children follow the order of Presentation.Groups.
		/// </summary>
		public override void SetupView(CollectionCardFrameViewPool viewPool)
		{
			CollectionPanel = AddCardCollectionPanel(CollectionHolder);
			CollectionPanel.AddEmptySpace(TopPadding);
			foreach (PackPreviewPresentation.PreviewGroup group in Presentation.Groups)
			{
				AddPreviewHeaderToPanel(CollectionPanel, group.LeftHeaderLabel, group.CenterHeaderLabel, group.RightHeaderLabel);
				AddHeroGroupToPanel(CollectionPanel);
				CardGroupView cardGroupView = AddCardGroupToPanel(CollectionPanel, viewPool, CardLocation.Unowned);
				if (group.GuaranteedGroup)
				{
					// Guaranteed groups are laid out in three columns.
					cardGroupView.Columns = 3;
				}
			}
			CollectionPanel.AddBottomGutter();
		}

		/// <summary>
		/// Appends to CollectionPanel and records the view in HeroGroups.
		/// </summary>
		protected CardCollectionHeroGroupView AddHeroGroupToPanel(CardCollectionPanelView panel)
		{
			CardCollectionHeroGroupView cardCollectionHeroGroupView = Object.Instantiate(HeroGroupPrefab);
			CollectionPanel.AddChild(new CardCollectionHeroGroupItem(cardCollectionHeroGroupView));
			HeroGroups.Add(cardCollectionHeroGroupView);
			return cardCollectionHeroGroupView;
		}

		protected PackPreviewHeaderView AddPreviewHeaderToPanel(CardCollectionPanelView panel, string leftlabelLocKey, string centerLabelLocKey, string rightLabelLocKey)
		{
			PackPreviewHeaderView packPreviewHeaderView = Object.Instantiate(PackPreviewHeaderPrefab);
			packPreviewHeaderView.SetLeftHeader(leftlabelLocKey);
			packPreviewHeaderView.SetCenterHeader(centerLabelLocKey);
			packPreviewHeaderView.SetRightHeader(rightLabelLocKey);
			panel.AddHeader(packPreviewHeaderView.gameObject);
			return packPreviewHeaderView;
		}

		public List<CardCollectionHeroGroupView> GetHeroGroupViews()
		{
			// Returns a copy so callers cannot change the internal list.
			return new List<CardCollectionHeroGroupView>(HeroGroups);
		}
	}
}

/*
 * Finds which TextMeshPro link the player pressed in this text and dispatches that link's id
 * string through LinkTapped for the mediator to handle.
 */
namespace BravoNor.Social
{
	using TMPro;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using strange.extensions.mediation.impl;
	using strange.extensions.signal.impl;

	[RequireComponent(typeof(TextMeshProUGUI))]
	public class HeroesEALoginLegalTextView : View, IPointerDownHandler
	{
		public Signal<string> LinkTapped = new Signal<string>();

		private TextMeshProUGUI Text;

		protected override void Awake()
		{
			base.Awake();

			Text = GetComponent<TextMeshProUGUI>();
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			int linkIndex = TMP_TextUtilities.FindIntersectingLink(Text, eventData.pressPosition, null);

			// A press outside every link gives -1 and dispatches nothing.
			if (linkIndex < 0)
			{
				return;
			}

			TMP_LinkInfo clickedLink = Text.textInfo.linkInfo[linkIndex];

			LinkTapped.Dispatch(clickedLink.link);
		}
	}
}

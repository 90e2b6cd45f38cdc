/*
 * Shows the deck name and the card count and drives the count's Animator. Animator calls are
 * skipped when no animator is assigned, while the name field and count label are used unchecked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
public class DeckHeaderDeckInfoBarView : MonoBehaviour
{
	[SerializeField]
	public InputField DeckNameLabel;

	[SerializeField]
	public TextMeshProUGUI DeckCardCountLabel;

	[SerializeField]
	public string CardCountFormatString = "{0}/{1}";

	[SerializeField]
	public Animator CardCountAnimator;

	[SerializeField]
	public string AddAnimTrigger;

	[SerializeField]
	public string RemoveAnimTrigger;

	[SerializeField]
	public string TooManyAnimTrigger;

	[SerializeField]
	public string NotEnoughAnimParam;


	public void SetDeckName(string newName)
	{
		DeckNameLabel.text = newName;
	}

	public void SetDeckCardCount(int count, int max)
	{
		// With the default format, count 28 and max 40 give "28/40". The not-enough flag is set
		// for any count other than max, so it is also set above max.
		DeckCardCountLabel.text = string.Format(CardCountFormatString, count, max);
		if (CardCountAnimator != null) CardCountAnimator.SetBool(NotEnoughAnimParam, count != max);
	}

	public void PlayAdd()
	{
		if (CardCountAnimator != null) CardCountAnimator.SetTrigger(AddAnimTrigger);
	}

	public void PlayRemove()
	{
		if (CardCountAnimator != null) CardCountAnimator.SetTrigger(RemoveAnimTrigger);
	}

	public void PlayTooMany()
	{
		if (CardCountAnimator != null) CardCountAnimator.SetTrigger(TooManyAnimTrigger);
	}
}
}

using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVP
{
	/// <summary>
	/// Shows a rank number and a star sprite. Once HideRank deactivates the number text, nothing in
	/// this class turns it back on.
	/// </summary>
	public class PvpRankStarView : MonoBehaviour
	{
		public TextMeshProUGUI RankText;
		public Image Star;
		
		public void SetCount(int rank)
		{
			RankText.text = rank.ToString();
		}

		public void SetStar(Sprite star)
		{
			Star.sprite = star;
		}

		public void HideRank()
		{
			RankText.gameObject.SetActive(false);
		}
	}
}

/*
 * A single chat message row. Its setters write to the legacy Text fields when those are assigned
 * and otherwise to the TextMeshPro fields. PlayerChatView sorts rows by its TimeStamp.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using strange.extensions.mediation.impl;

namespace IxlaRia
{ 
	public class TextMessageView : View
	{
		//	hack to get around the fact that old code did not have TMPro
		[SerializeField]
		public Text NameText;
		[SerializeField]
		public TextMeshProUGUI TextMeshNameText;

		[SerializeField]
		public Text MessageText;
		[SerializeField]
		public TextMeshProUGUI TextMeshMessageText;

		[SerializeField]
		public GameObject BackgroundContainer;
		
		[SerializeField]
		public long TimeStamp;

		/// <summary>
		/// Legacy Text takes priority when both fields are assigned. With neither assigned, the
		/// call does nothing.
		/// </summary>
		public void SetName(string name)
		{
			if (NameText != null)
			{
				NameText.text = name;
			}
			else if (TextMeshNameText != null)
			{
				TextMeshNameText.text = name;
			}
		}

		public void SetMessage(string message)
		{
			if (MessageText != null)
			{
				MessageText.text = message;
			}
			else if (TextMeshMessageText != null)
			{
				TextMeshMessageText.text = message;
			}
		}

		public void SetTimeStamp(long timeStamp)
		{
			TimeStamp = timeStamp;
		}
	}
}

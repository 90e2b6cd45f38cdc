/*
 * Drives one PvP mode panel. It compares the mode set in the editor with the chosen mode to set
 * the animator's IsSelected flag, and sets the play button's interactable state on request. The
 * Animator is cached in Awake, so SetMode relies on Awake having run first.
 */
using BravoNor.Engine;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVP
{
	public class PvpModeView : MonoBehaviour
	{
        public PvpMode Mode;

		public Button PlayButton;

		private Animator Animator;

		public void Awake()
		{
			Animator = GetComponent<Animator>();
		}

		public void SetMode(PvpMode newMode)
		{
			var isSelected = newMode == Mode;
			Animator.SetBool(PvpModeSelectAnimatorProperty.IsSelected.Id, isSelected);
		}

		public void SetIsPlayEnabled(bool isEnabled)
		{
			PlayButton.interactable = isEnabled;
		}
	}
}

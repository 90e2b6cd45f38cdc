/*
 * Shows the opponent's name on a canvas and, separately, a rank star. Both start hidden on Awake,
 * so nothing appears until a mediator supplies data.
 */
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
    public class PvpNameView : View
    {
        public GameObject Canvas;
        public PvpRankStarView RankStar;
        public Text NameText;
        
        protected override void Awake()
        {
            SetInvisibleState();
        }
        
        public void SetInvisibleState()
        {
            Canvas.gameObject.SetActive(false);
            RankStar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Activates only the canvas; the rank star stays hidden until ShowStar is called.
        /// </summary>
        public void ShowName(string opponentName)
        {
            Canvas.gameObject.SetActive(true);
            NameText.text = opponentName;
        }
        
        public void ShowStar(int opponentRank, Sprite opponentStar)
        {
            RankStar.gameObject.SetActive(true);
            RankStar.SetCount(opponentRank);
            RankStar.SetStar(opponentStar);
        }
    }
}

/*
 * Places a one-time effect's transform on screen by overwriting one coordinate per axis with a
 * fixed anchor and leaving the other coordinates as they were. PositionAsOneTimeEffect applies the
 * X anchor and then the Y anchor. The Y anchor chosen for a side depends on whether the local
 * player plays the plants. The static VectorAtDefaultZ moves any vector onto the shared Z plane.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class OneTimeEffectPositioner
    {
        private const float MIDDLE_SCREEN_X = 0;
        private const float MIDDLE_SCREEN_Y = 0;
        /// <summary>
        /// Y anchors belong to screen sides, not factions: the local player's side is at -2 and the
        /// opponent's side is at 4.
        /// </summary>
        private const float OPPONENT_SIDE_Y_ANCHOR = 4f;
        private const float LOCAL_SIDE_Y_ANCHOR = -2f;
        private const float DEFAULT_Z_ANCHOR = 0;

        public void PositionAsOneTimeEffect(Transform transform, bool isLocalPlayerPlants, OneTimeEffectAnchorTypeX anchorX, OneTimeEffectAnchorTypeY anchorY)
        {
            AnchorXPosition(transform, anchorX);
            AnchorYPosition(transform, anchorY, isLocalPlayerPlants);
        }

        private void AnchorXPosition(Transform transform, OneTimeEffectAnchorTypeX anchorType)
        {
            // Only MiddleScreenPosition moves X; any other anchor value leaves the x coordinate as
            // it was.
            switch (anchorType)
            {
                case OneTimeEffectAnchorTypeX.MiddleScreenPosition:
                    transform.position = new Vector3(MIDDLE_SCREEN_X, transform.position.y, transform.position.z);
                    break;
            }
        }

        private void AnchorYPosition(Transform transform, OneTimeEffectAnchorTypeY anchorType, bool isLocalPlayerPlants)
        {
            switch (anchorType)
            {
                case OneTimeEffectAnchorTypeY.MiddleScreenPosition:
                    transform.position = new Vector3(transform.position.x, MIDDLE_SCREEN_Y, transform.position.z);
                    break;
                // Example: if the local player is not the plants, PlantSide resolves to the
                // opponent anchor and y becomes 4; ZombieSide below mirrors this and gives -2.
                case OneTimeEffectAnchorTypeY.PlantSide:
                    float yAnchorPlant = isLocalPlayerPlants ? LOCAL_SIDE_Y_ANCHOR : OPPONENT_SIDE_Y_ANCHOR;
                    transform.position = new Vector3(transform.position.x, yAnchorPlant, transform.position.z);
                    break;
                case OneTimeEffectAnchorTypeY.ZombieSide:
                    float yAnchorZombie = isLocalPlayerPlants ? OPPONENT_SIDE_Y_ANCHOR : LOCAL_SIDE_Y_ANCHOR;
                    transform.position = new Vector3(transform.position.x, yAnchorZombie, transform.position.z);
                    break;
            }
        }

        public static Vector3 VectorAtDefaultZ(Vector3 originalVector)
        {
            return new Vector3(originalVector.x, originalVector.y, DEFAULT_Z_ANCHOR);
        }
    }
}

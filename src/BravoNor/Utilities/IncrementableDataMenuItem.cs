/*
 * Builds the detail panel for a debug menu entry whose value changes in fixed steps. On selection
 * it makes a top-left panel half the screen in size and lays it out as a four-column grid. It adds
 * one button per amount in the entry node's ButtonAmounts, then hands the panel to the renderer
 * for display. Each button passes its amount to the node's Increment and then refreshes the item's
 * label.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace BravoNor.Utilities
{
    public class IncrementableDataMenuItem : BaseMenuItem
    {
        public IncrementableDataMenuItem(GameObject itemParent, GameObject menuLevelParent, AbstractDataDebugEntryNode entryNode, UguiDebugMenuRenderer debugMenuRenderer)
            : base(itemParent, menuLevelParent, entryNode, debugMenuRenderer)
        {
        }

        /// <summary>
        /// Uses as, so a node of another type yields null here rather than throwing.
        /// </summary>
        protected AbstractDataDebugEntryNode GetAbstractDataDebugEntryNode()
        {
            return EntryNode as AbstractDataDebugEntryNode;
        }

        public override void OnSelected()
        {
            base.OnSelected();

            var incrementableData = new GameObject("Incrementable Node Details");
            var incrementableDataTransform = UguiDebugMenuRenderer.AddTopLeftRectTransform(incrementableData);
            incrementableDataTransform.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();

            SetupLayoutGroup(incrementableData);
            CreateButtons(incrementableData);

            DebugMenuRenderer.DisplayEntryDetails(incrementableData);
        }

        private void SetupLayoutGroup(GameObject details)
        {
            var grid = details.AddComponent<GridLayoutGroup>();
            // A GridLayoutGroup sizes its children to cellSize, so every cell is 80 by 80 whatever
            // size CreateButton gives the button. Four columns filled from the lower-left corner
            // put the first amount at the bottom left.
            grid.cellSize = new Vector2(80, 80);
            grid.spacing = new Vector2(1, 1);
            grid.startAxis = GridLayoutGroup.Axis.Horizontal;
            grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            grid.constraintCount = 4;
            grid.startCorner = GridLayoutGroup.Corner.LowerLeft;
            grid.childAlignment = TextAnchor.MiddleCenter;
        }

        private void CreateButtons(GameObject parent)
        {
            int[] buttonAmounts = GetAbstractDataDebugEntryNode().ButtonAmounts;

            for (var i = 0; i < buttonAmounts.Length; ++i)
            {
                // The amount is copied into a variable declared inside the loop body, so each
                // click lambda captures its own value rather than the shared index.
                var buttonValue = buttonAmounts[i];
                CreateButton(parent, ToDeltaLabel(buttonValue), () => Increment(buttonValue));
            }
        }

        private string ToDeltaLabel(int delta)
        {
            // Negative amounts get a minus sign and all others a plus sign, so -5 becomes "-5", 10
            // becomes "+10" and 0 becomes "+0".
            return string.Format("{0}{1}", (delta < 0) ? "-" : "+", System.Math.Abs(delta));
        }

        private void Decrement(int amount)
        {
            ((AbstractDataDebugEntryNode) EntryNode).Decrement(amount);
            RefreshLabel();
        }

        private void Increment(int amount)
        {
            ((AbstractDataDebugEntryNode) EntryNode).Increment(amount);
            RefreshLabel();
        }

        private void CreateButton(GameObject parent, string buttonText, UnityAction onClick)
        {
            var buttonObj = new GameObject("Detail button: " + buttonText);
            buttonObj.transform.SetParent(parent.transform, false);

            // Buttons are square, with a side twice the renderer's minimum item height; the
            // LayoutElement preferences at the end repeat that size for layout groups that read
            // them.
            var buttonSize = DebugMenuRenderer.MenuItemMinHeight * 2;
            var rectTransform = buttonObj.AddComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(buttonSize, buttonSize);

            var image = buttonObj.AddComponent<Image>();
            image.overrideSprite = DebugMenuRenderer.DefaultButtonSprite;
            image.color = Color.grey;
            image.type = Image.Type.Sliced;

            var button = buttonObj.AddComponent<Button>();
            button.targetGraphic = image;
            button.onClick.AddListener(onClick);

            // The vertical layout centers the label inside the button without stretching it to
            // fill.
            var layout = buttonObj.AddComponent<VerticalLayoutGroup>();
            layout.childForceExpandHeight = false;
            layout.childForceExpandWidth = false;
            layout.childAlignment = TextAnchor.MiddleCenter;

            var textObj = new GameObject("Text");
            textObj.transform.SetParent(button.transform, false);

            var label = textObj.AddComponent<TextMeshProUGUI>();
            label.text = buttonText;
            // With ScreenScale 1, the auto-size range is 20 to 48 points and the starting size is
            // 24; auto-sizing then picks a size within that range that fits the label.
            label.fontSizeMin = 10f * DebugMenuRenderer.ScreenScale * 2;
            label.fontSizeMax = 24f * DebugMenuRenderer.ScreenScale * 2;
            label.fontSize = 24f * DebugMenuRenderer.ScreenScale;
            label.enableAutoSizing = true;
            label.OverflowMode = TextOverflowModes.Overflow;
            label.enableWordWrapping = true;
            label.alignment = TextAlignmentOptions.Center;
            label.color = UguiDebugMenuStyle.DefaultTextColor;
            label.fontStyle = FontStyles.Normal;

            var textRectTransform = textObj.GetComponent<RectTransform>();
            textRectTransform.sizeDelta = new Vector2(buttonSize, buttonSize);

            var layoutElement = buttonObj.AddComponent<LayoutElement>();
            layoutElement.preferredHeight = buttonSize;
            layoutElement.preferredWidth = buttonSize;
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI {
    // Layout grid of items with a given width per column and distance between rows, top to bottom and left to right
    public class FancyPanelColumnLayoutProvider : FancyPanelLayoutProvider {
        public float TopPadding, BottomPadding;
        public int NumColumns;
        public float ColumnWidth, RowPadding;
        public bool CenterPartialRows;
        public FancyPanelLayoutProviderResult ProvideLayout(List<FancyPanelItemHandle> itemsInLayoutOrder, FancyPanelItemHolder itemHolder, FancyPanelLayoutReceiver layoutReceiver) {
            // Arrange all elements, computing the total height based on each element height, the padding (and the fact that when returning sizeDelta it'll be the full height (through the anchor))
            var layoutChanged = false;
            // Column x offsets are centered on zero: three columns of width 100 give -100, 0 and
            // 100.
            float initialVerticalStart = -(NumColumns - 1) * (ColumnWidth / 2);
            var verticalStartOfRow = TopPadding;
            float maxVerticalSizeInCurrentRow = 0;

            var totalItemCount = itemsInLayoutOrder.Count;
            // Ceiling division; NumColumns must be positive or this throws on divide by zero.
            var totalRowsToArrange = (totalItemCount + NumColumns - 1) / NumColumns;
            int itemIndex = 0;
            for(int rowIndex = 0; rowIndex < totalRowsToArrange; ++rowIndex) {
                if(CenterPartialRows) {
                    var itemsLeftInRow = totalItemCount - rowIndex * NumColumns;
                    // A short last row is centered: 2 items in 3 columns of 100 give -50 and 50.
                    var leftmostStartX = itemsLeftInRow >= NumColumns ? -(NumColumns-1) * (ColumnWidth / 2) : -(itemsLeftInRow - 1) * (ColumnWidth / 2);
                    initialVerticalStart = leftmostStartX;
                }
                for(int columnIndex = 0; columnIndex < NumColumns && itemIndex < totalItemCount; ++columnIndex, ++itemIndex) {
                    var itemHandle = itemsInLayoutOrder[itemIndex];
                    var visibleItem = itemHolder.FindItem(itemHandle);
                    var itemHeight = visibleItem.GetLayoutHeight();
                    // Arrange, adding ColumnWidth per element, from the left
                    var locationStart = initialVerticalStart + columnIndex * ColumnWidth;
                    var setLayoutOffset = new Vector2(locationStart, verticalStartOfRow);
                    var childLayoutChanged = layoutReceiver.SetLayoutOffset(itemHandle, setLayoutOffset);
                    layoutChanged = layoutChanged || childLayoutChanged;
                    // And compute max height
                    maxVerticalSizeInCurrentRow = Math.Max(maxVerticalSizeInCurrentRow, itemHeight);
                }
                // Push down a row
                verticalStartOfRow += maxVerticalSizeInCurrentRow;
                // Row padding only goes between rows. Example: rows 40 and 30, padding 10, top 5,
                // bottom 5: height is 90.
                if(rowIndex < totalRowsToArrange - 1) {
                    verticalStartOfRow += RowPadding;
                }
                maxVerticalSizeInCurrentRow = 0;
            }

            // Add padding
            float minPanelHeight = verticalStartOfRow + BottomPadding;

            return new FancyPanelLayoutProviderResult { LayoutChanged = layoutChanged, MinimumPanelHeight = minPanelHeight };
        }
    }
}

/*
 * Debug menu node with one clickable child per progress value from 0 to progressionMax; clicking a
 * child dispatches SetProgressionSignal with that child's value.
 */
using JetBrains.Annotations;
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
	public class QuestProgressionDebugEntryNode:DebugEntryNode
	{
		public Signal<int> SetProgressionSignal = new Signal<int>();
		public QuestProgressionDebugEntryNode(int progressionMax)
		{
			AddChildrenForUguiMenuRenderer(progressionMax);
		}

		private void AddChildrenForUguiMenuRenderer(int progressionMax )
		{
			// The bound is inclusive, so progressionMax 3 makes four children, 0 to 3; a negative
			// value makes none.
			for(var i = 0; i <= progressionMax; i++)
			{
				// Each closure needs its own copy, because the shared loop variable reads
				// progressionMax + 1 once the loop ends.
				int progress = i;
				var notifierDebugEntryNode = new NotifierDebugEntryNode
				{
					Depth = Depth + 1,
					Parent = this,
					Name = "QuestProgression_index_" + progress,
					Label = new LabelProvider(
                        delegate
                        {
                            return progress.ToString();
                        }),
				};

				notifierDebugEntryNode.Clicked.AddListener(delegate {
					SetProgressionSignal.Dispatch(progress);
				});
				Children.Add(notifierDebugEntryNode);
			}
		}
	}

}

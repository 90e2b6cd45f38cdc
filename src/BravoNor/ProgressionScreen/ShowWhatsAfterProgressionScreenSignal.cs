/*
 * Signal whose payload is a ProgressionNode.
 */
using BravoNor.Progression;
using strange.extensions.signal.impl;

namespace BravoNor.ProgressionScreen {
    public class ShowWhatsAfterProgressionScreenSignal : Signal<ProgressionNode> {
    }
}

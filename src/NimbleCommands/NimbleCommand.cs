/*
 * Base for commands that report their result through an injected completion delegate.
 */
using strange.extensions.command.impl;
using NimbleCommands;

namespace NimbleCommands
{
    public class NimbleCommand : Command
    {
        // Callback for command completion.
        [Inject]
        public NimbleCommandDelegate NimbleCommandDelegate { protected get; set; }
    }
}

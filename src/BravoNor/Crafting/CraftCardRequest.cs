/*
 * Pairs a craft DTO with a completion callback, both non-null by default.
 */
using System;
using BravoNor.Engine;
namespace BravoNor.Crafting
{
    public class CraftCardRequest
    {
        public CraftCardDto Dto = new CraftCardDto();
        public Action<bool> OnCompletionArgIsSuccess = ((bool b) => { });
    }
}

/*
 * Kinds of target used for sort order, whose underlying values run from Hero = 0 to None = 4 in
 * declaration order.
 */
using System;

namespace BravoNor.Game
{
    public enum TargetSorOrder
    {
        Hero,
        Card,
        Environment,
        Lane,
        None
    }
}

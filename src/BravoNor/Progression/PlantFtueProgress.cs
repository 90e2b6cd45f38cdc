/*
 * Plant tutorial steps that alternate between nodes and deck builder tutorials and end at Done.
 */
namespace BravoNor.Progression
{
    public enum PlantFtueProgress
    {
        InNode1,
        InDeckbuilderTutorial1,
        InNode2,
        InDeckbuilderTutorial2,
        InNode3,
        InDeckbuilderTutorial3,
        Done
    }
}

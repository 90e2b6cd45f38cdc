/*
 * Returns the input string with its placeholders replaced.
 */
namespace BravoNor.Inventory
{
    public interface PlaceholderReplacer
    {
        string Replace(string input);
    }
}

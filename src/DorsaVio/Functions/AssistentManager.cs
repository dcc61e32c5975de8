/*
 * An empty class that declares no members, so instances carry no state.
 */
namespace DorsaVio.Functions
{
    public class AssistentManager
    {
    }
}

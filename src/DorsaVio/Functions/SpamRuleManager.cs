/*
 * An empty class that declares no members and holds no state.
 */
namespace DorsaVio.Functions
{
    public class SpamRuleManager
    {
    }
}

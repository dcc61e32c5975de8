/*
 * An empty class with no members; instances hold nothing and do nothing.
 */
namespace DorsaVio.Functions
{
    public class WebServiceManager
    {
    }
}

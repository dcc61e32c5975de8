/*
 * An empty class with no members, fields or methods of its own.
 */
namespace DorsaVio.Functions
{
    public class FormsManager
    {
    }
}

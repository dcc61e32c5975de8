/*
 * An empty class in the user interface namespace that declares no members.
 */
namespace DorsaVio.UserInterface
{
    public class EMailGridObject
    {
    }
}

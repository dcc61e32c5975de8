/*
 * An empty class; it declares nothing, so it holds no state or behaviour.
 */
namespace DorsaVio.Functions
{
    public class SoundManager
    {
    }
}

/*
 * Holds one account's mail address and an inactive flag, both freely settable.
 */
namespace DorsaVio.Functions
{
    public class EMailAccount
    {
        public string               __eMailAddress { get; set; }
        public bool                 __inActive { get; set; }
    }
}

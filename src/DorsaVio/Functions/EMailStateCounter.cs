/*
 * Holds seven integer counters that start at zero; All is an ordinary property, not computed from
 * the other six, so whoever fills the object sets it.
 */
namespace DorsaVio.Functions
{
    public class EMailStateCounter
    {
        public EMailStateCounter()
        {
        }

        public int                  New { get; set; }
        public int                  Read { get; set; }
        public int                  Unread { get; set; }
        public int                  UnreadExplicit { get; set; }
        public int                  Delete { get; set; }        
        public int                  Answer { get; set; }

        public int                  All { get; set; }
    }
}

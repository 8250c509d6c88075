/*
 * Holds SampleAgent's state: its BasicProperties, one ACLMessage with a bool beside it, and for
 * each nested class a SampleAgent reference, with TickAgent also keeping a count, period and due
 * time.
 */
using jade.lang.acl;
using jade.util;

namespace sampleagent
{
    public partial class SampleAgent
    {
        private BasicProperties properties;
        private ACLMessage incoming;
        private bool gotMessage;

        public partial class ListenForMessages
        {
            private SampleAgent parentAgent;
        }

        public partial class TickAgent
        {
            private SampleAgent parentAgent;
            private int count;
            private int cyclePeriod;
            private long dueTime;
        }
    }
}

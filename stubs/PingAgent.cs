// Stand-in for the remote ping agent that SampleAgent.setup() queries, which cannot be reached
// from here: answers each QUERY_REF "ping" with an INFORM "alive" to its sender.
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace stubs
{
    public class PingAgent : Agent
    {
        public override void setup()
        {
            addBehaviour(new Answer());
        }

        private class Answer : CyclicBehaviour
        {
            public override void action()
            {
                ACLMessage msg = myAgent.receive();
                if (msg == null)
                    block(60000);
                else if (msg.getPerformative() == ACLMessage.QUERY_REF && msg.getContent() == "ping")
                {
                    ACLMessage reply = new ACLMessage(ACLMessage.INFORM);
                    reply.setContent("alive");
                    reply.setSender(myAgent.getAID());
                    reply.addReceiver(msg.getSender());
                    myAgent.send(reply);
                }
            }
        }
    }
}

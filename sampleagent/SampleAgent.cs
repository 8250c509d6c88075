using System;
using jade.core;
using jade.core.behaviours;
using jade.util;
using jade.lang.acl;

namespace sampleagent
{
    /// <summary>
    /// A class which extends the jade.core.Agent class
    /// </summary>
    public partial class SampleAgent : Agent
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SampleAgent()
        {
            // Fields start empty. properties stays null until setup() runs.
            initialise();
        }

        /// <summary>
        /// The setup() method. Does the following:
        ///   - gets the arguments
        ///   - creates cyclic behaviour to listen for messages
        ///   - creates ticking behaviour to provide time counter
        ///   - sends a message from this agent to the PingAgent on agent cities
        ///   - if started with "first" argument, sends a message to the next agent in
        ///     the ring
        /// </summary>
        public override void setup()
        {
            System.Console.Out.WriteLine("Starting agent: " + getLocalName());
            // Parsed arguments are stored before any behaviour is created, because TickAgent reads
            // "block" from them in its constructor.
            properties = new BasicProperties((string[])getArguments());            

            // configure and start our agent
            Util.parseAgentName(this, properties);

            // Behaviours added here run only after setup() returns, so the sends below happen
            // before any message is read.
            this.addBehaviour(new ListenForMessages(this));

            this.addBehaviour(new TickAgent(this));

            // test on agentcities
            ACLMessage msg = new ACLMessage(ACLMessage.QUERY_REF);
            msg.setContent("ping");
            msg.setSender(this.getAID());
            AID pingAgent = new AID("pingAgent@agentcities:1099/JADE", true);
            pingAgent.addAddresses("http://agentcities.cs.utah.edu:7788/acc");

            msg.addReceiver(pingAgent);

            this.send(msg);
            // Only the agent started with "first" puts the number 0 into the ring. Without such an
            // agent, no PROPAGATE message circulates.
            if (properties.getBooleanProperty("first", false))
            {
                // A new message is built here, so the ping query already sent is left unchanged.
                msg = new ACLMessage(ACLMessage.PROPAGATE);
                msg.setContent("0");
                msg.setSender(this.getAID());

                AID receiver = Util.getNextAgent(properties);
                msg.addReceiver(receiver);

                System.Console.Out.WriteLine(this.getLocalName() + " >>[" + receiver.getLocalName() + "]="
                    + msg.getContent());

                this.send(msg);
            }
        }

        /// <summary>
        /// Private method which initialises agent attributes.
        /// </summary>
        private void initialise()
        {
            properties = null;
            incoming = null;
            gotMessage = false;
        }

        /// <summary>
        /// Inner class which extends the jade.core.behaviours.CyclicBehaviour class, and provides 
        /// the behaviour to listen for any message. Overrides the CyclicBehaviour.action() method
        /// so that the behaviour will listen for messages if run.
        /// </summary>
        public partial class ListenForMessages : CyclicBehaviour
        {
            /// <summary>
            /// Override the CyclicBehaviour.action() method. Listens for messages, and
            /// if any are found, then the following happens:
            ///   - a message is printed to show that the message has been received
            ///   - if the message has a Performative attribute of ACLMessage.PROPAGATE, then
            ///     the parent agent object is told to forward on the message to the next
            ///     agent in its ring.
            /// </summary>
            public override void action()
            {
                ACLMessage msg = parentAgent.receive();

                if (msg != null)
                {
                    System.Console.Out.WriteLine(parentAgent.getLocalName() + " << [" + msg.getSender().getLocalName()
                        + "]=" + msg.getContent());
                    if (msg.getPerformative() == ACLMessage.PROPAGATE)
                    {
                        // Only the most recent PROPAGATE message is kept. If two arrive before the
                        // next tick, the earlier one is overwritten and never forwarded.
                        parentAgent.gotMessage = true;
                        parentAgent.incoming = msg;
                    }
                }

                // Without block the cyclic behaviour would poll receive() continuously. This waits
                // up to 500 ms, or less if a new message arrives.
                block(500);
            }

            /// <summary>
            /// Constructor method. Overrides superclass constructor by taking one additional
            /// parameter to use to set an attribute of this object to that value.
            /// </summary>
            /// <param name="inParentAgent">A SampleAgent object which represents the parent agent of this
            /// behaviour.</param>
            public ListenForMessages(SampleAgent inParentAgent)
            {
                // set the SampleAgent object which represents the parent agent of this behaviour
                parentAgent = inParentAgent;
            }
        }

        /// <summary>
        /// Inner class which extends the jade.core.behaviours.CyclicBehaviour class, and performs roughly
        /// the purpose of emulating a clock. A counter is maintained, and every time the number of 
        /// milliseconds (specified in the parameter list for this agent, and defaulting to 5000 if 
        /// not specified) has passed, then the counter is incremented by 1 and displayed. If 
        /// this agent has recently received a message, it then forwards on the message with 
        /// its value incremented by 1.
        /// </summary>
        public partial class TickAgent : CyclicBehaviour
        {
            /// <summary>
            /// Private method which initialises values in object method.
            /// </summary>
            private void initialise()
            {
                count = 0;
                // The period is in milliseconds, taken from the "block" argument, and defaults to
                // 5000.
                cyclePeriod = parentAgent.properties.getIntProperty("block", 5000);
                // Current UTC time in milliseconds, at 10,000 ticks per millisecond. The same
                // scale is used in action() when comparing with dueTime.
                dueTime = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMillisecond;
            }

            /// <summary>
            /// Override the CyclicBehaviour.action() method.
            /// Does the following each time called:
            ///   - An incrementing count is kept, and incremented and printed out each time
            ///     after the duration specified in the cyclePeriod parameter 
            ///     (default 5 seconds) has passed
            ///   - If a message has been received by its parent agent, this agent then forwards on
            ///     the message to the next agent in the agent ring, after incrementing its value.
            /// </summary>
            public override void action()
            {
                long currentTime = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMillisecond;
                // The 200 ms slack lets a tick fire when the behaviour wakes slightly before
                // dueTime, instead of blocking again for only a few milliseconds. For example,
                // with dueTime 10000 and a wake at 9850, the tick runs now.
                if ((currentTime + 200) >= dueTime)
                {
                    System.Console.Out.WriteLine(parentAgent.getLocalName() + " wait[" + (count++) + "]");
                    if (parentAgent.gotMessage)
                    {
                        // Clear the flag before forwarding so the same message object is not sent
                        // again on the next tick.
                        parentAgent.gotMessage = false;
                        parentAgent.incoming.setSender(parentAgent.getAID());
                        // The received message still lists this agent as its receiver. Clearing
                        // the receivers makes it go only to the next agent in the ring.
                        parentAgent.incoming.clearAllReceiver();

                        AID receiver = Util.getNextAgent(parentAgent.properties);
                        parentAgent.incoming.addReceiver(receiver);

                        // The content must parse as an Int32, otherwise Parse throws here. For
                        // example, "0" becomes "1" and "41" becomes "42".
                        parentAgent.incoming.setContent(
                            System.Int32.Parse(parentAgent.incoming.getContent()) + 1 + "");

                        System.Console.Out.WriteLine(parentAgent.getLocalName() + " >>[" + receiver.getLocalName() +
                            "]=" + parentAgent.incoming.getContent());

                        parentAgent.send(parentAgent.incoming);
                    }

                    // After a tick, wait a full cyclePeriod before the next check.
                    dueTime = currentTime + cyclePeriod;
                    block(cyclePeriod);
                }
                else
                {
                    // Block only for the time remaining until dueTime. A JADE block also ends
                    // early when any message reaches the agent, so action() can run before this
                    // interval has passed.
                    block(dueTime - currentTime);
                }
            }

            /// <summary>
            /// Constructor method. Overrides constructor in superclass by taking a parameter to use
            /// and assign to an attribute in this object.
            /// </summary>
            /// <param name="inParentAgent">A SampleAgent object which represents the parent agent of
            /// this behaviour.</param>
            public TickAgent(SampleAgent inParentAgent)
            {
                // set the SampleAgent object which represents the parent agent of this behaviour
                parentAgent = inParentAgent;

                initialise();
            }
        }
    }
}

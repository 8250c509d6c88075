// Stand-in for the agent platform (jade.core, jade.core.behaviours, jade.lang.acl, jade.util):
// in-process, one thread per agent, no network; only the members that sampleagent, the start and
// the ping replacement call.
using System;
using System.Collections.Generic;
using System.Threading;
using jade.core;
using jade.core.behaviours;
using jade.lang.acl;

namespace jade.core
{
    public class AID
    {
        private string name;
        private List<string> addresses = new List<string>();

        public AID(string name, bool isGuid)
        {
            this.name = name;
        }

        // The name before any '@'.
        public string getLocalName()
        {
            int at = name.IndexOf('@');
            return at < 0 ? name : name.Substring(0, at);
        }

        // Kept only: nothing here connects to another platform.
        public void addAddresses(string address)
        {
            addresses.Add(address);
        }
    }

    public class Agent
    {
        // The agents on this platform, by local name.
        private static Dictionary<string, Agent> agents = new Dictionary<string, Agent>();

        private string localName;
        private object[] arguments;
        private List<CyclicBehaviour> tasks = new List<CyclicBehaviour>();
        private Queue<ACLMessage> queue = new Queue<ACLMessage>();
        // Messages received so far; a behaviour that has not seen the latest one is not blocked.
        private int arrivals;

        public virtual void setup()
        {
        }

        public string getLocalName()
        {
            return localName;
        }

        public AID getAID()
        {
            return new AID(localName, false);
        }

        public object[] getArguments()
        {
            return arguments;
        }

        public void addBehaviour(CyclicBehaviour b)
        {
            b.myAgent = this;
            tasks.Add(b);
        }

        // Delivers a copy to each receiver on this platform; a name that no agent holds is dropped.
        public void send(ACLMessage msg)
        {
            foreach (AID receiver in msg.receivers)
            {
                Agent agent;
                lock (agents)
                    if (!agents.TryGetValue(receiver.getLocalName(), out agent))
                        continue;
                lock (agent.queue)
                {
                    agent.queue.Enqueue(msg.copy());
                    agent.arrivals++;
                    Monitor.PulseAll(agent.queue);
                }
            }
        }

        public ACLMessage receive()
        {
            lock (queue)
                return queue.Count > 0 ? queue.Dequeue() : null;
        }

        // The host's part: the agent takes its name and arguments, and receives from now on.
        public void join(string name, object[] arguments)
        {
            localName = name;
            this.arguments = arguments;
            lock (agents)
                agents[name] = this;
        }

        // The host's part: on the agent's own thread, setup(), then its behaviours in turn.
        public void start()
        {
            new Thread(run) { IsBackground = true }.Start();
        }

        private void run()
        {
            setup();
            while (true)
            {
                foreach (CyclicBehaviour b in tasks)
                {
                    lock (queue)
                    {
                        if (b.seen == arrivals && b.wakeAt > Environment.TickCount64)
                            continue;
                        b.seen = arrivals;
                        b.wakeAt = 0;
                    }
                    b.action();
                }
                lock (queue)
                {
                    long wait = int.MaxValue;
                    foreach (CyclicBehaviour b in tasks)
                        wait = Math.Min(wait, b.seen == arrivals ? b.wakeAt - Environment.TickCount64 : 0);
                    if (wait > 0)
                        Monitor.Wait(queue, (int)wait);
                }
            }
        }
    }
}

namespace jade.core.behaviours
{
    public abstract class CyclicBehaviour
    {
        internal Agent myAgent;
        internal long wakeAt;
        internal int seen;

        public abstract void action();

        // Not run again until ms have passed or a message reaches the agent.
        public void block(long ms)
        {
            wakeAt = Environment.TickCount64 + ms;
        }
    }
}

namespace jade.lang.acl
{
    public class ACLMessage
    {
        public const int QUERY_REF = 1;
        public const int PROPAGATE = 2;
        public const int INFORM = 3;

        private int performative;
        private string content;
        private AID sender;
        internal List<AID> receivers = new List<AID>();

        public ACLMessage(int performative)
        {
            this.performative = performative;
        }

        public int getPerformative()
        {
            return performative;
        }

        public string getContent()
        {
            return content;
        }

        public void setContent(string content)
        {
            this.content = content;
        }

        public AID getSender()
        {
            return sender;
        }

        public void setSender(AID sender)
        {
            this.sender = sender;
        }

        public void addReceiver(AID receiver)
        {
            receivers.Add(receiver);
        }

        public void clearAllReceiver()
        {
            receivers.Clear();
        }

        internal ACLMessage copy()
        {
            ACLMessage c = (ACLMessage)MemberwiseClone();
            c.receivers = new List<AID>(receivers);
            return c;
        }
    }
}

namespace jade.util
{
    public class BasicProperties
    {
        private Dictionary<string, string> values = new Dictionary<string, string>();

        // Each argument is key=value, or a bare key meaning true.
        public BasicProperties(string[] args)
        {
            foreach (string arg in args ?? new string[0])
            {
                int eq = arg.IndexOf('=');
                if (eq < 0)
                    values[arg] = "true";
                else
                    values[arg.Substring(0, eq)] = arg.Substring(eq + 1);
            }
        }

        public string getProperty(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public void setProperty(string key, string value)
        {
            values[key] = value;
        }

        public int getIntProperty(string key, int defaultValue)
        {
            int value;
            return int.TryParse(getProperty(key), out value) ? value : defaultValue;
        }

        public bool getBooleanProperty(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(getProperty(key), out value) ? value : defaultValue;
        }
    }
}

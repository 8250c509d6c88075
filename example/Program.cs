using System.Collections.Generic;
using System.Threading;
using jade.core;

namespace example
{
    /// <summary>
    /// Does the platform's part and no more: starts the ping replacement as pingAgent and one
    /// sampleagent.SampleAgent per argument, written name or name:arg,arg; runs until Ctrl-C.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            start(args);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void start(string[] args)
        {
            List<Agent> agents = new List<Agent>();
            agents.Add(new stubs.PingAgent());
            agents[0].join("pingAgent", null);
            foreach (string arg in args)
            {
                string[] parts = arg.Split(':', 2);
                Agent agent = new sampleagent.SampleAgent();
                agent.join(parts[0], parts.Length > 1 ? parts[1].Split(',') : null);
                agents.Add(agent);
            }
            // Every agent can receive before any setup() runs, so the ring starts in any order.
            foreach (Agent agent in agents)
                agent.start();
        }
    }
}

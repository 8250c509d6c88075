/*
 * Tests SampleAgent through Util's name parsing and through timed runs of example.Program.start,
 * whose captured console output is searched for what the agents print.
 */
using System.IO;
using System.Threading;
using jade.core;
using jade.util;
using Xunit;

namespace sampleagent.tests
{
    public class SampleAgentTests
    {
        // Starts the agents as the example does and returns what they print in the given time.
        private static string run(string[] args, int ms)
        {
            StringWriter output = new StringWriter();
            // Agent threads keep writing after the sleep; the Synchronized writer locks itself per
            // call, so the lock below stops writes while the text is read.
            TextWriter synchronized = TextWriter.Synchronized(output);
            System.Console.SetOut(synchronized);
            // join replaces any same-named agent in the static registry, so each run's pingAgent
            // is the one that receives.
            example.Program.start(args);
            Thread.Sleep(ms);
            lock (synchronized)
                return output.ToString();
        }

        [Fact]
        public void nameGivesTheNextAgentInTheRing()
        {
            Agent agent = new Agent();
            agent.join("my-base-2", null);
            BasicProperties properties = new BasicProperties(null);
            Util.parseAgentName(agent, properties);
            Assert.Equal("my-base", properties.getProperty("myBaseName"));
            Assert.Equal("my-base-3", Util.getNextAgent(properties).getLocalName());

            // With the last flag the ring wraps: my-base-2 leads to my-base-0 rather than
            // my-base-3.
            properties = new BasicProperties(new[] { "last" });
            Util.parseAgentName(agent, properties);
            Assert.Equal("my-base-0", Util.getNextAgent(properties).getLocalName());

            agent.join("alone", null);
            properties = new BasicProperties(null);
            Util.parseAgentName(agent, properties);
            Assert.Null(properties.getProperty("myBaseName"));
            Assert.Null(properties.getProperty("myNumber"));
        }

        [Fact]
        public void pingIsAnswered()
        {
            // Like alone above, solo has no number, so the ping is answered but nothing is sent
            // on.
            string seen = run(new[] { "solo" }, 1000);
            Assert.Contains("Starting agent: solo", seen);
            Assert.Contains("solo << [pingAgent]=alive", seen);
            Assert.DoesNotContain("solo >>", seen);
        }

        [Fact]
        public void numberGoesRoundTheRing()
        {
            // With block=300 over 2400 ms, at most 2400 / 300 + 3 = 11 waits by ring-1 are
            // accepted.
            string seen = run(new[] { "ring-2:last,block=300", "ring-1:block=300", "ring-0:first,block=300" }, 2400);
            Assert.Contains("ring-0 << [ring-2]=2", seen);
            Assert.Contains("ring-0 >>[ring-1]=3", seen);
            // One tick a block, not one at each message that wakes the agent.
            Assert.InRange(seen.Split("ring-1 wait[").Length - 1, 1, 2400 / 300 + 3);
        }
    }
}

namespace sampleagent
{
using System;


	public class Util
	{
		public Util()
		{
		}
		
		public static jade.core.AID getNextAgent(jade.util.BasicProperties prop)
		{
			int myNumber = prop.getIntProperty("myNumber",0);
			// The "last" agent wraps to 0, closing the ring; others use myNumber+1, so 2 gives 3.
			if (!(prop.getBooleanProperty("last",false)))
				myNumber++;
			else
				myNumber = 0;
			
			// Builds a local-name AID (false = not a GUID) like "base-3"; if "myBaseName" is
			// unset, the name starts with whatever getProperty returns.
			return new jade.core.AID(prop.getProperty("myBaseName")+ "-" + myNumber,false);
		}
		
		
		// Splits the agent's local name at its last '-': "base-3" sets "myBaseName" to "base" and
		// "myNumber" to "3". A name without '-' sets neither.
		public static void parseAgentName(jade.core.Agent agent, jade.util.BasicProperties prop)
		{
			System.String name = agent.getLocalName();
			int dash = name.LastIndexOf('-');
			if (dash >= 0)
			{
				prop.setProperty("myBaseName", name.Substring(0, dash));
				prop.setProperty("myNumber", name.Substring(dash + 1));
			}
		}
		
		// used in time measurments
		public static long currentTimeMillis()
		{
			return java.lang.System.currentTimeMillis();
		}
		
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}

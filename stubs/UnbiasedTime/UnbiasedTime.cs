// Stand-in for the UnbiasedTime plug-in (a cheat-proof device clock): reads the engine
// stand-in's simulated clock, UnityEngine.Host.Now.
using System;

public class UnbiasedTime
{
	private static UnbiasedTime instance;

	public static UnbiasedTime Instance
	{
		get
		{
			if (instance == null)
				instance = new UnbiasedTime();
			return instance;
		}
	}

	public DateTime Now()
	{
		return UnityEngine.Host.Now;
	}
}

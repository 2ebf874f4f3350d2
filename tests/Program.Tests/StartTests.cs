using System;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartRunsAndQuits()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Game.NewSaveFolder());
		UnityEngine.Host.Reset();
		var log = Game.Log(() => Startup.Main(new[] { "1" }));
		Assert.Contains("BGMusic : Open", log);
		Assert.Equal(1f, UnityEngine.Time.time, 1);
	}
}

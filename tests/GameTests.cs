using UnityEngine;
using Xunit;

// Each test starts the program on its menu and plays it with the host's commands; the engine's state is static, so they run one at a time.
public class GameTests
{
	static void Play()
	{
		Host.Start();
		Host.Do("press Play");
	}

	static GameObject Get(string name) => GameObject.Find(name);

	[Fact]
	public void PlayBringsUpTheGame()
	{
		Play();
		Assert.NotNull(Get("France"));
		Assert.Null(Get("Play"));
	}
}

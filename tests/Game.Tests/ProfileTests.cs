/*
 * Checks that starting the managers writes the profile preferences on a first run, and that a
 * later GameManager leaves an edited value as it is.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : World
{
	[Fact]
	public void FirstStartWritesTheProfileOnceAndALaterStartKeepsIt()
	{
		Scenes.Managers();
		Assert.Equal(2000, PlayerPrefs.GetInt("mymmr"));
		Assert.Equal(3000, PlayerPrefs.GetInt("myenergy"));
		Assert.Equal(1, PlayerPrefs.GetInt("howtoplay"));
		Assert.Equal(34, PlayerPrefs.GetInt("isFirstTime"));

		PlayerPrefs.SetInt("mymmr", 1950);
		new GameObject("GameManager").AddComponent<GameManager>();
		Assert.Equal(1950, PlayerPrefs.GetInt("mymmr"));
	}
}

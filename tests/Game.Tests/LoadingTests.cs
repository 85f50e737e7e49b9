/*
 * Checks the loading bars and the intro loader. They grow a bar's x scale over time and then load
 * a build index. The intro plays or stops the music and removes or keeps the players depending on
 * the target level. In a tournament it sends some levels to the draw scene. A negative duration
 * loads at once through scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : World
{
	int Scene() { return SceneManager.GetActiveScene().buildIndex; }

	[Fact]
	public void TheFirstLoadingBarGrowsForThreeSecondsThenTheMenuLoads()
	{
		// At 75 frames the bar is at half width. The menu, scene 1, has not loaded by frame 170
		// but has by frame 180.
		Transform bar = Scenes.Make<Loading>("Bar").transform;
		Scenes.Frames(75);
		Assert.Equal(0.5f, bar.localScale.x, 2);
		Scenes.Frames(95);
		Assert.Equal(0, Scene());
		Scenes.Frames(10);
		Assert.Equal(1, Scene());

		// The second bar, after a clear, sits between 0.5 and 0.94 at 140 frames, and has loaded
		// scene 1 by 180.
		Engine.Clear();
		bar = Scenes.Make<Loading_Scene>("Bar").transform;
		Scenes.Frames(140);
		Assert.InRange(bar.localScale.x, 0.5f, 0.94f);
		Scenes.Frames(40);
		Assert.Equal(1, Scene());
	}

	Loading_Intro Intro(int level, float duration)
	{
		// The object is built inactive and activated only after level and duration are set, so the
		// component starts with these values.
		GameObject go = Scenes.Make("LoadingBar", null, "Untagged", false);
		Loading_Intro intro = go.AddComponent<Loading_Intro>();
		intro.level = level;
		intro.duration = duration;
		go.SetActive(true);
		return intro;
	}

	[Fact]
	public void TheIntroLoadsItsLevelAfterItsDurationWithMusicAndCleanUps()
	{
		GameManager gm = Scenes.Managers();
		Scenes.Characters(gm, new int[29]);
		Scenes.Matchmaker();
		Transform bar = Intro(0, 1f).transform;
		// The one-second intro to level 0 is still under half width after 25 frames.
		Scenes.Frames(25);
		Assert.InRange(bar.localScale.x, 0f, 0.5f);
		Assert.Equal(0, Scene());
		Scenes.Frames(30);
		Assert.Equal(0, Scene());
		// Level 0 keeps the music playing and removes all "Finish" and "Player" tagged objects.
		Assert.True(AudioManager.instance.MUSIC.isPlaying);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Finish"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));

		// The players are rebuilt, because the level 0 load removed them.
		Scenes.Characters(gm, new int[29]);
		Intro(2, 0.5f);
		Scenes.Frames(30);
		Assert.Equal(2, Scene());
		// Level 2 stops the music and keeps both players.
		Assert.False(AudioManager.instance.MUSIC.isPlaying);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);

		Intro(7, 0.5f);
		Scenes.Frames(30);
		Assert.Equal(7, Scene());
		// Level 7 moves player one to x 100.
		Assert.Equal(new Vector3(100, 0, 0), gm.Player1CurrentCharacter.transform.position);
	}

	[Fact]
	public void InATournamentTheIntroGoesToTheDrawAndMinusOneSkipsIt()
	{
		GameManager gm = Scenes.Managers();
		Scenes.Characters(gm, new int[29]);
		Scenes.Frame();
		gm.isOnTournaments = true;
		Intro(3, 0.5f);
		Scenes.Frames(30);
		// In a tournament, level 3 goes to scene 6 and drops the players, while level 16 loads as
		// asked.
		Assert.Equal(6, Scene());
		Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));

		Intro(16, 0.5f);
		Scenes.Frames(30);
		Assert.Equal(16, Scene());

		gm.isOnTournaments = false;
		Intro(5, -1f);
		Scenes.Frame();
		// A duration of -1 loads scene 1 and then 5, the last two loads recorded.
		Assert.Equal(new[] { 1, 5 }, Engine.loads.GetRange(Engine.loads.Count - 2, 2));
	}
}

using System;
using UnityEngine;
using Xunit;

// Each test starts on a clear world: the stand-in's objects, time, preferences and input are static, and so
// are the scene controllers' own shared flags (a new game starts with them cleared).
public abstract class World : IDisposable
{
	protected World()
	{
		Engine.Clear();
		// Static flags outlive each test and would carry its values into the next.
		SceneController.OUT = SceneController.hitted = SceneController.isServe = SceneController.DIDANIMATED = false;
		SceneController.yCollision = SceneControllerOnline.yCollision = SceneControllerOnlineFinal.yCollision = 0f;
		SceneControllerOnlineFinal.hitted = false;
		// A fixed seed repeats the random draw every run.
		UnityEngine.Random.InitState(7);
		Scenes.afterFrame = null;
	}

	public void Dispose()
	{
		Engine.Clear();
	}
}

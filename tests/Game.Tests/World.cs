using System;
using UnityEngine;
using Xunit;

// Each test starts on a clear world: the stand-in's objects, time, preferences and input are static.
public abstract class World : IDisposable
{
	protected World()
	{
		Engine.Clear();
		UnityEngine.Random.InitState(7);
		Scenes.afterFrame = null;
	}

	public void Dispose()
	{
		Engine.Clear();
	}
}

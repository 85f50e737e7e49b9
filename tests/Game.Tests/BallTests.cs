/*
 * Checks the ball's response to a ground contact at x 5. Inside the court (OUT false), the shadow
 * lands at x 3.74 and is gone thirty frames later. Outside the court, the shadow stays at x 5.
 */
using UnityEngine;
using Xunit;

public class BallTests : World
{
	[Fact]
	public void ABounceInsideIsClampedLeavesAShadowAndTakesTheSpin()
	{
		GameManager gm = Scenes.Managers();
		GameObject ball = Object.Instantiate(gm.Ball, new Vector3(0f, 0.1f, 8f), Quaternion.identity);
		Rigidbody rb = ball.GetComponent<Rigidbody>();
		SceneController.OUT = false;
		SceneController.isServe = false;
		SceneController.yCollision = 4f;
		rb.velocity = new Vector3(4f, -6f, 20f);
		Engine.Collide(ball, new Vector3(5f, 0f, 8f), Vector3.up);
		GameObject shadow = GameObject.FindGameObjectWithTag("Shade");
		Assert.Equal(new Vector3(3.74f, 0.01f, 8f), shadow.transform.position);
		// Inside the court, (4, -6, 20) becomes (3, 4, 15).
		Assert.Equal(new Vector3(3f, 4f, 15f), rb.velocity);
		Scenes.Frames(30);
		Assert.True(GameObject.FindGameObjectWithTag("Shade") == null);

		SceneController.OUT = true;
		rb.velocity = new Vector3(0f, -6f, 20f);
		Engine.Collide(ball, new Vector3(5f, 0f, 8f), Vector3.up);
		Assert.Equal(5f, GameObject.FindGameObjectWithTag("Shade").transform.position.x);
		// Outside the court, the downward -6 is kept, while the forward 20 still drops to 15.
		Assert.Equal(new Vector3(0f, -6f, 15f), rb.velocity);
	}
}

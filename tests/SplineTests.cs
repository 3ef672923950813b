/*
 * Loads the scene and checks two curves: the camera's wander path, which must visit its nodes by
 * name order, not child order, and a piece's coin splines, whose coins must be evenly spaced. Both
 * tests load the scene without a run.
 */
using UnityEngine;
using Xunit;

public class SplineTests
{
	[Fact]
	public void WanderPathPassesThroughItsNodesInNameOrder()
	{
		Engine.Echo = false;
		GameScene.Load(Play.NewPrefs(), 1);
		Transform path = Play.Find("WanderPath").transform;
		// Moves node0 and node1 to the end of the children: the curve still takes them first.
		for (int i = 0; i < 2; i++)
		{
			Transform node = path.Find("node" + i);
			// Clearing and resetting the parent makes the node the last child.
			node.parent = null;
			node.parent = path;
		}
		Assert.Equal("node2", path.GetChild(0).name);
		Transform camera = Play.Find("CameraRig").transform;
		// One step places the camera on the path before the first check.
		Engine.Step();
		// The camera sits on node i, then reaches the next node 5 seconds later. After node3 it
		// comes back to node0, so one loop takes 20 seconds.
		for (int i = 0; i < 4; i++)
		{
			Assert.True(Vector3.Distance(path.Find("node" + i).position, camera.position) < 1, "node" + i + " " + camera.position);
			Play.Do("wait 5");
		}
		Assert.True(Vector3.Distance(path.Find("node0").position, camera.position) < 1);
	}

	[Fact]
	public void CoinsAreSpacedEvenlyAlongTheirSpline()
	{
		Engine.Echo = false;
		GameScene.Load(Play.NewPrefs(), 1);
		GameObject piece = ObjectPool.self.getObject("level1_first_a");
		piece.SetActive(true);
		RoadManager.self.levelChangeCount = 30;
		piece.GetComponent<ObjectUtil>().ShowCoins(true);

		Transform spline = piece.transform.Find("coins/coinSpline0");
		float gap = -1;
		Vector3 previous = Vector3.zero;
		int count = 0;
		// Coins are checked in the order FindObjectsOfType returns them. The first must sit on
		// node0 of either spline, and each later gap must equal the first gap to one decimal
		// place.
		foreach (Item01Trigger coin in Object.FindObjectsOfType(typeof(Item01Trigger)))
		{
			Vector3 p = coin.transform.position;
			if (count == 0)
			{
				Assert.True(Vector3.Distance(p, spline.Find("node0").position) < 0.01f || Vector3.Distance(p, piece.transform.Find("coins/coinSpline1/node0").position) < 0.01f);
			}
			else
			{
				float d = Vector3.Distance(previous, p);
				if (gap < 0) gap = d;
				Assert.Equal(gap, d, 1);
			}
			previous = p;
			count++;
		}
		Assert.Equal(15, count);
	}
}

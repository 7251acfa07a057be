/*
 * Checks route driving, obstacle braking, road rules, signal timing, traffic cars and the follow
 * camera in Level2. Open loads the level with speed preset to 3 and returns the truck's waypoints
 * component. Drive sets the speed pref that the truck reads, then runs time. Objects named Signal,
 * Lane, Car, Sign, Stop Sign and StopPoint are found by name. The run's outcome is read from the
 * GameOver pref and the loaded scene name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RouteTests {
	static waypoints Open()
	{
		Game.Reset();
		PlayerPrefs.SetInt("Level", 2);
		PlayerPrefs.SetFloat("speed", 3);
		Game.Load("Level2");
		return Scenes.Find<waypoints>();
	}

	static void Drive(float speed, float seconds)
	{
		PlayerPrefs.SetFloat("speed", speed);
		Engine.Run(seconds);
	}

	static Light Lamp(int signal, int child)
	{
		return Game.Object("Signal " + signal).transform.GetChild(child).GetComponent<Light>();
	}

	[Fact]
	public void TheTruckDrivesItsContainersInTurnAndLoops()
	{
		waypoints truck = Open();
		// Loading zeroes the preset speed of 3, so the truck stays still for the first second.
		Assert.Equal(0, PlayerPrefs.GetFloat("speed"));
		Engine.Run(1);
		Assert.Equal(0, truck.transform.position.z);

		// StopPoint is disabled so the loop can run unended, and point is set to 7 so that its
		// reset to 0 can be seen afterwards.
		Game.Object("StopPoint").SetActive(false);
		PlayerPrefs.SetInt("point", 7);
		// At speed 30 for 0.5 s the truck covers 15 units along z.
		Drive(30, 0.5f);
		Assert.Equal(15, truck.transform.position.z, 0);
		List<int> indices = new List<int> { truck.waypoint };
		PlayerPrefs.SetFloat("speed", 30);
		// Over 400 frames, each change of the waypoint index is recorded; the index alternates
		// between 0 and 1 and wraps back to 0.
		for (int frame = 0; frame < 400; frame++)
		{
			Engine.Frame();
			if (truck.waypoint != indices[indices.Count - 1])
				indices.Add(truck.waypoint);
		}
		Assert.Equal(new[] { 0, 1, 0, 1, 0, 1, 0 }, indices);
		Assert.Equal(0, PlayerPrefs.GetInt("point"));
		Engine.Run(0.5f);
		Assert.True(truck.transform.forward.z > 0.9f);
	}

	[Fact]
	public void TheTruckBrakesOnlyBehindTheListedObstacles()
	{
		waypoints truck = Open();
		GameObject block = new GameObject("Block");
		// A Traffic-tagged block 10 units ahead keeps the truck still with drag 5; once the block
		// is untagged, the truck covers 6 units in 0.2 s at speed 30.
		block.transform.localPosition = new Vector3(0, 0, 10);
		block.AddComponent<BoxCollider>();
		block.tag = "Traffic";
		Drive(30, 1);
		Assert.Equal(0, truck.transform.position.z);
		Assert.Equal(5, truck.GetComponent<Rigidbody>().drag);

		block.tag = "Untagged";
		Drive(30, 0.2f);
		Assert.Equal(6, truck.transform.position.z, 1);
	}

	[Fact]
	public void RoadRulesAnimateSignsEndTheRunOnStopSignsAndRedLightsAndCompleteAtTheStopPoint()
	{
		waypoints truck = Open();
		// By 0.5 s the board's first clip plays at speed 0.6, and by 2 s its second clip plays;
		// driving on past the sign leaves the level running.
		Animation board = Game.Object("Sign").transform.GetChild(0).animation;
		Drive(30, 0.5f);
		Assert.Equal("stopSignAnimation", board.playing);
		Assert.Equal(0.6f, board["stopSignAnimation"].speed);
		Drive(30, 1.5f);
		Assert.Equal("stopSignAnimation 1", board.playing);
		Drive(30, 1);
		Assert.True(truck.transform.position.z > 85);
		Assert.Equal("Level2", Application.loadedLevelName);

		truck = Open();
		// With lamp 1 of the first signal lit, driving through ends the run as Crash.
		Lamp(0, 1).enabled = true;
		Drive(30, 3);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);

		truck = Open();
		// Putting the truck on the Stop Sign ends the run on the next frame.
		truck.transform.position = Game.Object("Stop Sign").transform.position;
		Engine.Frame();
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);

		truck = Open();
		truck.transform.position = Game.Object("StopPoint").transform.position;
		// Standing at StopPoint completes the level after five seconds: the level is still loaded
		// at 4.9 s and complete by 5.1 s.
		Engine.Run(4.9f);
		Assert.Equal("Level2", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void TheLightsStartAlternatingWhenControlPassesAndFlipEveryFifteenSeconds()
	{
		Open();
		// After hand-over, odd signals light lamps 0 and 1 and even signals light lamps 2 and 3;
		// at 15 s the pattern flips, so even signals then show lamp 1 on and lamp 2 off.
		Game.Press("BoardAnimals");
		Engine.Frame();
		for (int i = 0; i < 7; i++)
		{
			bool first = i % 2 == 1;
			Assert.Equal(new[] { first, first, !first, !first }, new[] { Lamp(i, 0).enabled, Lamp(i, 1).enabled, Lamp(i, 2).enabled, Lamp(i, 3).enabled });
		}
		Engine.Run(14.9f);
		Assert.False(Lamp(0, 1).enabled);
		Engine.Run(0.2f);
		for (int i = 0; i < 7; i++)
			Assert.Equal(i % 2 == 0, Lamp(i, 1).enabled && !Lamp(i, 2).enabled);
	}

	[Fact]
	public void TrafficCarsLoopTheirContainersBrakeBehindTrafficAndTheFirstCrashesOnASolidStopSign()
	{
		Open();
		PlayerPrefs.SetFloat("speed", 20);
		// A visit counts when a car comes within 3 units (9 is 3 squared), in the horizontal
		// plane, of a lane container's last child; repeated visits to the same container are
		// collapsed.
		List<int>[] visits = { new List<int>(), new List<int>(), new List<int>(), new List<int>() };
		for (int frame = 0; frame < 30 * 12; frame++)
		{
			Engine.Frame();
			for (int k = 1; k <= 4; k++)
				for (int c = 0; c < 3; c++)
				{
					Transform lane = Game.Object("Lane " + k + " " + c).transform;
					Vector3 d = Game.Object("Car " + k).transform.position - lane.GetChild(lane.childCount - 1).position;
					List<int> seen = visits[k - 1];
					if (d.x * d.x + d.z * d.z < 9 && (seen.Count == 0 || seen[seen.Count - 1] != c))
						seen.Add(c);
				}
		}
		// In twelve seconds at 30 frames a second, each car goes through containers 0, 1 and 2 and
		// back to 0.
		Assert.All(visits, seen => Assert.Equal(new[] { 0, 1, 2, 0 }, seen.GetRange(0, 4)));

		Transform car = Game.Object("Car 2").transform;
		Assert.Equal(0, car.GetComponent<Rigidbody>().drag);
		GameObject block = new GameObject("Block");
		// A Traffic block 6 units ahead of Car 2 stops it in place and raises its drag from 0 to
		// 5.
		block.transform.localPosition = car.position + car.forward * 6;
		block.AddComponent<BoxCollider>();
		block.tag = "Traffic";
		Vector3 stopped = car.position;
		Engine.Run(1);
		Assert.Equal(stopped, car.position);
		Assert.Equal(5, car.GetComponent<Rigidbody>().drag);

		// The Stop Sign's collider is made solid before Car 1 is placed on it; the run then ends
		// as Crash.
		Game.Object("Stop Sign").GetComponent<BoxCollider>().isTrigger = false;
		Game.Object("Car 1").transform.position = Game.Object("Stop Sign").transform.position;
		Engine.Frame();
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void TheFollowCameraSettlesBehindAndAboveItsTargetAndLooksAtIt()
	{
		Open();
		SmoothFollowCSharp follow = Game.Object("Main Camera").GetComponent<SmoothFollowCSharp>();
		follow.enabled = true;
		follow.distance = 10;
		follow.height = 5;
		Engine.Frame();
		// After one frame the camera sits at the target's z minus the distance, with its height
		// still easing toward 5. After 3 s it settles at height 5, looking down with forward y of
		// -5 / sqrt(125) = -0.447.
		Assert.Equal(-10, follow.transform.position.z, 3);
		Assert.InRange(follow.transform.position.y, 5.1f, 9.9f);
		Engine.Run(3);
		Assert.Equal(5, follow.transform.position.y, 1);
		Assert.Equal(-0.447f, follow.transform.forward.y, 2);

		Transform target = follow.target;
		// Target switches to the last child of the current target. With the target set to null, a
		// frame leaves the camera where it was.
		follow.Target();
		Assert.Same(target.GetChild(target.childCount - 1), follow.target);
		follow.target = null;
		Vector3 still = follow.transform.position;
		Engine.Frame();
		Assert.Equal(still, follow.transform.position);
	}
}

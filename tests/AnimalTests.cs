/*
 * Checks the boarding sequence that opens a level. Each test opens a level on a fresh engine and
 * advances simulated time with Engine.Run or Engine.Frame. It then finds scene objects by name and
 * checks their state. Open returns the scene's AnimalController, whose Animals list gives the
 * boarding order. AssertHandedOver holds the end state that both timed boarding and skipped
 * boarding must reach. The tests expect as many animals to board as the level number, with cages
 * filled three at a time.
 */
using UnityEngine;
using Xunit;

public class AnimalTests {
	/// <summary>
	/// Game.Level resets the engine, stores the level in PlayerPrefs, loads "Level" + level and
	/// runs its first frame, so the controller comes from a freshly loaded scene.
	/// </summary>
	static AnimalController Open(int level)
	{
		Game.Level(level);
		return Scenes.Find<AnimalController>();
	}

	static GameObject Camera()
	{
		return Game.Object("Main Camera");
	}

	// Control is the player's: the lights run, the controls show, the follow camera takes over at preset 1.
	static void AssertHandedOver()
	{
		// Assert.All requires each of the three doors to be playing the close clip, and it reports
		// the first door that is not.
		Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal("CageDoorClose", Game.Object("Door " + i).GetComponent<Animation>().playing));
		Assert.True(Game.Object("Controls").activeInHierarchy);
		Assert.False(Game.Object("Skip").activeInHierarchy);
		// Child 2 of the first signal is lit at hand-over; RouteTests checks the full alternating
		// lamp pattern across all signals.
		Assert.True(Game.Object("Signal 0").transform.GetChild(2).GetComponent<Light>().enabled);
		SmoothFollowCSharp follow = Camera().GetComponent<SmoothFollowCSharp>();
		Assert.True(follow.enabled);
		// Distance 20 and height 5 are the first camera preset, which the HUD camera button also
		// wraps back to.
		Assert.Equal(20, follow.distance);
		Assert.Equal(5, follow.height);
		Assert.False(Camera().GetComponent<Animation>().enabled);
	}

	[Fact]
	public void OpeningALevelSetsTheFarClipAndSendsTheFirstAnimalWalking()
	{
		AnimalController controller = Open(3);
		Engine.Frame();
		Assert.Equal(150, Camera().GetComponent<Camera>().farClipPlane);
		Assert.Equal(0, PlayerPrefs.GetInt("AnimalLoaded"));
		Assert.True(controller.Animals[0].GetComponent<waypoint>().enabled);
		Assert.Equal("walk", controller.Animals[0].GetComponent<Animation>().playing);
		Assert.False(controller.Animals[1].GetComponent<waypoint>().enabled);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(9)]
	public void TheAnimalsWalkAboardOneAfterAnotherThenControlPasses(int level)
	{
		AnimalController controller = Open(level);
		// At 1.5 s the first path marker is already gone but nothing has loaded; the first animal
		// counts as loaded only by the 3 s mark.
		Engine.Run(1.5f);
		Assert.False(Game.Object("Path 0").transform.GetChild(0).gameObject.activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("AnimalLoaded"));
		Engine.Run(1.5f);
		GameObject first = controller.Animals[0];
		Assert.Equal(1, PlayerPrefs.GetInt("AnimalLoaded"));
		Assert.Equal("idle", first.GetComponent<Animation>().playing);
		// A loaded animal is frozen into its cage: collider off, body kinematic, and parented to
		// Cage 0 so it moves with the cage.
		Assert.False(first.GetComponent<BoxCollider>().enabled);
		Assert.True(first.GetComponent<Rigidbody>().isKinematic);
		Assert.Same(Game.Object("Cage 0").transform, first.transform.parent);
		Assert.True(controller.Animals[1].GetComponent<waypoint>().enabled);
		// The controls stay hidden while later animals are still walking.
		Assert.False(Game.Object("Controls").activeInHierarchy);

		// At three seconds per animal, 3 * level more seconds covers the remaining level - 1
		// animals with room to spare; for level 9 that is 27 s.
		Engine.Run(3f * level);
		Assert.Equal(level, PlayerPrefs.GetInt("AnimalLoaded"));
		// Cages take three animals each, so the last animal goes to Cage (level - 1) / 3: for
		// level 9, index 8 lands in Cage 2, and for level 2, index 1 lands in Cage 0.
		Assert.Same(Game.Object("Cage " + (level - 1) / 3).transform, controller.Animals[level - 1].transform.parent);
		AssertHandedOver();
	}

	[Fact]
	public void SkipPutsEachAnimalInItsCageSlotAndPassesControl()
	{
		AnimalController controller = Open(4);
		Game.Press("BoardAnimals");
		Engine.Frame();
		// Slots and turns repeat every three animals: animal 3 takes slot 3 % 3 = 0 in Cage 1, at
		// z 2.6 with no turn, matching animal 0 in Cage 0.
		Vector3[] slots = { new Vector3(0, 1.4f, 2.6f), new Vector3(0, 1.4f, -5), new Vector3(0, 1.4f, -1) };
		float[] turns = { 0, 180, 90 };
		for (int i = 0; i < 4; i++)
		{
			Transform animal = controller.Animals[i].transform;
			Assert.Same(Game.Object("Cage " + i / 3).transform, animal.parent);
			Assert.Equal(slots[i % 3].z, animal.localPosition.z, 3);
			Assert.Equal(turns[i % 3], animal.localRotation.eulerAngles.y, 1);
			Assert.False(animal.GetComponent<waypoint>().enabled);
			Assert.Equal("idle", animal.GetComponent<Animation>().playing);
		}
		// Only the third slot's animal has its scale checked, at 2.6.
		Assert.Equal(2.6f, controller.Animals[2].transform.localScale.x);
		AssertHandedOver();
	}
}

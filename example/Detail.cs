// The level's level-of-detail and streaming objects, the HUD's helpers, the scenes that the level
// streams, and the Grid scene of the test grid inventory.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Level calls this after World and passes it the HUD panel, under which the FPS label and the
	/// flickering image go; everything else is placed at fixed world positions.
	/// </summary>
	static void Detail(GameObject hud)
	{
		// LODSettings and the trees keep their default distances: 5.5 and 10 units, and 5.6 and 10.
		new GameObject("LODSettings").AddComponent<LODSettings>();

		var lamp = new GameObject("StreetLamp");
		lamp.transform.position = new Vector3(3, 3, 20);
		var lampLod = lamp.AddComponent<LightLOD>();
		lampLod.light = Child("LampLight", lamp, Vector3.zero, typeof(Light));
		lampLod.LODLight = Child("LampLODLight", lamp, Vector3.zero, typeof(Light));

		var village = new GameObject("Village");
		village.transform.position = new Vector3(-3, 0, 30);
		var group = village.AddComponent<LevelOfDetailGroup>();
		group.sceneName = "Village";
		group.LODElements = new[] { Child("VillageNear", village, Vector3.zero), Child("VillageFar", village, Vector3.zero) };
		// Only VillageNear starts active; the second element, VillageFar, is switched off before
		// play.
		group.LODElements[1].SetActive(false);

		var barrel = new GameObject("Barrel", typeof(Occlusion));
		barrel.transform.position = new Vector3(2, 0.5f, 15);
		Child("BarrelMesh", barrel, Vector3.zero, typeof(MeshRenderer));
		// Box gives the fence a one-unit BoxCollider before OcclusionForCollider is added; the
		// barrel and the rock have no collider.
		var fence = Box("Fence", new Vector3(-2, 0.5f, 15), Vector3.one);
		Child("FenceMesh", fence, Vector3.zero, typeof(MeshRenderer));
		fence.AddComponent<OcclusionForCollider>();
		new GameObject("Rock", typeof(MeshRenderer), typeof(OcclusionForStatic)).transform.position = new Vector3(4, 0.5f, 15);

		var tree = new GameObject("Tree", typeof(MeshRenderer), typeof(MeshCollider));
		tree.transform.position = new Vector3(-2, 2, 20);
		Child("TreeDetail", tree, Vector3.zero);
		// TreeFar starts inactive and TreeDetail active, both before TreeLOD is added.
		Child("TreeFar", tree, Vector3.zero).SetActive(false);
		tree.AddComponent<TreeLOD>();
		var grove = new GameObject("Grove", typeof(MeshRenderer));
		grove.transform.position = new Vector3(5, 2, 25);
		// GroveTree1 to GroveTree3 sit at local x 1, 2 and 3, so at world (6, 2, 25), (7, 2, 25)
		// and (8, 2, 25) under the unrotated, unscaled grove.
		for (int i = 1; i <= 3; i++) Child("GroveTree" + i, grove, new Vector3(i, 0, 0));
		grove.AddComponent<TreeLODGroup>();

		var bunker = new GameObject("BunkerEntrance", typeof(MeshRenderer));
		bunker.transform.position = new Vector3(0, 1, 40);
		// The name matches the Bunker scene method below, whose door sits two units further along
		// z than this entrance.
		bunker.AddComponent<AdditiveSceneLoader>().sceneName = "Bunker";

		new GameObject("PerfomanceStatistics").AddComponent<PerfomanceStatistics>().fpsText = Label("FPS", hud);
		Ui("Flicker", hud, typeof(Image), typeof(FlickeringObject));
	}

	// The scenes that the level streams in beside itself.
	static void Village() => new GameObject("VillageHouse", typeof(MeshRenderer)).transform.position = new Vector3(-3, 0, 32);
	static void Bunker() => new GameObject("BunkerDoor", typeof(MeshRenderer)).transform.position = new Vector3(0, 1, 42);

	/// <summary>
	/// Grid builds only the inventory, with textures named Item and Cell.
	/// </summary>
	static void Grid()
	{
		var grid = new GameObject("MyInventory").AddComponent<MyInventory>();
		grid.item = new Texture("Item");
		grid.defaultTexture = new Texture("Cell");
	}
}

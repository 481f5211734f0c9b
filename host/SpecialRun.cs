// The special runs' parts of scene 1: the tall building (section 120) with its sequence (BuildingModeMgr,
// the elevator, the triggers and the way points), kept in the building piece that the track places.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		// The roof's height above the street, where the roof starts and where the rider leaps off.
		const float RoofHeight = 110f, RoofStart = 31f, JumpOut = 100f;

		// The piece (local z from the section's start): the door trigger, the way in, the elevator up to the
		// roof, the roof with its items, the jump trigger, the leap and the fall's items down the front, and
		// the awning (BuildingModeMgr.StartFloorHeight) the fall ends on.
		static void TallBuilding(Building b)
		{
			Transform t = b.transform;
			Box(Obj("body", t), new Vector3(0f, RoofHeight / 2f, (RoofStart + JumpOut + 4f) / 2f), new Vector3(8f, RoofHeight, JumpOut + 4f - RoofStart), false);
			Box(Obj("door", t, typeof(TallBuildingModeTrigger)), new Vector3(0f, 1.5f, 22f), new Vector3(8f, 3f, 1f), true);
			Box(Obj("readyToJump", t, typeof(TriggerReadyToJump)), new Vector3(0f, RoofHeight + 1.5f, 88f), new Vector3(8f, 3f, 1f), true);
			BuildingModeMgr bm = Obj("BuildingModeMgr", t, typeof(BuildingModeMgr)).GetComponent<BuildingModeMgr>();
			bm.playerInPos = Point("playerInPos", t, 0f, 0f, 30f);
			bm.playerOutPos = Point("playerOutPos", t, 0f, RoofHeight, 44f);
			bm.buildingTopItemRoot = Point("buildingTopItemRoot", t, 0f, RoofHeight, 44f);
			bm.playerJump = Point("playerJump", t, 0f, RoofHeight, JumpOut);
			bm.camJump = Point("camJump", t, 0f, RoofHeight, JumpOut);
			// The rider leaves the edge 2.6 lower and 4.2 further (PlayerController.FinishJumpDown).
			bm.fallItemRoot = Point("fallItemRoot", t, 0f, RoofHeight - 2.6f, JumpOut + 4.2f);
			bm.camFloor = Point("camFloor", t, 0f, 8.3f, JumpOut + 4.2f);
			// The elevator's car at the roof: the rider steps in at its back, rides, and walks out on the roof.
			Elevator e = Obj("Elevator", t, typeof(Elevator)).GetComponent<Elevator>();
			e.transform.localPosition = new Vector3(0f, RoofHeight, 40f);
			e.mat0 = new Material();
			e.mat1 = new Material();
			e.playerStartPos = Point("playerStartPos", e.transform, 0f, 0f, -2f);
			e.playerPos = Point("playerPos", e.transform, 0f, 0f, 0f);
			e.leftDoor = Point("leftDoor", e.transform, -1.116f + 0.821f, 0f, 1f);
			e.rightDoor = Point("rightDoor", e.transform, 1.3579f - 0.821f, 0f, 1f);
			bm.elevator = e;
		}

		static Transform Point(string name, Transform parent, float x, float y, float z)
		{
			Transform p = Obj(name, parent).transform;
			p.localPosition = new Vector3(x, y, z);
			return p;
		}
	}
}

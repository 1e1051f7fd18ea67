/*
 * Named Unity layer indices, plus a helper that turns a list of indices into a bit mask.
 */
using UnityEngine;


public static class LayerMasks {
	public const int Default = 0;
	public const int TransparentFX = 1;
	public const int IgnoreRaycast = 2;
	public const int Water = 4;
	public const int UI = 5;
	public const int Player = 8;
	public const int Navigation = 9;
	public const int NonWalkable = 10;
	public const int TriggerOnly = 11;
	public const int TeamAlly = 12;
	public const int TeamEnemy = 13;
	public const int Projector = 14;
	public const int Culled = 15;
	public const int TeamAllySelectable = 16;
	public const int Room = 17;

	public const int TeamAllyRemote = 18;
	public const int TeamEnemyPlayerOnly = 19;
	public const int TeamEverything = 20;

	public const int DestructibleObjects = 21;
	public const int NonCulled = 22;
	public const int Walls = 23;

	public const int UI_NoBlur = 24;


	public static int BitShift(params int[] input) {
		int returnValue = 0;
		for(int i = 0; i < input.Length; ++i){
			// Each index is masked to 0-31 before shifting, so BitShift(8, 12) gives 256 + 4096 =
			// 4352. Values are added rather than ORed, so passing 8 twice gives 512, which is the
			// bit for layer 9.
			returnValue += 1 << (input[i] & 0x1F);
		}
		return returnValue;
	}
}

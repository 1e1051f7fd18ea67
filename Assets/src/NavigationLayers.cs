/*
 * Navigation layers given both as ready-made flag values and as bit indices, with the same
 * index-to-mask helper.
 */
using UnityEngine;

public static class NavigationLayers {

	public enum NavLayers : int {
		Walkable = 0x1,
		NotWalkable = 0x2,
		Jump = 0x4,
		PlayerNotWalkable = 0x8,
		Sector01 = 0x10,
		Sector02 = 0x20,
		Sector03 = 0x40,
		Sector04 = 0x80,
		Sector05 = 0x100,
	}

	public const int Walkable = 0;
	public const int NotWalkable = 1;
	public const int Jump = 2;
	public const int PlayerNotWalkable = 3;
	public const int Sector01 = 4;
	public const int Sector02 = 5;
	public const int Sector03 = 6;
	public const int Sector04 = 7;
	public const int Sector05 = 8;

	/// <summary>
	/// Converts the index constants into NavLayers flags: BitShift(Walkable, Jump) is 1 + 4 = 5,
	/// which matches Walkable | Jump in the enum.
	/// </summary>
	public static int BitShift(params int[] input) {
		int returnValue = 0;
		for(int i = 0; i < input.Length; ++i){
			returnValue += 1 << (input[i] & 0x1F);
		}
		return returnValue;
	}
}

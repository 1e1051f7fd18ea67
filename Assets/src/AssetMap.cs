/*
 * Five string lookup tables and a helper that packs a unit ID and a rank into one int key.
 */
using UnityEngine;
using System.Collections.Generic;
using TorlaNex.RocketBoy.Contracts;

public class AssetMap {
	public Dictionary<int, string> ranks = new Dictionary<int, string>();
	public Dictionary<int, string> skins = new Dictionary<int, string>();
	public Dictionary<int, string> abilityEffects = new Dictionary<int, string>();
	public Dictionary<int, string> characterIntroOverlays = new Dictionary<int, string>();
	public Dictionary<string, string> miscellaneous = new Dictionary<string, string>();

	/// <summary>
	/// Unit 2 with rank 1 gives (2 &lt;&lt; 8) + 1 = 513; ranks 0 to 255 stay distinct per unit,
	/// while larger ranks spill into the next unit's range.
	/// </summary>
	public static int GetCombinedID(int unitID, int rank = 0) => (unitID << 8) + rank;
}

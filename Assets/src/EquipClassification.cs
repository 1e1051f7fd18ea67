using TorlaNex.RocketBoy.Contracts;

/// <summary>
/// Equipment classifications the equip menu shows; each is the slot type it lists.
/// </summary>
public enum EquipClassification
{
    Pack = (int)EquipmentSlotType.Pack,
}

/*
 * Fills a looted-item UI icon from a LootedItem's sprite, rarity colour, class icon, slot icon and
 * name. Both methods return this so calls chain, for example SetItem(item).ShowText(false).
 */
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.UI;

public class LootedItemIcon : MonoBehaviour {

  public Image background;
  public Image image;
  public Text classType;
  public Image slotType;
  public Text nameText;

  public RectTransform rectTransform;

  public LootedItemIcon SetItem(LootedItem item) {
    image.sprite = item.GetUIIcon();
    background.color = item.rarity.GetRarityColor();
    classType.text = item.allowedClasses.GetClassIcon();
    slotType.sprite = item.slotType.GetSlotIcon();
    nameText.text = item.GetNiceName(false, true, true);

    rectTransform = GetComponent<RectTransform>();
    return this;
  }

  public LootedItemIcon ShowText(bool show) {
    nameText.enabled = show;
    return this;
  }
}

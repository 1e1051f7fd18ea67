/*
 * Builds one draggable button per unit in Game.dataModel.units, sorted by name. Dropping a button
 * spawns that unit for the local player. Starting a drag freezes the camera and lifts the button
 * out of layout. While dragging, the button follows the pointer in its parent's local space. On
 * drop, the camera is unfrozen, layout is restored and the unit spawns at the drop position with
 * the player's level and skin for it.
 */
using System.Collections.Generic;
using TorlaNex.RocketBoy;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Menu_Spawner : Menu {
    public GameObject template;

    private Dictionary<Image, int> unitIdByImage = new Dictionary<Image, int>();

    protected override void Start() {
        base.Start();
        this.GenerateButtons();
    }

    private void GenerateButtons() {
        List<KeyValuePair<int, UnitData>> sortedList = new List<KeyValuePair<int, UnitData>>(Game.dataModel.units);
        // Sorts by name using string.CompareTo, which is culture-sensitive.
        sortedList.Sort((x, y) => { return x.Value.name.CompareTo(y.Value.name); });

        foreach (KeyValuePair<int, UnitData> pair in sortedList) {
            // Copied into a local so each button's handlers capture their own unit id.
            int id = pair.Key;
            GameObject spawnButton = this.AddChild(this.template);
            Image img = spawnButton.GetComponent<Image>();

            img.overrideSprite = Game.spriteMap.GetSprite(pair.Key.CharacterIconName());

            uGUI_DragDrop ugui = img.GetComponent<uGUI_DragDrop>();

            ugui.OnDragStart += () => {
                GameCamera.Freeze();

                img.GetComponent<LayoutElement>().ignoreLayout = true;
            };

            ugui.OnDragData += (evData) => {
                Vector2 pos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(img.transform.parent as RectTransform,
                    evData.position,
                    this.canvas.worldCamera,
                    out pos);

                img.transform.localPosition = pos;
            };

            ugui.OnDragDrop += (pos) => {
                GameCamera.Unfreeze();
                img.GetComponent<LayoutElement>().ignoreLayout = false;

                AssetLoader.SpawnUnit(NetService.localClient.playerId,
                    id,
                    pos,
                    Game.playerData.GetUnitLevel(id, Game.dataModel.globals),
                    Game.playerData.GetUnitSkin(id));
            };

            img.GetComponentInChildren<Text>().text = pair.Value.name;

            // A unit with no icon drops its override sprite, so the template's own sprite shows.
            if (img.overrideSprite == Game.spriteMap.nullSprite) {
                img.overrideSprite = null;
            }

            // Dictionary.Add throws on a duplicate key; each button brings a new Image.
            this.unitIdByImage.Add(img, pair.Key);
        }
    }
}

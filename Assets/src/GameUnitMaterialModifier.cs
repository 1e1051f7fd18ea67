/*
 * Pushes one material change onto the nearest GameUnit found by SearchParents and takes it back
 * off on disable. Update searches every frame until a unit appears, then issues one command chosen
 * by type and keeps it in cmd. The applied flag stops further commands until OnDisable resets it,
 * so each enable applies the change again.
 */
using UnityEngine;

public class GameUnitMaterialModifier : MonoBehaviour
{
    public GameUnit.MaterialCommand.PropertyType type;

    public string propertyName;

    public float floatValue;

    public Color colorValue;

    public Texture2D textureValue;

    public Vector4 vectorValue;

    public float fadeSpeed;

    public float duration;

    private GameUnit unit;

    private bool applied;

    private GameUnit.MaterialCommand cmd;

    void OnDisable()
    {
        applied = false;
        if (unit)
        {
            unit.RemoveMaterialCommand(cmd);
        }
        unit = null;
        cmd = null;
    }

    void Update()
    {
        // After the first command is issued, this makes Update return at once until the next
        // disable.
        if (applied) { return; }
        unit = gameObject.SearchParents<GameUnit>();
        if (unit == null)
        {
            return;
        }
        applied = true;
        switch (type)
        {
            case GameUnit.MaterialCommand.PropertyType.Color:
                cmd = unit.SetMaterialColor(propertyName, colorValue, fadeSpeed, duration);
                break;
            case GameUnit.MaterialCommand.PropertyType.Float:
                cmd = unit.SetMaterialFloat(propertyName, floatValue, fadeSpeed, duration);
                break;
            case GameUnit.MaterialCommand.PropertyType.Texture:
                // The texture command takes no fade speed, unlike the color, float and vector
                // commands.
                cmd = unit.SetMaterialTexture(propertyName, textureValue, duration);
                break;
            case GameUnit.MaterialCommand.PropertyType.Vector:
                cmd = unit.SetMaterialVector(propertyName, vectorValue, fadeSpeed, duration);
                break;
        }
    }
}

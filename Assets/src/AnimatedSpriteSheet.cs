/*
 * Plays a flipbook from a grid of frames on chosen material slots of this object's renderer by
 * changing the texture scale and offset of the named texture properties. Awake takes the
 * renderer's materials into mats, sets each matching property's scale to one cell and assigns the
 * array back. UpdateTiling then moves the offset to a new cell on every call, using that same mats
 * array, so Awake must run first. OnEnable either calls UpdateTiling once or schedules it at
 * framesPerSecond, and OnDisable cancels the schedule.
 */
using UnityEngine;

public class AnimatedSpriteSheet : CachedMonoBehaviour
{
    public int columns = 5;
    public int rows = 5;
    public float uvScale = 1f;
    public bool randomFrame;
    public float framesPerSecond = 10f;
    public bool runOnce = true;
    public int[] materialNumbers = new int[1];
    public string[] matProperties = { "_MainTex" };

    private Material[] mats;
    private Vector2 size;
    private Vector2 offset;

    void Awake()
    {
        if (matProperties.Length < 1)
        {
            GLog.Log(GLogCategory.GENERAL, "Invalid Color Property Selected");
            this.enabled = false;
        }
        // One cell as a fraction of the texture: with 5 columns and 5 rows the scale is (0.2,
        // 0.2).
        size = new Vector2(1f / columns, 1f / rows);
        mats = mRenderer.materials;
        for (int i = 0; i < materialNumbers.Length; i++)
        {
            for (int k = 0; k < matProperties.Length; k++)
            {
                if (mats[materialNumbers[i]].HasProperty(matProperties[k]))
                {
                    mats[materialNumbers[i]].SetTextureScale(matProperties[k], size);
                }
                else
                {
                    GLog.Log(GLogCategory.GENERAL, "Wrong Material Property");
                }
            }
        }
        // Assigning the array back applies the new scale to the renderer that UpdateTiling later
        // changes through mats.
        mRenderer.materials = mats;
    }

    void OnEnable()
    {
        if (runOnce)
        {
            UpdateTiling();
        }
        else
        {
            // The first call comes after 0.001 s, then one every 1 / framesPerSecond seconds; at
            // 10 fps that is every 0.1 s.
            InvokeRepeating("UpdateTiling", 0.001f, 1f / framesPerSecond);
        }
    }

    void OnDisable()
    {
        CancelInvoke("UpdateTiling");
    }

    private void UpdateTiling()
    {
        // uvScale shrinks the visible part of a cell: 5 columns with uvScale 2 gives a width of
        // 0.1 instead of 0.2.
        size = new Vector2(1f / columns, 1f / rows) / uvScale;

        if (randomFrame)
        {
            // The integer Random.Range excludes its upper bound, so the picked cell always lies
            // inside the grid.
            offset = new Vector2(Random.Range(0, columns), Random.Range(0, rows));
        }
        else
        {
            // Steps through the grid row by row and wraps to (0, 0) after the last cell; offset
            // starts at zero, so the first call shows cell (1, 0).
            offset.x += 1f;
            if (offset.x >= columns)
            {
                offset.x = 0f;
                offset.y += 1f;
                if (offset.y >= rows)
                {
                    offset.x = 0f;
                    offset.y = 0f;
                }
            }
        }
        // Turns the cell index into a UV offset: cell (3, 1) with a size of 0.2 gives (0.6, 0.2).
        Vector2 uvOffset = Vector2.Scale(offset, size);

        for (int i = 0; i < materialNumbers.Length; i++)
        {
            for (int k = 0; k < matProperties.Length; k++)
            {
                if (mats[materialNumbers[i]].HasProperty(matProperties[k]))
                {
                    mats[materialNumbers[i]].SetTextureScale(matProperties[k], size);
                    mats[materialNumbers[i]].SetTextureOffset(matProperties[k], uvOffset);
                }
            }
        }
    }
}

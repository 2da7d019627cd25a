/*
 * Animates a sprite sheet by moving the material's texture offset over a grid of tiles. Elapsed
 * time selects a frame index, which is turned into a column and row, each one tile in size.
 */
using System;
using UnityEngine;
[Serializable]
public class sprite : MonoBehaviour
{
    public int uvAnimationTileX;
    public int uvAnimationTileY;
    public float framesPerSecond;
    private float t;
    public sprite()
    {
        this.uvAnimationTileX = 4;
        this.uvAnimationTileY = 1;
        this.framesPerSecond = 10;
    }

    public virtual void Update()
    {
        this.t += Time.deltaTime;
        // With 4 by 1 tiles at 10 frames per second, t = 0.35 gives index 3, u = 3 and v = 0, so
        // the offset is (0.75, 0).
        int index = (int)(this.t * this.framesPerSecond);
        Vector2 size = new Vector2(1f / this.uvAnimationTileX, 1f / this.uvAnimationTileY);
        int u = index % this.uvAnimationTileX;
        int v = index / this.uvAnimationTileX;
        // Rows are counted down from the top of the texture, so the offset moves down by one tile
        // height per row.
        Vector2 offset = new Vector2(u * size.x, 1f - size.y - v * size.y);
        this.renderer.material.SetTextureOffset("_MainTex", offset);
        this.renderer.material.SetTextureScale("_MainTex", size);
    }

    public virtual void Main()
    {}
}

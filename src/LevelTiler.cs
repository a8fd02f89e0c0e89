using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays level tiles (tagged "LevelTile") one after another along z from Spawnpos, which starts at
/// the tiler's position. Each tile the chunk trigger leaves is removed and, unless CustomDisabled,
/// replaced by a new one at Spawnpos.
/// </summary>
public class LevelTiler : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> tilePrefabs = new List<GameObject>();

    /// <summary>
    /// tiles laid at the start.
    /// </summary>
    [SerializeField]
    private int tilesAhead = 4;

    /// <summary>
    /// length of a tile along z.
    /// </summary>
    [SerializeField]
    private float tileLength = 100f;

    private Vector3 spawnpos;
    private bool customDisabled;

    /// <summary>
    /// where the next tile is laid.
    /// </summary>
    public Vector3 Spawnpos
    {
        get { return spawnpos; }
    }

    /// <summary>
    /// set when another tiler takes over; removed tiles are then not replaced.
    /// </summary>
    public bool CustomDisabled
    {
        get { return customDisabled; }
        set { customDisabled = value; }
    }

    void Start()
    {
        // Read in Start, so a tiler made at run time starts where it was placed after being made.
        spawnpos = transform.position;
        for (int i = 0; i < tilesAhead; i++)
        {
            LayTile();
        }
    }

    void LayTile()
    {
        if (tilePrefabs.Count == 0)
        {
            Debug.LogWarning(":: LevelTiler.cs :: LayTile :: No tiles set on " + name);
            return;
        }
        GameObject tile = tilePrefabs[UnityEngine.Random.Range(0, tilePrefabs.Count)];
        Instantiate(tile, spawnpos, tile.transform.rotation);
        spawnpos.z += tileLength;
    }

    public void RemoveLevelItem(GameObject tile)
    {
        Destroy(tile);
        if (!customDisabled)
        {
            LayTile();
        }
    }
}

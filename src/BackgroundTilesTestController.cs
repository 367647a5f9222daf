/*
 * Test behaviour for background tiles. It turns a fixed blank/plain mask into entities in the core
 * pool and asks GameBoardBackgroundFilling for a grid of render values. It logs the value at [0,
 * 0] and hands each cell of that grid to CreateGameObjectWithSprite. Awake has to run before
 * SimulateBackgroundTilesCreation, because it sets the pool and the grid size that the entity loop
 * uses.
 */
using System;
using Entitas;
using UnityEngine;

public class BackgroundTilesTestController : MonoBehaviour
{
    public const string GAMEOBJECT_NAME = "GameboardTest";

    int width;
    int height;

    public int[,] _tileValuesGrid;

    /// <summary>
    /// Indexed [x, y]: the six rows give x = 0 to 5 and the five columns give y = 0 to 4, so Awake
    /// sets width 6 and height 5.
    /// </summary>
    public bool[,] isBlankOrPlain = new bool[,]
    {
        {true, true, true, true, true},
        {true, false, false, true, false},
        {true, false, false, false, true},
        {false, false, true, false, true},
        {true, false, false, false, true},
        {true, true, true, true, true}
    };

    Pool _pool;

    public void Awake()
    {
        _pool = Pools.core;
        width = isBlankOrPlain.GetLength(0);
        height = isBlankOrPlain.GetLength(1);
    }

    public void SimulateBackgroundTilesCreation()
    {
        try
        {
            CreateBlankEntities(_pool);
            _tileValuesGrid = GetRenderValues(_pool);
            Debug.Log("_tileValuesGrid[0,0]: " + _tileValuesGrid[0,0]);
            CreateGameObjectsFromTileValues(_tileValuesGrid);
        }
        catch(Exception ex)
        {
            Debug.Log("ex: " + ex);
            throw ex;
        }
    }
    
    /// <summary>
    /// With this mask it creates 30 entities; mask[1, 1] is false, so entity (1, 1) gets
    /// IsBlank(false).
    /// </summary>
    void CreateBlankEntities(Pool pool)
    {
        for (var x = 0; x < width; x++)
        {    
            for (var y = 0; y < height; y++)
            {
                var isBlank = isBlankOrPlain[x, y];
                pool.CreateEntity()
                    .AddGridPosition(new IntVector2(x, y))
                    .IsBlank(isBlank);
            }
        }
    }

    int[,] GetRenderValues(Pool pool)
    {
        return GameBoardBackgroundFilling.GetRenderValues(pool, GameBoardBackgroundFilling.valuePictureMapping);
    }

    /// <summary>
    /// Sizes come from the value grid rather than from width and height, so the loop follows
    /// whatever shape GetRenderValues returns.
    /// </summary>
    void CreateGameObjectsFromTileValues(int[,] tileValuesGrid)
    {
        int w = tileValuesGrid.GetLength(0);
        int h = tileValuesGrid.GetLength(1);
        
        for (var x = 0; x < w; x++)
        {
            for (var y = 0; y < h; y++)
            {
                var spriteIndex = tileValuesGrid[x, y];
                CreateGameObjectWithSprite(x, y, spriteIndex);
            }
        }
    }

    void CreateGameObjectWithSprite(int x, int y, int index)
    {
    }
}

/*
 * Builds the bordered background tile layer. GameBoardBackgroundFilling computes one mapped value
 * for each cell of the board plus a one-tile frame. Each value is used as an index into the
 * sub-sprites of the gameboardtiles sheet in the "coregame" bundle, giving one SpriteRenderer
 * object per cell under the board's back-tiles container.
 */
using UnityEngine;
using System.Linq;
using Entitas;

public class BackgroundTilingComplex {
  Pool _pool;

  public void Initialize(Pool pool) {
    this._pool = pool;
    var tileValuesGrid = GameBoardBackgroundFilling.GetRenderValues(this._pool, GameBoardBackgroundFilling.valuePictureMapping);

    CreateGameObjectsFromTileValues(tileValuesGrid);
  }

  void CreateGameObjectsFromTileValues(int[,] tileValuesGrid) {
    var parent = this._pool.gameboardView.backgroundBackTilesContainer.transform;

    var w = tileValuesGrid.GetLength(0);
    var h = tileValuesGrid.GetLength(1);

    for (int x = 0; x < w; x++) {
      for (int y = 0; y < h; y++) {
        var index = tileValuesGrid[x,y];

        CreateGameObjectWithSprite(parent, x, y, index);
      }
    }
  }

  void CreateGameObjectWithSprite(Transform parent, int x, int y, int index) {
    var bundle = Assets.GetStreamingAssetBundleCache("coregame");
    var sprite = bundle.assetBundle.LoadAssetWithSubAssets<Sprite>("assets/assetbundlesources/coregame/gameboardtiles.png").OfType<Sprite>().ToArray()[index];

    var go = new GameObject("assets/assetbundlesources/coregame/gameboardtiles.png" + index);
    // Render arrays are shifted by one to hold the frame, so array cell (0,0) sits at (-1,-1).
    go.transform.position = new Vector3(x-1, y-1, 0);

    var spriteRenderer = go.AddComponent<SpriteRenderer>();
    go.ApplyMaskMaterial();

    spriteRenderer.sprite = sprite;
    spriteRenderer.sortingLayerName = "GameboardTileBackground";
    spriteRenderer.sortingOrder = 100;

    // Passing false keeps the position set above as the local position under the container.
    go.transform.SetParent (parent, false);
  }
}

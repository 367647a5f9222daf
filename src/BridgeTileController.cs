/*
 * Picks the sprite a bridge tile shows from the kind carried in its info object, and keeps that
 * sprite's sorting order in step with its row. BridgeTileControllerInfo adds the kind to the
 * prefab info that is passed to Init.
 */
using UnityEngine;

public class BridgeTileControllerInfo : SimplePrefabViewControllerInfo
{
    public BridgeTileKind bridgeKind;

    public BridgeTileControllerInfo(string prefabName) : base(prefabName)
    {
    }
}

public class BridgeTileController : PieceController
{
    [SerializeField]
    private SpriteRenderer _spriteRenderer;

    public Sprite bridgeTileTop;
    public Sprite bridgeTileMiddle;
    public Sprite bridgeTileSingle;
    public Sprite bridgeTileBottom;

    public override void Init(IPieceViewControllerInfo info)
    {
        // Init expects a BridgeTileControllerInfo; any other info type makes this null, and the
        // switch then throws.
        var bridgeTileControllerInfo = info as BridgeTileControllerInfo;
        // A kind that is not listed here leaves the current sprite unchanged.
        switch (bridgeTileControllerInfo.bridgeKind)
        {
            case BridgeTileKind.Top:
            _spriteRenderer.sprite = bridgeTileTop;
            break;

            case BridgeTileKind.Middle:
            _spriteRenderer.sprite = bridgeTileMiddle;
            break;

            case BridgeTileKind.Single:
            _spriteRenderer.sprite = bridgeTileSingle;
            break;

            case BridgeTileKind.Bottom:
            _spriteRenderer.sprite = bridgeTileBottom;
            break;
        }
    }

    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
        if (_spriteRenderer.sortingLayerName == layerName)
        {
            _spriteRenderer.sortingOrder = SortingOrderHelper.CalculateSortingOrder(yPosition, _spriteRenderer.sortingOrder);
        }
    }
}

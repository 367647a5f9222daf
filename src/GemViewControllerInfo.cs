/*
 * View-info types that describe what the view systems should build for a piece.
 * IPieceViewControllerInfo is an empty base class, and SimplePrefabViewControllerInfo adds a
 * prefab path. Its subclasses add sprite and petal material paths. SimpleViewControllerInfo
 * carries a sprite name and sorting order but no prefab. GemViewControllerInfo derives all three
 * of its asset paths from a color id.
 */
using Entitas;
using Entitas.CodeGenerator;


public class IPieceViewControllerInfo
{

}
public class GemViewControllerInfo : SimplePrefabViewControllerInfo
{
	
    public string closeSpriteName;
    public string openSpriteName;
    public string petalMaterialName;
        
    public GemViewControllerInfo(string prefabName, int colorId) : base(prefabName)
    {
		SetColorId(colorId);
    }

    /// <summary>
    /// Builds each path by swapping the color-0 file name for the given id. For example, colorId 3
    /// gives gem3.png, gem3_open.png and mat_pfx_petal3.mat in the same folders. It can be called
    /// again to recolor an existing info.
    /// </summary>
    public void SetColorId(int colorId)
    {
        var close = "assets/assetbundlesources/coregame/sprites/gems/gem0.png".Replace("gem0.png", "gem" + colorId + ".png");
        var open = "assets/assetbundlesources/coregame/sprites/gems/gem0_open.png".Replace("gem0_open.png", "gem" + colorId + "_open.png");
        var pebble = "assets/assetbundlesources/coregame/materials/mat_pfx_petal0.mat".Replace("mat_pfx_petal0.mat", "mat_pfx_petal" + colorId + ".mat");

        closeSpriteName = close;
        openSpriteName = open;
        petalMaterialName = pebble;
    }
}

public class SimpleViewControllerInfo : IPieceViewControllerInfo
{
    public string spriteName;
    public int sortingOrder;

    /// <summary>
    /// sortingOrder defaults to 0 when omitted.
    /// </summary>
    public SimpleViewControllerInfo(string spriteName, int sortingOrder = 0)
    {
        this.spriteName = spriteName;
        this.sortingOrder = sortingOrder;
    }
}

public class SimplePrefabViewControllerInfo : IPieceViewControllerInfo
{
    public string prefabName;

    public SimplePrefabViewControllerInfo(string prefabName)
    {
        this.prefabName = prefabName;
    }
}

public class SimpleColoredViewControllerInfo : SimplePrefabViewControllerInfo
{
    public string spriteName;
    public string petalMaterialName;

    public SimpleColoredViewControllerInfo(string prefabName, string spriteName, string petalMaterialName) : base(prefabName)
    {
        this.spriteName = spriteName;
        this.petalMaterialName = petalMaterialName;
    }
}

public class LineRemoverViewControllerInfo : SimplePrefabViewControllerInfo
{
    public string spriteNameA;
    public string spriteNameB;
    public string petalMaterialName;

    public LineRemoverViewControllerInfo(string prefabName, string spriteNameA, string spriteNameB, string petalMaterialName) : base(prefabName)
    {
        this.spriteNameA = spriteNameA;
        this.spriteNameB = spriteNameB;
        this.petalMaterialName = petalMaterialName;
    }
}

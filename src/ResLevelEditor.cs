/// <summary>
/// Asset paths for level editor sprites. The entries with placeholders are composite format
/// strings, so string.Format(staticBlockerFormat, 3) yields
/// "assets/leveleditor/sprites_staticblocker/staticblocker3.png". colorBlobFormat takes two
/// arguments and colorBlobRandomFormat takes one. The bringDown, gemRandom, plain, oilCover and
/// oilPuddle entries are fixed paths without placeholders.
/// </summary>
public static class ResLevelEditor
{
    public const string staticBlockerFormat = "assets/leveleditor/sprites_staticblocker/staticblocker{0}.png";
    public const string movableBlockerFormat = "assets/leveleditor/sprites_movableblocker/movableblocker{0}.png";
    public const string itemLoverFormat = "assets/leveleditor/sprites_itemlover/itemlover{0}.png";
    public const string superGemEaterFormat = "assets/leveleditor/sprites_supergemeater/superGemEater{0}.png";
    public const string banditFormat = "assets/leveleditor/sprites_bandits/bandit{0}.png";
    public const string cageFormat = "assets/leveleditor/sprites_cages/cage{0}.png";

	public const string frostingFormat = "assets/leveleditor/sprites_frosting/frost{0}.png";
	public const string colorBlobFormat = "assets/leveleditor/Sprites_colorblob/colorblob{0}_{1}.png";
	public const string colorBlobRandomFormat = "assets/leveleditor/Sprites_colorblob/colorblobrandom_{0}.png";

    public const string bringDown = "assets/leveleditor/sprites/bringdown.png";
    public const string gemRandom = "assets/leveleditor/sprites/gemrandom.png";
    public const string plain = "assets/leveleditor/sprites/plain.png";

	public const string oilCover = "assets/leveleditor/sprites_oil/OilCover.png";
	public const string oilPuddle = "assets/leveleditor/sprites_oil/OilPuddle.png";
}

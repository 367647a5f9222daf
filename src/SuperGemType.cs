/// <summary>
/// Four kinds of special gem: row remover, column remover, bomb and color remover.
/// </summary>
public enum SuperGemType
{
	RowRemover,
	ColumnRemover,
	Bomb,
	ColorRemover
}

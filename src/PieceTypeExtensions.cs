/*
 * Counts frost pieces and oil puddles as base cell modifiers in one entity check.
 */
using Entitas;

public static class PieceTypeExtensions {
	public static bool IsBaseCellModifier(this Entity e) {
		return (e.hasPieceType && e.pieceType.value == PieceType.Frost) || e.isOilPuddle;
	}
}

/*
 * Maps a level symbol on a given layer to its piece definition.
 */
using UnityEngine;

public interface IPieceDefinitionsMap
{
    BasePieceDefinition GameBoardElementDefinitionForSymbol(char symbol, DefinitionLayer layer);
}

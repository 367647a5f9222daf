/*
 * Builds the core pool's board entities from a level, the inverse of EntitiesToLevel. Each layer
 * string holds one char per cell, row by row from the top (GameBoardConverter.GetIndex), and a
 * cell's symbol picks the definition of that layer that sets the entity up, with the health and
 * color chars of the same cell. The companion gem layer holds a companion family per cell and
 * turns the gem already created there into a companion gem of that family.
 */
using System.Collections.Generic;
using Entitas;

/// <summary>
/// Convert walks the level's layers in a fixed order, gems first, and keeps the gem entities by
/// cell index so the companion gem pass at the end can find them. Each non-blank symbol becomes a
/// new core pool entity, set up by the definition the map returns for that symbol and layer. Bosses
/// take a path of their own because their properties also carry the boss view and id and, from the
/// boss info, the child spawn interval and child health. The per-cell health, color and boss
/// strings may be missing or shorter than the symbols, and a blank char stands in for the absent
/// cells.
/// </summary>
public class LevelToEntities
{
    readonly PieceDefinitionsMap _definitionsMap;
    readonly Pool _pool;
    readonly Level _level;
    readonly CompanionType[] _companions;

    public LevelToEntities(PieceDefinitionsMap definitionsMap, Pool pool, Level level, CompanionType[] companions = null)
    {
        _definitionsMap = definitionsMap;
        _pool = pool;
        _level = level;
        _companions = companions;
    }

    public void Convert()
    {
        // Only the gem layer's result is kept, since PlaceCompanionGems needs it, so this call
        // must come before that one.
        var gemsByIndex = CreateLayer(_level.gems, DefinitionLayer.Gems);

        CreateLayer(_level.itemLovers, DefinitionLayer.ItemLovers);
        CreateLayer(_level.bandits, DefinitionLayer.Bandits);
        CreateLayer(_level.superGemEaters, DefinitionLayer.SuperGemEater);
        CreateBosses(_level.boss);
        CreateLayer(_level.cages, DefinitionLayer.Cages);
        CreateLayer(_level.frosting, DefinitionLayer.Frosting);
        CreateLayer(_level.oil, DefinitionLayer.Oil);

        PlaceCompanionGems(gemsByIndex);
    }

    Dictionary<int, Entity> CreateLayer(LevelLayerContent content, DefinitionLayer layer)
    {
        var created = new Dictionary<int, Entity>();
        // A missing layer gives an empty map, so a level without gems places no companion gems.
        if (content == null || content.symbols == null)
        {
            return created;
        }

        // Only gem layers carry colors; every other layer gets blank color chars.
        var colors = content is GemLayerContent ? ((GemLayerContent)content).colors : null;
        for (int index = 0; index < content.symbols.Length; index++)
        {
            var symbol = content.symbols[index];
            if (symbol != Definitions.Chars.WhiteSpace)
            {
                var properties = new GemProperties(CharAt(content.health, index), CharAt(colors, index));
                created[index] = CreatePiece(symbol, layer, properties, index);
            }
        }
        return created;
    }

    void CreateBosses(BossLayerContent boss)
    {
        if (boss == null || boss.symbols == null)
        {
            return;
        }

        for (int index = 0; index < boss.symbols.Length; index++)
        {
            var symbol = boss.symbols[index];
            if (symbol == Definitions.Chars.WhiteSpace)
            {
                continue;
            }

            var bossId = CharAt(boss.bossIds, index);
            BossInfo info = null;
            if (boss.bossInfos != null)
            {
                // An id with no entry leaves info null, and both child values then fall back to a
                // blank char.
                boss.bossInfos.TryGetValue(bossId, out info);
            }

            // The color slot is always blank for bosses; int.Parse throws a FormatException if a
            // boss info's child strings are not integers.
            var properties = new BossProperties(
                CharAt(boss.health, index),
                Definitions.Chars.WhiteSpace,
                CharAt(boss.bossViews, index),
                bossId,
                info == null ? Definitions.Chars.WhiteSpace : GameBoardConverter.IntToChar(int.Parse(info.childSpawnInterval)),
                info == null ? Definitions.Chars.WhiteSpace : GameBoardConverter.IntToChar(int.Parse(info.childHealth)));
            CreatePiece(symbol, DefinitionLayer.Bosses, properties, index);
        }
    }

    void PlaceCompanionGems(Dictionary<int, Entity> gemsByIndex)
    {
        if (_level.companionGems == null)
        {
            return;
        }

        var companionDefinition = _definitionsMap.DefinitionForSymbol(Definitions.Chars.CompanionGem, DefinitionLayer.CompanionGem);
        for (int index = 0; index < _level.companionGems.Length; index++)
        {
            var symbol = _level.companionGems[index];
            Entity gem;
            // A companion symbol on a cell where no gem was created is skipped.
            if (symbol == Definitions.Chars.WhiteSpace || !gemsByIndex.TryGetValue(index, out gem))
            {
                continue;
            }

            var family = (CompanionFamily)GameBoardConverter.CharToInt(symbol);
            CompanionType companionType;
            // With no companion list, or none of this family in it, the family's first companion
            // is used.
            if (_companions == null || !family.TryGetCompanionTypeForFamily(_companions, out companionType))
            {
                companionType = family.GetCompanions()[0];
            }
            companionDefinition.Apply(gem, GameBoardConverter.IntToChar((int)companionType));
        }
    }

    Entity CreatePiece(char symbol, DefinitionLayer layer, GemProperties properties, int index)
    {
        // Index 0 is the top-left cell and y grows upwards; with 5 columns and 4 rows, index 7
        // gives x = 7 % 5 = 2 and y = 4 - 1 - 7 / 5 = 2.
        var x = index % _level.columns;
        var y = _level.rows - 1 - index / _level.columns;

        var entity = _pool.CreateEntity();
        _definitionsMap.GameBoardElementDefinitionForSymbol(symbol, layer).Apply(entity, symbol, properties, x, y);
        return entity;
    }

    static char CharAt(string layer, int index)
    {
        return layer != null && index < layer.Length ? layer[index] : Definitions.Chars.WhiteSpace;
    }
}

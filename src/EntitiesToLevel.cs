/*
 * Snapshots the pool's live entities back into a Level, one layer at a time. Each layer is a
 * string of columns*rows characters filled with spaces. Each matching entity writes its symbol,
 * health or color at the cell GameBoardConverter.GetIndex gives for its grid position. Gem cells
 * ask the definition map for the entity's definition and use its GetProperties to get the color
 * and health characters. Cage, frosting, oil and boss layers come back null when no entity
 * matches, while companion, gem, item lover, bandit and super gem eater layers always yield
 * full-length strings. Prefill gems placed above the board are kept out of the gem layer and
 * stored separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class EntitiesToLevel
{
    private readonly Pool _pool;
    private readonly PieceDefinitionsMap _definitionsMap;

    public EntitiesToLevel(PieceDefinitionsMap definitionsMap, Pool pool)
    {
        _definitionsMap = definitionsMap;
        _pool = pool;
    }

    /// <summary>
    /// Each layer builder only reads the pool, so the order of the calls below doesn't change the
    /// result.
    /// </summary>
    public Level Convert(int columns, int rows)
    {
        // Columns and rows are copied as given, and every layer builder sizes its grid from them.
        var level = new Level();
        level.columns = columns;
        level.rows = rows;

        level.companionGems = CreateCompanionsStringFromPool(columns, rows);

        level.gems = CreateGemStringFromPool(columns, rows);

        level.itemLovers = CreateItemLoversStringFromPool(columns, rows);

        level.bandits = CreateBanditStringFromPool(columns, rows);

        level.superGemEaters = CreateSuperGemEatersFromPool(columns, rows);

        level.predefinedFills = CreatePrefilledStringFromPool(columns, rows);

        level.boss = CreateBossStringFromPool(columns, rows);
        level.cages = CreateCagesFromPool(columns, rows);
        level.frosting = CreateFrostingFromPool(columns, rows);
        level.oil = CreateOilFromPool(columns, rows);

        return level;
    }

    private string CreateCompanionsStringFromPool(int columns, int rows)
    {
        // Stores the companion family as a digit, not the exact type; a family of 2 is written as
        // '2'.
        return ParseEntitiesToString(CoreMatcher.CompanionGem, (entity) => {
            var family = entity.companionGem.companionType.GetCompanionFamily();
            return GameBoardConverter.IntToChar((int) family);
        }, columns, rows);
    }

    private BossLayerContent CreateBossStringFromPool(int columns, int rows)
    {
        // Bosses being destroyed are left out, and no boss at all gives a null layer.
        var group = _pool.GetGroup(Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.Health).NoneOf(CoreMatcher.Destroy));
        if (group.count == 0) return null;
        // Four parallel grids: symbol, health, id, and the id again only where the boss view is
        // on.
        var bossSymbols = new string(' ', columns * rows).ToCharArray();
        var health      = new string(' ', columns * rows).ToCharArray();
        var ids         = new string(' ', columns * rows).ToCharArray();
        var view        = new string(' ', columns * rows).ToCharArray();
        var info        = new Dictionary<char, BossInfo>();
        foreach (var entity in group.GetEntities())
        {
            var position    = entity.gridPosition.position;
            // Example with 3 columns and 2 rows: a boss at x 1, y 0 lands at (2-1-0)*3+1 = 4,
            // which is in the bottom row.
            var index       = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);
            bossSymbols[index] = entity.definitionSymbol.symbol;
            health[index]   = GameBoardConverter.IntToChar(entity.health.value);
            var idChar = GameBoardConverter.IntToChar((int)entity.boss.id);
            ids[index]      = idChar;
            if(entity.isBossViewControllerInfo)
            {
               view[index]  = idChar;
            }
            
            // Child settings are stored once per boss id; if two bosses share an id, the first one
            // enumerated wins.
            if (!info.ContainsKey(idChar))
            {
                // These are decimal strings, unlike the grid characters, so interval 12 becomes
                // "12" rather than IntToChar(12) = '<'.
                info.Add(
                    idChar,
                    new BossInfo(
                        childSpawnInterval: entity.boss.childSpawnInterval.ToString(),
                        childHealth: entity.boss.childHealth.ToString()
                    )
                );
            }
        }

        return new BossLayerContent(
            new string(bossSymbols),
            new string(health),
            new string(ids),
            new string(view),
            info
        );
    }

    private LevelLayerContent CreateCagesFromPool(int columns, int rows)
    {
        var cageHosts   = new string(' ', columns * rows).ToCharArray();
        var health      = new string(' ', columns * rows).ToCharArray();
        // Cages are picked by piece type from all pieces that have health; none gives a null
        // layer.
        var entities    = _pool
            .GetGroup(Matcher.AllOf(CoreMatcher.PieceType, CoreMatcher.Health).NoneOf(CoreMatcher.Destroy))
            .GetEntities()
            .Where(e => e.pieceType.value == PieceType.Cage)
            .ToArray();
        
        if (entities.Length == 0) return null;
        
        foreach (var entity in entities)
        {
            var position    = entity.gridPosition.position;
            var index       = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);
            // Health is written with IntToChar, so values above 9 become non-digit characters; 10
            // becomes ':'.
            health[index]   = GameBoardConverter.IntToChar(entity.health.value);
            cageHosts[index]    = entity.definitionSymbol.symbol;
        }

        return new LevelLayerContent(
            DefinitionLayer.Cages,
            symbols: new string(cageHosts),
            health: new string(health)
        );
    }

    private LevelLayerContent CreateFrostingFromPool(int columns, int rows)
    {
        var frostingHosts   = new string(' ', columns * rows).ToCharArray();
        var health          = new string(' ', columns * rows).ToCharArray();
        // Same scheme as cages, but selecting Frost pieces.
        var entities        = _pool
            .GetGroup(Matcher.AllOf(CoreMatcher.PieceType, CoreMatcher.Health).NoneOf(CoreMatcher.Destroy))
            .GetEntities()
            .Where(e => e.pieceType.value == PieceType.Frost)
            .ToArray();

        if (entities.Length == 0) return null;
        
        foreach (var entity in entities)
        {
            var position    = entity.gridPosition.position;
            var index       = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);
            health[index]   = GameBoardConverter.IntToChar(entity.health.value);
            frostingHosts[index] = entity.definitionSymbol.symbol;
        }

        return new LevelLayerContent(
            DefinitionLayer.Frosting,
            symbols: new string(frostingHosts),
            health: new string(health)
        );
    }
    
    private LevelLayerContent CreateOilFromPool(int columns, int rows)
    {
        var oilHosts   = new string(' ', columns * rows).ToCharArray();
        var health          = new string(' ', columns * rows).ToCharArray();
        // Oil entities are found by the oil flag or by the Oil piece type, but either way they
        // still need a piece type and health to pass the group.
        var entities        = _pool
            .GetGroup(Matcher.AllOf(CoreMatcher.PieceType, CoreMatcher.Health).NoneOf(CoreMatcher.Destroy))
            .GetEntities()
            .Where(e => e.isOil || e.pieceType.value == PieceType.Oil)
            .ToArray();

        if (entities.Length == 0) return null;
        
        foreach (var entity in entities)
        {
            var position    = entity.gridPosition.position;
            var index       = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);
            health[index]   = GameBoardConverter.IntToChar(entity.health.value);
            oilHosts[index] = entity.definitionSymbol.symbol;
        }

        return new LevelLayerContent(
            DefinitionLayer.Oil,
            symbols: new string(oilHosts),
            health: new string(health)
        );
    }

    private string ParseEntitiesToString(IMatcher matcher,
        Func<Entity, char> entityToChar, int columns, int rows)
    {
        // Cells that no entity claims stay ' '; when two entities share a cell, the one enumerated
        // later overwrites the other.
        var chars = new string(' ', columns * rows).ToCharArray();
        
        var entities = _pool.GetGroup(matcher).GetEntities();
        foreach (var entity in entities)
        {
            var position = entity.gridPosition.position;
            // GetIndex flips y, so y = rows - 1 is the first row of the string and y = 0 is the
            // last.
            int index = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);

            chars[index] = entityToChar(entity);
        }

        return new string(chars);
    }

    private GemLayerContent CreateGemStringFromPool(int columns, int rows)
    {
        var gems        = new string(' ', columns * rows).ToCharArray();
        var colors      = new string(' ', columns * rows).ToCharArray();
        var health      = new string(' ', columns * rows).ToCharArray();
        
        // Prefill gems sit above the board and are left out here; CreatePrefilledStringFromPool
        // handles them.
        var entities    = _pool.GetGroup(Matcher.AllOf(CoreMatcher.DefinitionSymbol).NoneOf(CoreMatcher.Destroy, CoreMatcher.LevelEditorPrefillGem)).GetEntities();
        foreach (var spawned in entities)
        {
            var symbol = spawned.definitionSymbol.symbol;
            var layer = spawned.definitionSymbol.definitionLayer;

            // Entities on other layers also carry DefinitionSymbol, so only the Gems layer is
            // written here.
            if (layer == DefinitionLayer.Gems)
            {
                var definition = _definitionsMap.GameBoardElementDefinitionForSymbol(symbol, layer);

                var position    = spawned.gridPosition.position;
                int index;
                // The explicit bounds check is needed because GetIndex alone can alias. With 3
                // columns and 2 rows, x 3, y 1 gives index 3, a valid slot that belongs to x 0, y
                // 0.
                if (position.x >= 0 && position.x < columns &&
                    position.y >= 0 && position.y < rows)
                {
                    index       = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);
                }
                else
                    throw new IndexOutOfRangeException(
                        string.Format("Can't create level with element at grid position {0}",
                            position)
                    );

                gems[index] = symbol;

                // The definition decides what to save: blockers give health and a blank color,
                // while super gems give a color and blank health.
                var addedProperties = definition.GetProperties(spawned);
                colors[index] = addedProperties.color;
                health[index] = addedProperties.health;
            }
        }

        return new GemLayerContent(
            new string(gems),
            new string(health),
            new string(colors)
        );
    }

    private LevelLayerContent CreateItemLoversStringFromPool(int columns, int rows)
    {
        var itemLoverHost = new string(' ', columns * rows).ToCharArray();
        var symbols = new string(' ', columns * rows).ToCharArray();
        // Item lovers are recognised by their definition layer, not by piece type, among the
        // pieces that have health.
        var entities = _pool.GetGroup(Matcher.AllOf(CoreMatcher.PieceType, CoreMatcher.Health).NoneOf(CoreMatcher.Destroy)).GetEntities();

        foreach (var entity in entities)
        {
            var layer = entity.definitionSymbol.definitionLayer;
            if (layer == DefinitionLayer.ItemLovers)
            {
                var position    = entity.gridPosition.position;
                var index       = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);
                // This grid holds health characters and is passed as the layer's health.
                itemLoverHost[index] = GameBoardConverter.IntToChar(entity.health.value);
                symbols[index]  = entity.definitionSymbol.symbol;
            }
        }

        // Unlike cages, this layer is returned even when empty, as all spaces.
        return new LevelLayerContent(
            DefinitionLayer.ItemLovers,
            symbols: new string(symbols),
            health: new string(itemLoverHost)
        );
    }


    private LevelLayerContent CreateBanditStringFromPool(int columns, int rows)
    {
        var banditHost  = new string(' ', columns * rows).ToCharArray();
        var symbols     = new string(' ', columns * rows).ToCharArray();
        var entities    = _pool.GetGroup(Matcher.AllOf(CoreMatcher.PieceType, CoreMatcher.Health).NoneOf(CoreMatcher.Destroy)).GetEntities();

        foreach (var entity in entities)
        {
            var layer = entity.definitionSymbol.definitionLayer;
            // Same scheme as item lovers, for the Bandits layer.
            if (layer == DefinitionLayer.Bandits)
            {
                var position    = entity.gridPosition.position;
                var index       = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);
                banditHost[index] = GameBoardConverter.IntToChar(entity.health.value);
                symbols[index]  = entity.definitionSymbol.symbol;
            }
        }

        return new LevelLayerContent(
            DefinitionLayer.Bandits,
            symbols: new string(symbols),
            health: new string(banditHost)
        );
    }

    private LevelLayerContent CreateSuperGemEatersFromPool(int columns, int rows)
    {
        var superGemEaterHosts = new string(' ', columns * rows).ToCharArray();
        var symbols           = new string(' ', columns * rows).ToCharArray();
        var entities          = _pool.GetGroup(Matcher.AllOf(CoreMatcher.PieceType, CoreMatcher.Health).NoneOf(CoreMatcher.Destroy)).GetEntities();
        foreach (var entity in entities)
        {
            var layer = entity.definitionSymbol.definitionLayer;
            // Same scheme again, for the SuperGemEater layer.
            if (layer == DefinitionLayer.SuperGemEater)
            {
                var position        = entity.gridPosition.position;
                var index           = GameBoardConverter.GetIndex(columns, rows, position.x, position.y);
                superGemEaterHosts[index]   = GameBoardConverter.IntToChar(entity.health.value);
                symbols[index]      = entity.definitionSymbol.symbol;
            }
        }

        return new LevelLayerContent(
            DefinitionLayer.SuperGemEater,
            symbols: new string(symbols),
            health: new string(superGemEaterHosts)
        );
    }

    private string CreatePrefilledStringFromPool(int columns, int rows)
    {
        var entities = _pool.GetGroup(Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.DefinitionSymbol, CoreMatcher.LevelEditorPrefillGem)
                                                .NoneOf(CoreMatcher.Destroy)).GetEntities();
        // With no prefill gems the result stays an empty string rather than null.
        var predefinedFills = string.Empty;

        var entityCount = entities.Length;
        if (entityCount > 0)
        {
            // Sorting by y puts the highest prefill row last, and that row sets the height of the
            // prefill block.
            var orderedEntities     = entities.OrderBy(e => e.gridPosition.position.y).ToArray();
            var maxHeight           = orderedEntities[entityCount - 1].gridPosition.position.y;
            // Prefill rows start at y = rows, so with 9 rows and gems up to y 10 the block is 2
            // rows high.
            var prefillHeight       = maxHeight - rows + 1;

            var chars = new string(' ', columns * prefillHeight).ToCharArray();
            foreach (var entity in orderedEntities)
            {
                var symbol = entity.definitionSymbol.symbol;
                var layer = entity.definitionSymbol.definitionLayer;
                if(layer == DefinitionLayer.Gems)
                {
                    var definition = _definitionsMap.GameBoardElementDefinitionForSymbol(symbol, layer);

                    var position    = entity.gridPosition.position;
                    // Unlike GetIndex, y is not flipped here, so row y = rows comes first. With 5
                    // columns and 9 rows, x 3, y 10 gives (10-9)*5+3 = 8.
                    var index       = ((position.y - rows) * columns) + position.x;
                    var properties  = definition.GetProperties(entity);

                    // Only the color is saved, and LevelPrefillToEntities rebuilds each gem from
                    // that color.
                    chars[index]    = properties.color;
                }
            }

            predefinedFills = new string(chars);
        }

        return predefinedFills;
    }
}

/*
 * Creates new board pieces at a position, either through registered custom dispensers or through a
 * weighted random draw. The constructor joins the weight arrays for colors, movable blockers,
 * per-color blobs and random-color blobs into one Weights table. For every combined index it
 * records which definition, symbol and properties to apply. ForPosition creates the entity, lets
 * each dispenser in turn try to claim it, and otherwise draws from that table. Null weight inputs
 * count as empty.
 */
using System.Collections.Generic;
using Entitas;

public class FillBoardGemDispenser {

    /// <summary>
    /// Maps every index of the combined weights to the piece that slot stands for.
    /// </summary>
    readonly Dictionary<int, PiecePropertyData> _dataForWeights;
    /// <summary>
    /// Concatenated weights whose indices match the keys of _dataForWeights.
    /// </summary>
    Weights _combinedWeights;

    readonly Pool _pool;
    /// <summary>
    /// Starts empty and is filled only through AddDispenser.
    /// </summary>
    readonly List<IFillBoardDispenser> _dispensers;
    readonly PieceDefinitionsMap _definitionsMap;

    public FillBoardGemDispenser (Pool pool, Weights colorWeights, Weights movableBlockerWeights, Weights[] colorBlobWeights, Weights randomColorBlobWeights, PieceDefinitionsMap definitionsMap)
    {

        _pool = pool;
        _definitionsMap = definitionsMap;

        // Null inputs become empty weights, which add no slots.
        var colorWeightsArray = colorWeights ?? new Weights (new float[]{});
        var movableBlockerWeightsArray = movableBlockerWeights ?? new Weights (new float[]{});
        var colorBlobWeightsArray = colorBlobWeights ?? new Weights[]{};
        var randomColorBlobWeightsArray = randomColorBlobWeights ?? new Weights (new float[]{});

        // Must exist before CombineWeights runs, since CombineWeights fills it.
        _dataForWeights = new Dictionary<int, PiecePropertyData> ();
        CombineWeights(
            colorWeightsArray, 
            movableBlockerWeightsArray, 
            colorBlobWeightsArray, 
            randomColorBlobWeightsArray
        );

        _dispensers = new List<IFillBoardDispenser> ();
    }

    void CombineWeights (Weights colorWeights, Weights movableBlockerWeights, Weights[] colorBlobWeights, Weights randomColorBlobWeights) {

            
        // Counts weights across every blob color to size the combined array.
        var colorBlobCount = 0;
        for (var i = 0; i < colorBlobWeights.Length; i++) {

            var colorBlobColorWeights = colorBlobWeights[i];
            colorBlobCount += colorBlobColorWeights.weights.Length;
        }

        // Example: 5 colors, 2 blocker healths, two blob colors with 3 healths each and 3 random
        // blob healths give 5+2+6+3 = 16 slots.
        var count = colorWeights.weights.Length + movableBlockerWeights.weights.Length + colorBlobCount + randomColorBlobWeights.weights.Length;
        var combinedWeights = new float[count];

        var offset = 0;
        // Call order fixes the index ranges; with the example above, gems take 0-4, blockers 5-6,
        // blobs 7-12 and random blobs 13-15.
        AddWeights (combinedWeights, colorWeights.weights, ref offset, CreateGemPropertyData);
        AddWeights (combinedWeights, movableBlockerWeights.weights, ref offset, CreateMovableBlockerPropertyData);

        for (var color = 0; color < colorBlobWeights.Length; ++color) {
            var colorBlobColorWeights = colorBlobWeights[color];
            // AddWeights invokes the lambda right away, so it reads the current color. The index
            // inside this color's array is passed as health.
            AddWeights (combinedWeights, colorBlobColorWeights.weights, ref offset, h => CreateColorBlobPropertyData(h, color));
        }

        AddWeights (combinedWeights, randomColorBlobWeights.weights, ref offset, CreateRandomColorBlobPropertyData);

        _combinedWeights = new Weights (combinedWeights);
    }

    PiecePropertyData CreateGemPropertyData (int color) {

        var definition = _definitionsMap.GameBoardElementDefinitionForSymbol (Definitions.Chars.Gem, DefinitionLayer.Gems);
        // The weight index becomes the gem color through IntToChar; the first field stays blank.
        var gemProperties = new GemProperties (Definitions.Chars.WhiteSpace, GameBoardConverter.IntToChar (color));

        return new PiecePropertyData (Definitions.Chars.Gem, definition, gemProperties);
    }

    PiecePropertyData CreateMovableBlockerPropertyData (int health) {

        var definition = _definitionsMap.GameBoardElementDefinitionForSymbol (Definitions.Chars.MoveableBlocker, DefinitionLayer.Gems);
        // The index is passed as health and stored as IntToChar(health + 1), so the first blocker
        // weight maps to 1.
        var gemProperties = new GemProperties (GameBoardConverter.IntToChar (health + 1), Definitions.Chars.WhiteSpace);

        return new PiecePropertyData (Definitions.Chars.MoveableBlocker, definition, gemProperties);
    }

    PiecePropertyData CreateColorBlobPropertyData (int health, int color) {

        var definition = _definitionsMap.GameBoardElementDefinitionForSymbol (Definitions.Chars.ColorBlob, DefinitionLayer.Gems);
        // Health comes from the index within this color's array, and color from the position in
        // the outer array.
        var gemProperties = new GemProperties (GameBoardConverter.IntToChar (health + 1), GameBoardConverter.IntToChar (color));

        return new PiecePropertyData (Definitions.Chars.ColorBlob, definition, gemProperties);
    }

    PiecePropertyData CreateRandomColorBlobPropertyData (int health) {

        var definition = _definitionsMap.GameBoardElementDefinitionForSymbol (Definitions.Chars.ColorBlob, DefinitionLayer.Gems);
        // Like a color blob, but the color field holds the RandomColorGem symbol.
        var gemProperties = new GemProperties (GameBoardConverter.IntToChar (health + 1), Definitions.Chars.RandomColorGem);

        return new PiecePropertyData (Definitions.Chars.ColorBlob, definition, gemProperties);
    }

    void AddWeights (float[] combinedWeights, float[] weights, ref int offset, System.Func<int, PiecePropertyData> getPropertyData) {

        for (var i = 0; i < weights.Length; i++) {
            var weight = weights [i];
            // index is the global slot, while getPropertyData gets only the local index i.
            var index = offset + i;
            combinedWeights [index] = weight;
            _dataForWeights [index] = getPropertyData (i);
        }
        // Moves offset past this block so the next call appends after it.
        offset += weights.Length;
    }

    public Entity ForPosition (IntVector2 pos)
    {

        // The entity is created before any dispenser runs and is returned in every case.
        var entity = _pool.CreateEntity ();
        // The first dispenser whose Apply returns true wins, and later ones are not asked.
        foreach (var dispenser in _dispensers) {
            if (dispenser.Apply (entity, pos)) {
                return entity;
            }
        }

        // Reached only when no dispenser claimed the entity, including when none are registered.
        ApplyDefault (entity, pos);
        return entity;
    }

    void ApplyDefault (Entity entity, IntVector2 pos)
    {

        var randomValue = GameRandom.core.RandomFloat ();
        // Maps the random float to a slot of the combined weights.
        var index = _combinedWeights.GetIndex (randomValue);

        // The Dictionary indexer throws KeyNotFoundException for an index never filled, as when
        // every weight input was empty.
        var data = _dataForWeights[index];

        data.pieceDefinition.Apply (
                entity, 
                data.symbol, 
                data.properties, 
                pos.x, 
                pos.y
        );    
    }

    /// <summary>
    /// Null dispensers are ignored, and the order of addition sets priority in ForPosition.
    /// </summary>
    public void AddDispenser (IFillBoardDispenser dispenser) {
        
        if (dispenser != null) {
            _dispensers.Add (dispenser);
        }
    }

    /// <summary>
    /// Bundles what ApplyDefault passes to the definition's Apply for one weight slot.
    /// </summary>
    struct PiecePropertyData {
    
        public BasePieceDefinition pieceDefinition;
        public GemProperties properties;
        public char symbol;

        public PiecePropertyData (char sym, BasePieceDefinition def, GemProperties props) 
        {
            symbol = sym;
            pieceDefinition = def;
            properties = props;
        }
    };
}

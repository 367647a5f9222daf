/*
 * Indexes piece definitions by layer and symbol so that level strings can be turned into
 * definitions. The constructor builds one dictionary per layer and rejects bad input, and lookups
 * go through that table and throw on anything not registered.
 */
using System;
using System.Collections.Generic;

public class PieceDefinitionsMap : IPieceDefinitionsMap
{
    readonly BaseDefinition[] _definitions;

    /// <summary>
    /// One symbol dictionary per layer, so the same character may mean different pieces on
    /// different layers but only one piece per layer.
    /// </summary>
    readonly Dictionary<DefinitionLayer, Dictionary<char, BaseDefinition>> _definitionsOnLayer;

    public PieceDefinitionsMap(BaseDefinition[] definitions)
    {
        _definitions = definitions;
        // A null or empty array throws, so the map always holds at least one definition.
        if (definitions == null || definitions.Length == 0)
        {
            throw new Exception("GameBoardElementDefinitions must not be null or empty!");
        }

        _definitionsOnLayer = new Dictionary<DefinitionLayer, Dictionary<char, BaseDefinition>>();

        foreach (var definition in definitions)
        {
            var symbol = definition.symbol;
            if (symbol == ' ')
            {
                throw new Exception("Game board element definition symbols must not be whitespace.");
            }

            if (!_definitionsOnLayer.ContainsKey(definition.layer))
            {
                _definitionsOnLayer.Add(definition.layer, new Dictionary<char, BaseDefinition>());
            }
            var dict = _definitionsOnLayer[definition.layer];

            // A second definition with the same symbol on the same layer throws instead of
            // replacing the first.
            if (dict.ContainsKey(symbol))
            {
                throw new Exception("GameBoardElementDefinitions contain duplicate symbol: " + symbol);
            }

            dict.Add(symbol, definition);
        }
    }

    public BaseDefinition[] definitions {  get { return _definitions;} }

    public BasePieceDefinition GameBoardElementDefinitionForSymbol(char symbol, DefinitionLayer layer)
    {
        // The cast throws if the definition found is not a BasePieceDefinition.
        return (BasePieceDefinition)DefinitionForSymbol (symbol, layer);
    }

    public BaseDefinition DefinitionForSymbol(char symbol, DefinitionLayer layer)
    {
        if (_definitionsOnLayer.ContainsKey(layer))
        {
            var dict = _definitionsOnLayer[layer];
            if (dict.ContainsKey(symbol))
            {
                return dict[symbol];
            }
        }

        throw new Exception("Unknown symbol '" + symbol + "' on layer: " + layer);
    }
}

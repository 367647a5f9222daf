/*
 * Supplies tutorial refill gems in a scripted order. The constructor turns a row-major refill
 * string into one queue of symbols per board column. Each Apply call takes the front symbol of the
 * requested column. A space consumes a slot but places nothing. An empty refill string makes every
 * call return false.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class TutorialDispenser : IFillBoardDispenser {
    readonly BasePieceDefinition _gemDef;

    readonly int _columns;
    readonly List<List<char>> _fillColumns;
    bool isEmpty = false;

    public TutorialDispenser(PieceDefinitionsMap definitionsMap, string refillString, int columns)
    {
        if (string.IsNullOrEmpty(refillString)) {
            isEmpty = true;
            return;
        }
        _gemDef = definitionsMap.GameBoardElementDefinitionForSymbol('*', DefinitionLayer.Gems);
        _columns = columns;
        _fillColumns = BuildFillColumns(refillString);
    }

    /// <summary>
    /// Transposes the string into columns. With 3 columns, "abcdef" gives 2 rows and the columns
    /// "ad", "be" and "cf". Integer division drops any trailing characters that do not fill a whole
    /// row.
    /// </summary>
    List<List<char>> BuildFillColumns(string refillString)
    {
        var numRows = refillString.Length / _columns;
        
        var fillColumns = new List<List<char>>();
        for (var i = 0; i < numRows; i++) {
            for (var j = 0; j < _columns; j++) {
                if (i == 0) {
                    var column = new string(' ', numRows).ToCharArray().ToList();
                    fillColumns.Add(column);
                }

                var pos = i * _columns + j;
                var symbol = refillString[pos];

                var col = fillColumns[j];
                col[i] = symbol;
            }
        }
        
        return fillColumns;
    }

    /// <summary>
    /// Returns true only when a gem was applied. The front symbol is removed even when it is a
    /// space, and a drained column always returns false.
    /// </summary>
    public bool Apply(Entity entity, IntVector2 pos)
    {
        if (!isEmpty) {
            List<char> fillColumn = _fillColumns[pos.x];
            var success = false;
            if (fillColumn.Count > 0)
            {
                if (fillColumn[0] != ' ')
                {
                    // The column's symbol is passed as gem properties, while the fixed '*' symbol
                    // selects the gem definition looked up in the constructor.
                    var properties = new GemProperties(' ', fillColumn[0]);
                    _gemDef.Apply(entity, '*', properties, pos.x, pos.y);
                    success = true;
                }

                fillColumn.RemoveAt(0);
            }

            return success;
        }
        return false;
    }
}

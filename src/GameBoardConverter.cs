/*
 * Front door for moving between Level data and pool entities. It holds the definitions map, the
 * pool and an optional companion list, and hands the work to EntitiesToLevel or LevelToEntities.
 * Its static helpers define the shared cell encoding: single digits as characters and a y-flipped
 * row-major index.
 */
using Entitas;

public class GameBoardConverter
{
    private const int CHAR_OFFSET = 48;

    public GameBoardConverter(PieceDefinitionsMap definitionsMap, Pool pool, CompanionType[] companions = null)
    {
        _companions = companions;
        _definitionsMap = definitionsMap;
        _pool = pool;
    }

    public GameBoardConverter(BaseDefinition[] definitionsMap, Pool pool) : this(new PieceDefinitionsMap(definitionsMap), pool)
    {
    }


    /// <summary>
    /// Reads from the pool given here, not the one passed to the constructor.
    /// </summary>
    public Level EntitiesToLevel(Pool pool, int columns, int rows)
    {
        var converter = new EntitiesToLevel(_definitionsMap, pool);
        return converter.Convert(columns, rows);
    }

    public void LevelToEntities(Level level)
    {
        var converter = new LevelToEntities(_definitionsMap, _pool, level, _companions);
        converter.Convert();
    }

    public void LevelPrefillToEntities(Level level)
    {
        // Spawns prefill gems as '*' gems above the board, the inverse of
        // CreatePrefilledStringFromPool. With 5 columns and 9 rows, index 8 becomes x 3, y 9 + 1 =
        // 10.
        if (!string.IsNullOrEmpty(level.predefinedFills))
        {
            var columns = level.columns;
            var definition = _definitionsMap.GameBoardElementDefinitionForSymbol('*', DefinitionLayer.Gems);

            for (int i = 0; i < level.predefinedFills.Length; i++)
            {
                char color = level.predefinedFills[i];
                if (color != ' ')
                {
                    var x = i % columns;
                    var y = i / columns;

                    var gridPosition = level.rows + y;
                    var properties = new GemProperties(' ', color);
                    var spawned = _pool.CreateEntity();
                    definition.Apply(spawned, '*', properties, x, gridPosition);
                    spawned.isLevelEditorPrefillGem = true;
                    spawned.isInitialSpawn = true;
                }
            }
        }
    }

    public static char IntToChar( int value)
    {
        // Adds 48, the code of '0', so 2 becomes '2' and 10 gives ':'.
        return (char)(value + CHAR_OFFSET);
    }

    public static int CharToInt(char value)
    {
        // This is the inverse of IntToChar. A blank ' ' gives -16, which is why callers test for
        // blanks first.
        return value - CHAR_OFFSET;
    }

    public static int GetIndex(int columns, int rows, int x, int y)
    {
        // y counts up from the last row: with 3 columns and 2 rows, (x 0, y 1) is index 0.
        return (rows - 1 - y) * columns + x;
    }

    private readonly Pool _pool;
    private readonly PieceDefinitionsMap _definitionsMap;
    private CompanionType[] _companions;
}

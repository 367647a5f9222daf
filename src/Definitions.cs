using System.Collections.Generic;

/// Registry for all the different pieces and their behaviors.
/// Central place to edit a piece-type.
///
/// A piece is made up by several individual definitions:
/// - BasePieceDefinition of the game-piece
///   * layer: one layer for border and static, one for bg pieces, one for gems
///     (higher layer placed on top of higher ones cause they happen to get
///     drawn then move selected entities into right layer ??!?!)
///   * attributes: components for every property of each piece type
///     (e.g. higher specialized class for gem (movable by drags), static, ..)
/// - inherit from Entitas.Reactive Systems, that checks for components of the
///   piece definition layer and sub-layer one(??) and can perform defined
///   actions
///   e.g. check if an entity has GemProperties, which are member of GemDefinition.. 
///        then change the display colour of the piece accordingly.
/// - register instance of those definitions in the definition game-board
///   where they are uniquely identified by their tile world representations
///
/// Arrange instances of definitions
/// to build the definition game-board/run-match
/// which gets called once at the beginning of every level.
public static class Definitions
{
    public static class Chars
    {
        public const char WhiteSpace = ' ';
        public const char Gem = '*';
        public const char RandomColorGem = '#';
        public const char Blank = 'X';
        public const char Plain = '_';

        public const char Bridge = '↓';

        public const char StaticBlocker = 'x';
        public const char MoveableBlocker = '-';

        public const char Item = 'i';

        public const char Boss = 'B';

        public const char ItemLover = 'l';
        public const char SuperGemEater = 'e';
        public const char Bandit = 't';
        public const char Cage = 's';
        public const char Frost = 'f';
        public const char Oil = '@';

        public const char BringDown = 'd';

        public const char RowRemover = 'h';
        public const char ColumnRemover = 'v';
        public const char ColorRemover = 'c';

        public const char Bomb = 'b';
        public const char ColorBlob = 'o';
        public const char ComboSupergem = '=';
        public const char CompanionGem = 'g';
    }

    public const string LEVEL_EDITOR_TAG = "LevelEditor";

    static PieceDefinitionsMap _map;
    static PieceDefinitionsMap _editorMap;

    /* Map resources */
    public static readonly Dictionary<char, ResourceType> resources = new Dictionary<char, ResourceType>{
        {'0', ResourceType.Resource1},
        {'1', ResourceType.ItemC1},
        {'2', ResourceType.Currency},
        {'3', ResourceType.ItemH1},
        {'4', ResourceType.ItemH2},
        {'5', ResourceType.ItemH3},
        {'6', ResourceType.ItemM},
        {'$', ResourceType.ItemC2},
        {'a', ResourceType.ItemC3},
        {'b', ResourceType.Resource2},
        {'c', ResourceType.Resource3}
    };

    static readonly BaseDefinition[] _editor = new BaseDefinition[] {
        new LevelEditorOnly.LevelEditorGemDefinition (),
        new RowRemoverDefinition(),
        new ColumnRemoverDefinition(),
        new ColorRemoverDefinition(),
        new BombDefinition(),
        new ComboSupergemDefinition(),
        new LevelEditorOnly.LevelEditorColorBlobDefinition(),
        new BlankDefinition (),
        new LevelEditorPlainDefinition (),
        new BridgeDefinition (),
        new LevelEditorItemLoverDefinition(),
        new LevelEditorBanditDefinition(),
        new LevelEditorSuperGemEaterDefinition(),
        new LevelEditorOnly.LevelEditorCageDefinition(),
        new LevelEditorOnly.LevelEditorFrostingDefinition(),
        new LevelEditorStaticBlockerDefinition(), 
        new LevelEditorMovableBlockerDefinition(), 
        new LevelEditorBringdownDefinition(),
        new CompanionGemDefinition (),
        new BossDefinition (),
        new LevelEditorOnly.LevelEditorOilDefinition ()
    };
    public static PieceDefinitionsMap map { get { return _map; } }
    public static PieceDefinitionsMap editorMap { 
        get {
            if (_editorMap == null)
                _editorMap = new PieceDefinitionsMap (_editor);
            
            return _editorMap;
        }
    }

    public static void Initialize (Weights colorWeigths) 
    { 
        _map = new PieceDefinitionsMap (InitializeAllDefinitions (colorWeigths));
    }

    static BaseDefinition[] InitializeAllDefinitions (Weights colorWeigths) {

        // define the pieces
        // - layer: gets cross-referenced with unity
        // - name/string representation: references other user data (sprite name/material to use)
        // - attributes: distinguish pieces by distinct set of attributes; 
        //               for all attributes there are reactive systems execution the defined actions

        var definitions = new BaseDefinition[]
        {
            new GemDefinition (colorWeigths),
            new RowRemoverDefinition(),
            new ColumnRemoverDefinition(),
            new ColorRemoverDefinition(),
            new BombDefinition(),
            new ComboSupergemDefinition(),
            new ColorBlobDefinition (colorWeigths),
            new BlankDefinition (),
            new PlainDefinition (),
            new BridgeDefinition (),
            new ItemLoverDefinition (),
            new BanditDefinition (),
            new SuperGemEaterDefinition(),
            new CageDefinition(),
            new FrostingDefinition(),
            new StaticBlockerDefinition (), 
            new MovableBlockerDefinition (), 
            new BringDownDefinition(),
            new CompanionGemDefinition (),
            new BossDefinition (),
            new OilDefinition()
        };
                
        return definitions;
    }
}

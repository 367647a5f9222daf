/*
 * The game's own namespaces that some files import, while the types they name are in the global
 * namespace: declared empty so those using lines compile.
 */
namespace Cmd {}
namespace DesignData {}
namespace FabulousMatch {}
namespace FabulousMatch.Debug {}
namespace FabulousMatch.EntitasCode {}
namespace FabulousMatch.Sound {}
namespace FabulousMatch.UI {}
namespace FabulousMatch.UI.Panels {}
namespace FabulousMatch.Util {}
namespace Game.Core {}
namespace Game.Core.Audio {}
namespace Game.PuzzleScreen.Core.CoreGameScreen {}

using Entitas;
using Entitas.CodeGenerator;

/// <summary>
/// Stores the current instance of the PlayerStateService.
/// </summary>
        [Meta]
        [SingleEntity]
        public class PlayerStateServiceComponent : IComponent
        {
            public IPlayerStateService instance;
        }

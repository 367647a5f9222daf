/*
 * Declares five empty components in the Core context; each acts as a flag, so having the component
 * on an entity is all it stores.
 */
using Entitas;
[Core]
public class BanditComponent : IComponent {}
[Core]
public class BanditDidOccupy : IComponent {}
[Core]
public class OccupiedByBanditComponent : IComponent {}
[Core]
public class LevelEditorBanditHostComponent : IComponent {}
[Core]
public class BanditHostableComponent : IComponent {}

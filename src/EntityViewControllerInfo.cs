/*
 * Marker components that carry no data, one per oil view state.
 */
using Entitas;
using UnityEngine;

[Core]
public class OilCoverViewControllerInfoComponent : IComponent {}

[Core]
public class OilPuddleViewControllerInfoComponent : IComponent {}

[Core]
public class OilViewControllerInfoComponent : IComponent {}

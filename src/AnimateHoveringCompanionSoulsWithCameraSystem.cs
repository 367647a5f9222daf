/*
 * When the camera moves, every entity holding both a companion gem soul and its view controller
 * gets an animation that shifts its game object along with the camera. Each animation receives the
 * vertical change and the new camera position.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class AnimateHoveringCompanionSoulsWithCameraSystem : IReactiveSystem, ISetPool
{
    Pool _corePool;

    public TriggerOnEvent trigger { get { return CoreMatcher.Camera.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _corePool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var entity = entities.SingleEntity();
        var cameraComponent = entity.camera;

        // Example: a move from y 4.5 to y 6.5 gives a deltaY of 2; a negative value means y
        // decreased.
        var deltaY = cameraComponent.position.y - cameraComponent.oldPosition.y;

        var companionGemViewControllers = _corePool.GetEntities(Matcher.AllOf(CoreMatcher.CompanionGemSoul, CoreMatcher.CompanionGemViewController));

        foreach (var companionGemViewController in companionGemViewControllers) {
          var animation = new MoveHoveringSoulWithCameraAnimation(
              companionGemViewController.companionGemViewController.viewController.gameObject, 
              deltaY, 
              cameraComponent.position
          );
          
          _corePool.QueueAnimation(animation);
        }
    }
}

/*
 * Builds a companion's attack as a DOTween sequence driven by per-companion step data loaded from
 * an asset. The tween looks up the companion's slot position and controller, raises its sorting
 * layer, then walks the description's steps. Each step is placed at a frame-based time and can
 * play animator states, move relative to the target, flip, shake the screen, show impact
 * particles, or run damage or destroy tweens for the primary target and for chained secondary
 * targets. When the sequence completes, the companion entity is flagged for reset, spawned
 * particles are destroyed and the renderers return to the default layer.
 */
using System;
using DG.Tweening;
using Entitas;
using NLog;
using UnityEngine;
using Sequence = DG.Tweening.Sequence;

public class CompanionAttackAnimation : TweenAnimation
{
	private const string ANIMATION_VIEW_CONTAINER_NAME = "CompanionAnimationContainer";
	/// <summary>
	/// Steps are authored in frames at 30 per second.
	/// </summary>
	private const float FRAME_DURATION = 1 / 30.0f;

	private readonly Target _primaryTarget;
	/// <summary>
	/// Static, so the description asset is loaded once and shared by every instance; each
	/// constructor retries the load while it is still null.
	/// </summary>
	private static CompanionAttackAnimations _animationDescriptions;

	private readonly Target[] _secondaryTargets;
	private readonly CompanionType _companionType;
	private readonly Pool _pool;

	public CompanionAttackAnimation(CompanionType companionType, Target primaryTarget, Target[] secondaryTargets, Pool pool) : base(AnimationPhase.CompanionAttack)
	{
		view = null;
		_companionType = companionType;
		_primaryTarget = primaryTarget;
		_secondaryTargets = secondaryTargets;
		_pool = pool;

		if (_animationDescriptions == null)
		{
			_animationDescriptions = Assets.GetAsset<CompanionAttackAnimations>("assets/assetbundlesources/coregame/animations/data/companionattackanimations.asset");
		}

		if (_animationDescriptions == null)
		{
			Log.Error("Unable to load companion attackn animation data!");
		}
	}

	public Target primaryTarget => _primaryTarget;

	public CompanionType companionType => _companionType;

	protected override Tween CreateTweenerImpl()
	{
		// Returns null instead of a tween when the companion has no slot position or no
		// controller.
		IOnBoardCompanionController positionProvider = _pool.companionControllerLink.controller;
		var slotPosition = positionProvider.SlotPositionForCompanion(_companionType);
		if (slotPosition.HasValue == false)
		{
			Log.Error("Could not find UI position for companion type: " + _companionType);
			return null;
		}

		CompanionController companionController = positionProvider.ControllerForCompanion(_companionType);
		if (companionController == null)
		{
			Log.Error("Could not find controller for companion type: " + _companionType);
			return null;
		}

		// Puts the companion above the board while it attacks; the completion handler restores
		// layer "Default" and order 1.
		companionController.renderer.sortingLayerName = "CompanionAnimation";
		companionController.renderer.sortingOrder = 100;
		Sequence mainSequence = DOTween.Sequence();

		Sequence animationSequence = CreateAnimationForCompanion((IntVector2) slotPosition.Value, _primaryTarget.position, companionController, primaryTarget, _secondaryTargets);

		mainSequence.Append(animationSequence);

		return mainSequence;
	}

	private Sequence CreateAnimationForCompanion(IntVector2 companionPosition, IntVector2 targetPosition, CompanionController companionController, Target primaryTarget, Target[] secondaryTargets)
	{
		Sequence sequence = DOTween.Sequence();

		// Parent for impact particles; it is destroyed when the sequence completes, or right away
		// when no description is found.
		GameObject particleContainer = new GameObject();
		particleContainer.name = "Comp Attack Particle Container";

		CompanionAttackAnimationDescription description = FindAnimationDescription(companionType);

		if (description == null)
		{
			Log.Error("Could not find animation data for companion: " + _companionType);
			UnityEngine.Object.Destroy(particleContainer);
			return sequence;
		}

		// Running frame count: each step begins at the frame where the previous step's duration
		// ends, so steps follow list order.
		var index = 0;

		for (int i = 0; i < description.steps.Count; i++)
		{
			CompanionAttackAnimationStep step = description.steps[i];
			this.AppendAnimationStep(i, sequence, step, index, companionPosition, targetPosition, companionController, primaryTarget, secondaryTargets, particleContainer);
			index += step.duration;
		}

		sequence.OnComplete(() =>
		{
			ResetCompanionController(companionType);

			UnityEngine.Object.Destroy(particleContainer);

			// Resets every mesh renderer under the companion, not only the one raised at the
			// start.
			foreach (MeshRenderer meshRenderer in companionController.GetComponentsInChildren<MeshRenderer>())
			{
				meshRenderer.sortingOrder = 1;
				meshRenderer.sortingLayerName = "Default";
			}
		});

		return sequence;
	}

	private CompanionAttackAnimationDescription FindAnimationDescription(CompanionType companionType)
	{
		// Linear search: the first description matching the type wins, and null means there is
		// none.
		foreach (CompanionAttackAnimationDescription description in _animationDescriptions.animations)
		{
			if (description.companionType == companionType)
			{
				return description;
			}
		}

		return null;
	}

	private void AppendAnimationStep(int stepIndex, Sequence sequence, CompanionAttackAnimationStep step, int startFrame, IntVector2 companionPosition, IntVector2 targetPosition, CompanionController companionController, Target primaryTarget, Target[] secondaryTargets, GameObject particleContainer)
	{
		// Adding stepIndex/100 s keeps steps that start on the same frame in list order; step 2 at
		// frame 15 starts at 0.5 + 0.02 = 0.52 s.
		float startTime = FramesToSeconds(startFrame) + stepIndex / 100.0f;
		float duration = FramesToSeconds(step.duration);

		switch (step.type)
		{
			case CompanionAttackAnimationStepType.PlayAnimationImmediately:
				sequence.InsertCallback(startTime, () =>
				{
					companionController.Play(step.companionState, -1);
				});
				break;

			case CompanionAttackAnimationStepType.TriggerAnimation:
				sequence.InsertCallback(startTime, () => { companionController.SetTriggerForState(step.companionState); });
				break;

			case CompanionAttackAnimationStepType.MoveToPosition:
				Vector2 finalPosition = step.position.GetPositionRelativeToAnchor(targetPosition, companionPosition);

				sequence.Insert(startTime, companionController.CompanionGameObject().DOMove(finalPosition, duration)
					.SetEase(step.easing));
				break;

			case CompanionAttackAnimationStepType.FlipTowardsTarget:
                // The companion is flipped by setting its x scale to -1 only when this check
                // returns true. For example, companion x 2, target x 5 and regular direction Left
                // give deltaX -3, so it flips.
                bool isCompanionFacingTarget = IsCompanionFacingAwayFromTarget(companionPosition, targetPosition, step.regularDirection);

				if (isCompanionFacingTarget)
				{
					sequence.InsertCallback(startTime, () =>
					{
						var transform = companionController.CompanionGameObject();

						var localScale = transform.localScale;
						localScale.x = -1;
						transform.localScale = localScale;
					});
				}
				break;

			case CompanionAttackAnimationStepType.ScreenShake:
				sequence.InsertCallback(startTime, () =>
				{
					Camera.main.Shake();
				});
				break;

			case CompanionAttackAnimationStepType.DamagePrimaryTarget:
				sequence.Insert(startTime, CreateDamageOrDestroyAnimation(primaryTarget));
				break;

			case CompanionAttackAnimationStepType.DamageSecondaryTargets:
				// Each secondary target gets a trail from the primary target's cell to its own
				// cell at the step time. Its damage is delayed by the trail's flight duration, so
				// the hit lands when the trail arrives.
				foreach (var secondaryTarget in secondaryTargets)
				{
					var currentTarget = secondaryTarget;
					var from = targetPosition.ToVector3();
					var to = currentTarget.position.ToVector3();

					var duration1 = TrailController.CalculateDuration(from, to);

					sequence.InsertCallback(startTime, () =>
					{
						CompanionChainAttackTrailController trail =
							Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/gemprefabs/companiongem/companionattackchaintrail.prefab")
								.GetComponent<CompanionChainAttackTrailController>();
						trail.SetTargetType(currentTarget.type);
						trail.Spawn(from, to);

						Pools.meta.AddSoundEffect(SoundEffectName.CompanionAttackChainHit);
					});

					sequence.Insert(startTime + duration1, CreateDamageOrDestroyAnimation(currentTarget));
				}
				break;

			case CompanionAttackAnimationStepType.HideCompanion:
				sequence.InsertCallback(startTime, () =>
				{
					companionController.HideCompanion();
				});
				break;

			// Delay steps insert nothing; their frames still push back the start of the next step.
			case CompanionAttackAnimationStepType.Delay:
				break;

			case CompanionAttackAnimationStepType.ShowImpactParticles:
				Vector2 offset = step.offset;

				// Impact particles spawn 0.1 s before the step time, at the primary target cell
				// plus the step's offset, under the shared container.
				sequence.InsertCallback(startTime - 0.1f, () =>
				{
					var gameObject = Assets.Instantiate<GameObject>("assets/assetbundlesources/coregame/animations/companionattack/pfx_impact.prefab");
					gameObject.transform.SetParent(particleContainer.transform);
					gameObject.transform.position = (Vector2) targetPosition + offset;
				});
				break;

			// Unknown step types are logged and skipped, while the frame count still advances.
			default:
				Log.Error("Don't know how to animate: " + step.type);
				break;
		}
	}

	private bool IsCompanionFacingAwayFromTarget(IntVector2 companionPosition, IntVector2 targetPosition, CompanionDirection regularDirection)
	{
		// A positive deltaX means the companion is right of the target. Direction Left returns
		// true when the companion is left of the target, Right returns true when it is right of
		// it, and any other direction gives false.
		int deltaX = companionPosition.x - targetPosition.x;

		bool companionIsFacingTheTarget = false;

		switch (regularDirection)
		{
			case CompanionDirection.Left:
				companionIsFacingTheTarget = deltaX < 0;
				break;

			case CompanionDirection.Right:
				companionIsFacingTheTarget = deltaX > 0;
				break;
		}

		return companionIsFacingTheTarget;
	}

	private void AddDebugLogging(float startTime, Sequence sequence, CompanionType type, CompanionAttackAnimationStep step)
	{
		sequence.InsertCallback(startTime, () =>
		{
			Log.Info(type + ": " + step.type);
		});
	}

	/// <summary>
	/// For example, 15 frames give 0.5 s.
	/// </summary>
	public static float FramesToSeconds(int numFrames)
	{
		return numFrames * FRAME_DURATION;
	}

	private void ResetCompanionController(CompanionType companionType)
	{
		// Flags only the first companion-state entity of this type for reset.
		Entity[] entities = _pool.GetEntities(CoreMatcher.CompanionState);

		foreach (Entity e in entities)
		{
			if (e.companion.type == companionType)
			{
				e.isCompanionControllerNeedsReset = true;
				break;
			}
		}
	}

	private static void AdjustCompanionDirection(GameObject animationContainerView, int direction, Vector3 originalScale)
	{
		// Mirrors the original scale horizontally when direction is -1; any other value keeps the
		// original scale.
		Vector3 desiredScale = originalScale;

		if (direction == -1)
		{
			desiredScale.x = -desiredScale.x;
		}

		animationContainerView.transform.localScale = desiredScale;
	}

	private static Tween CreateDamageOrDestroyAnimation(Target target)
	{
		// Dead targets play their own destroy animation; living ones get a damage callback.
		return target.isDead ? CreateDestroyAnimation(target) : CreateBlockerDamageAnimation(target);
	}

	private static Tween CreateDestroyAnimation(Target target)
	{
		// The target's destroy animation must be a PieceAnimation. It is pointed at the target's
		// controller, and a despawn gets the flower-hit sound before its tween is built.
		PieceAnimation animation = (PieceAnimation) target.destroyAnimation;
		animation.viewController = target.pieceController;

		if (animation is DespawnAnimation despawnAnimation)
		{
			despawnAnimation.sound = SoundEffectName.HitFlower;
		}
		return animation.CreateTweener();
	}

	private static Tween CreateBlockerDamageAnimation(Target target)
	{
		// Damage is applied in a callback at sequence start. The newer interface gets its health
		// set and then Damage, and the older one takes the health with -1. Any other controller
		// only logs a warning and yields an empty sequence.
		Sequence sequence = DOTween.Sequence();

		if (target.pieceController is IDamagableController)
		{
			IDamagableController viewController = (IDamagableController) target.pieceController;
			sequence.AppendCallback(() =>
			{
				viewController.SetHealth(target.health);
				viewController.Damage();
			});
		}
		else if(target.pieceController is IDamagableControllerOLD)
		{
			IDamagableControllerOLD viewController = (IDamagableControllerOLD)target.pieceController;
			sequence.AppendCallback(() => { viewController.Damage(target.health, -1); });
		}
		else
		{
			Log.Warn("Target is not a damageable controller!");
		}

		return sequence;
	}

	/// <summary>
	/// Data for one attacked piece: its cell, view controller, destroy animation, whether it dies,
	/// the health to apply and its piece type.
	/// </summary>
	public struct Target
	{
		public IntVector2 position;
		public IPieceController pieceController;
		public ITweenAnimation destroyAnimation;
		public bool isDead;
		public int health;
		public PieceType type;

		public Target(IntVector2 position, IPieceController pieceController, ITweenAnimation destroyAnimation, bool isDead, int health, PieceType type)
		{
			this.position = position;
			this.pieceController = pieceController;
			this.destroyAnimation = destroyAnimation;
			this.isDead = isDead;
			this.health = health;
			this.type = type;
		}

		public override string ToString()
		{
			return string.Format("[Target: position={0}, pieceController={1}, destroyAnimation={2}, isDead={3}, health={4}, type={5}]", position, pieceController, destroyAnimation, isDead, health, type);
		}
	}

	public static Tuple<IntVector2, int> AttackPositionAndDirection(IntVector2 sourcePosition, IntVector2 blockerPosition, bool attackFromAdjacentPosition = false)
	{
		// The sign of the x difference between source and blocker picks the side; a tie goes to
		// -1, and a blocker in column 0 always uses 1. For example, source (5,3), blocker (2,1)
		// and an adjacent attack give sign 1, target (3,1) and facing -1. The returned direction
		// is always the opposite of the side.
		IntVector2 direction = sourcePosition - blockerPosition;

		int horizontalDirection = Math.Sign(direction.x);

		if (horizontalDirection == 0)
			horizontalDirection = -1;

		if (blockerPosition.x == 0)
			horizontalDirection = 1;

		IntVector2 target = blockerPosition;

		if (attackFromAdjacentPosition)
		{
			target += new IntVector2(horizontalDirection, 0);
		}


		return Tuple.Create(target, -horizontalDirection);
	}

}

/*
 * Drives a world-map boss figure tied to a set of level nodes. UpdateState reads the matching
 * level-node entities from the world pool, remembers the first unlocked node's id, and moves a
 * one-way state forward: to Position2 when any node is won, and to Finished when all are. With
 * playTransition it starts coroutines that pan the camera to the boss, fire animator triggers,
 * restore the earlier focus and invoke onAnimationFinished. Without it, the boss jumps to
 * secondPosition or is destroyed at once. Clicking selects the remembered node and opens a level
 * info popup. OnDisable removes this boss's pool entities and finishes any interrupted animation.
 */
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using Entitas;
using UnityEngine;

[ExecuteInEditMode]
public class WorldMapBossController : WorldNodeButton, IAnticipationController
{
	public LevelNodeButton[] levelNodes;

	public new Renderer renderer;

	public new Animator animator;

	public GameObject[] _pfx_despawn;

	public Transform secondPosition;

	private WorldMapBossState _state;

	private bool _animating;

	private bool _didDespawn;

	/// <summary>
	/// Filled on the first UpdateState call only, so level-node entities created later are never
	/// picked up.
	/// </summary>
	private Entity[] _leveNodeEntities;

	private string _nextLevelNodeId;

	private WorldNodeButton _previousFocus;

	public Action onAnimationFinished = delegate
	{
	};

	public float movingDuration = 0.7f;

	public float damageDuration = 0.7f;

	private void Start()
	{
		if ((bool)renderer)
		{
			// Writes to sharedMaterial, so every renderer using this material sees the zeroed
			// values.
			renderer.sharedMaterial.SetFloat("_StencilComp", 0f);
			renderer.sharedMaterial.SetFloat("_Stencil", 0f);
		}
	}

	private void OnEnable()
	{
		if ((bool)renderer)
		{
			renderer.sharedMaterial.SetFloat("_StencilComp", 0f);
			renderer.sharedMaterial.SetFloat("_Stencil", 0f);
		}
		if (Application.isPlaying)
		{
			animator.SetTrigger("Idle");
		}
	}

	private bool HasLevelNodeEntity(Entity entity)
	{
		return levelNodes.Contains<WorldNodeButton>(entity.worldNodeButtonLink.instance);
	}

	public bool HasLevelNodeId(string levelNodeId)
	{
		return levelNodes.Any((LevelNodeButton b) => b.nodeId == levelNodeId);
	}

	public void UpdateState(bool checkPreviousLevelNodeState, bool playTransition)
	{
		Pool world = Pools.world;
		if (_leveNodeEntities == null)
		{
			_leveNodeEntities = world.GetEntities(WorldMatcher.LevelNode).Where((Entity e) => HasLevelNodeEntity(e)).ToArray();
		}
		// If no node is unlocked, _nextLevelNodeId keeps whatever value it held before.
		Entity nextEntity = _leveNodeEntities.FirstOrDefault((Entity e) => e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked);
		if (nextEntity != null)
		{
			_nextLevelNodeId = nextEntity.levelNode.instance.nodeId;
		}
		// The checks compare enum order, and Finished is tested first, so an all-won set skips
		// Position2. With checkPreviousLevelNodeState, entities that have a previous state are
		// judged by it. An empty entity array makes All true, so the boss finishes immediately.
		if (_state < WorldMapBossState.Finished && _leveNodeEntities.All((Entity e) => (checkPreviousLevelNodeState && e.hasPreviousLevelNodeState ? e.previousLevelNodeState.nodeState : e.levelNodeState.nodeState).current == LevelNodeState.States.Won))
		{
			_state = WorldMapBossState.Finished;
			if (playTransition)
			{
				StartCoroutine(DespawnEffect());
				StartCoroutine(AnimationRoutine("Despawn"));
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		else if (_state < WorldMapBossState.Position2 && _leveNodeEntities.Any((Entity e) => (checkPreviousLevelNodeState && e.hasPreviousLevelNodeState ? e.previousLevelNodeState.nodeState : e.levelNodeState.nodeState).current == LevelNodeState.States.Won))
		{
			_state = WorldMapBossState.Position2;
			if (playTransition)
			{
				StartCoroutine(AnimationRoutine("Move"));
			}
			else
			{
				base.transform.position = secondPosition.position;
			}
		}
		else if (playTransition)
		{
			// No threshold was crossed, so only the focus pan and damage reaction play.
			StartCoroutine(AnimationRoutine(string.Empty));
		}
	}

	public override void OnClick()
	{
		Pool world = Pools.world;
		// Selection happens only when nothing is selected yet and a next node is known. The damage
		// trigger below fires either way.
		if (!world.hasSelectedWorldNode && !string.IsNullOrEmpty(_nextLevelNodeId))
		{
			world.SetSelectedWorldNode(_nextLevelNodeId);
			LevelInfoPopupController levelInfoPopupController = UIScreenLoader.Load<LevelInfoPopupController>("Generated/UIScreens/LevelInfoPopup");
			levelInfoPopupController.Init(GameSessionSourceEvent.LevelNodeButton);
		}
		animator.SetTrigger("Damage");
	}

	public void HandleAnticipation()
	{
		base.transform.DOMove(secondPosition.position, movingDuration).SetEase(Ease.OutQuint);
	}

	private void OnDisable()
	{
		Pool world = Pools.world;
		Entity[] entities = world.GetEntities(WorldMatcher.WorldMapBoss);
		// Iterates backwards because entities are destroyed during the loop.
		for (int index = entities.Length - 1; index >= 0; index--)
		{
			Entity entity = entities[index];
			if (entity.worldMapBoss.controller == this)
			{
				world.DestroyEntity(entity);
			}
		}
		// Disabling stops running coroutines, so their callback and focus restore are done here
		// instead.
		if (_animating)
		{
			onAnimationFinished();
			if ((bool)_previousFocus)
			{
				Pools.world.ReplaceCameraFocus(_previousFocus, 0f, 0.5f);
			}
		}
	}

	private IEnumerator AnimationRoutine(string trigger)
	{
		_animating = true;
		_previousFocus = ((!Pools.world.hasCameraFocus) ? null : Pools.world.cameraFocus.worldNodeButton);
		Pools.world.ReplaceCameraFocus(this, 0f, 0.5f);
		// With the defaults and a trigger, the routine lasts 0.5 + 0.7 + 2 + 0.5 = 3.7 seconds.
		yield return new WaitForSeconds(0.5f);
		animator.SetTrigger("Damage");
		yield return new WaitForSeconds(damageDuration);
		if (!string.IsNullOrEmpty(trigger))
		{
			animator.SetTrigger(trigger);
			yield return new WaitForSeconds(2f);
		}
		if (_previousFocus != null)
		{
			Pools.world.ReplaceCameraFocus(_previousFocus, 0f, 0.5f);
			_previousFocus = null;
			yield return new WaitForSeconds(0.5f);
		}
		_animating = false;
		onAnimationFinished();
	}

	private IEnumerator DespawnEffect()
	{
		yield return new WaitForSeconds(damageDuration);
		if (base.gameObject != null)
		{
			MeshRenderer componentInChildren = GetComponentInChildren<MeshRenderer>();
			Vector3 effectPosition = new Vector3(0f, 0f, 0f);
			if (componentInChildren != null)
			{
				effectPosition = componentInChildren.bounds.center;
				// The effect is placed at the mesh bounds centre, moved 5 units in negative z.
				effectPosition.z -= 5f;
			}
			if (!_didDespawn)
			{
				// The flag limits the despawn effect to one spawn per controller.
				_didDespawn = true;
				if (componentInChildren != null)
				{
					_pfx_despawn.InstantiatePfx(effectPosition);
				}
				else
				{
					_pfx_despawn.InstantiatePfx(base.transform.position);
				}
			}
		}
	}
}

/*
 * Provides shared static object pools of reusable collections for entities, matches, possible
 * moves, positions and resource types. Each pool is built with a factory that creates an empty
 * collection and a reset action that clears one. The pools are static, so every caller in the
 * program draws from the same pools.
 */
using Entitas;
using System.Diagnostics;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

public static class SagaPool
{
	public static readonly ObjectPool<List<Entity>> entityLists = new ObjectPool<List<Entity>> (() => new List<Entity> (), list => list.Clear ());

	/// <summary>
	/// Pools used while finding matches. The set-list pool clears only the outer list, so any
	/// HashSets it held are not emptied by the reset.
	/// </summary>
	public static readonly ObjectPool<List<RegularMatch>> regularMatchLists = new ObjectPool<List<RegularMatch>> (() => new List<RegularMatch> (), list => list.Clear ());
	public static readonly ObjectPool<List<ShapedMatch>> shapedMatchLists = new ObjectPool<List<ShapedMatch>> (() => new List<ShapedMatch> (), list => list.Clear ());
	public static readonly ObjectPool<List<HashSet<RegularMatch>>> regularMatchSetLists = new ObjectPool<List<HashSet<RegularMatch>>> (() => new List<HashSet<RegularMatch>> (), list => list.Clear ());
	public static readonly ObjectPool<List<PartialMatchComponent>> partialMatchLists = new ObjectPool<List<PartialMatchComponent>> (() => new List<PartialMatchComponent> (), list => list.Clear ());

	/// <summary>
	/// Pools for positions and possible moves, each reset with List.Clear like the match pools.
	/// </summary>
	public static readonly ObjectPool<List<IntVector2>> intVector2Lists = new ObjectPool<List<IntVector2>> (() => new List<IntVector2> (), list => list.Clear ());
	public static readonly ObjectPool<List<PossibleMove>> possibleMoveLists = new ObjectPool<List<PossibleMove>> (() => new List<PossibleMove> (), list => list.Clear ());
	public static readonly ObjectPool<List<PossibleMovePattern>> possibleMovePatternLists = new ObjectPool<List<PossibleMovePattern>> (() => new List<PossibleMovePattern> (), list => list.Clear ());
	public static readonly ObjectPool<List<PartialPossibleMoveComponent>> partialPossibleMoveLists = new ObjectPool<List<PartialPossibleMoveComponent>> (() => new List<PartialPossibleMoveComponent> (), list => list.Clear ());

	/// <summary>
	/// Clearing a list of entity arrays removes only the list's references; the arrays and their
	/// entities are left untouched.
	/// </summary>
	public static readonly ObjectPool<List<Entity[]>> entityArrayLists = new ObjectPool<List<Entity[]>> (() => new List<Entity[]> (), list => list.Clear ());
	public static readonly ObjectPool<List<MatchIntersection>> partialMatchIntersectionsLists = new ObjectPool<List<MatchIntersection>> (() => new List<MatchIntersection> (), list => list.Clear ());
	/// <summary>
	/// This is the only pool of sets, and its reset also calls Clear, so a reset set holds no
	/// earlier positions.
	/// </summary>
	public static readonly ObjectPool<HashSet<IntVector2>> intVector2HashSets = new ObjectPool<HashSet<IntVector2>> (() => new HashSet<IntVector2> (), hashSet => hashSet.Clear ());
	public static readonly ObjectPool<List<ResourceType>> resourceType2Lists = new ObjectPool<List<ResourceType>> (() => new List<ResourceType> (), list => list.Clear ());
}

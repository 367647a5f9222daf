/*
 * Builds a loading-screen hint, an image path plus a text key, for the next screen. GetHint
 * returns an empty hint until node "w1_2a" is won. Without a level id it picks from a generic hint
 * and each family's strongest companion. With a level id it picks only from companions of the
 * level's allowed families. Companions come from the pool's list plus those named by open
 * companion missions. GetHint stores _metaPool, which the helpers read, so it must run before
 * them.
 */
using System.Collections.Generic;
using System;

public class LoadingScreenHelper
{

	private Entitas.Pool _metaPool;
	private readonly System.Random _random;

	public LoadingScreenHelper(){
		_random = new System.Random();
	}
	public LoadingHint GetHint(Entitas.Pool metaPool, string levelId)
	{
		_metaPool = metaPool;
		var playerState = _metaPool.playerStateService.instance.GetPlayerState();
		var nodeStates = playerState.GetSyncedPlayerState().levelNodeStates;
		LevelNodeState nodeState;
		var hasWonFirstLevel = nodeStates.TryGetValue("w1_2a", out nodeState) && nodeState.current == LevelNodeState.States.Won;
		// The empty hint covers two cases: no session and no level id, or the gating node not yet
		// won.
		if ((!_metaPool.hasGameSession && levelId.IsNullOrEmpty()) || !hasWonFirstLevel)
		{
			return new LoadingHint(){ImagePath = string.Empty, HintTextKey = string.Empty};
		}
		if(levelId.IsNullOrEmpty()){
			return GetHintForMap();
		}
		return GetHintForGame();
	}

	LoadingHint GetHintForGame()
	{
		var packs = new List<LoadingHint>();
		var allowedFamilies = FetchAllowedFamiliesForCurrentLevel();
		AddStrongestCompanions(packs, allowedFamilies);
		return FetchRandomHint(packs);
	}

	LoadingHint GetHintForMap()
	{
		var packs = new List<LoadingHint>(); 
		AddGenericHint(packs);
		AddStrongestCompanions(packs);
		return FetchRandomHint(packs);
	}

	private LoadingHint FetchRandomHint(List<LoadingHint> packs)
	{
		// The generic fallback keeps the list non-empty, so the random index below is always
		// valid.
		if(packs.Count == 0){
			AddGenericHint(packs);
		}
		// Next's upper bound is exclusive, so indices run from 0 to Count - 1.
		var hint = packs[_random.Next(0, packs.Count)];
		return hint;
	}

	/// <summary>
	/// For example, with allowed families {A:1, B:2} where only B matches a modifier, the result is
	/// {B:2}; if neither matches, it is a copy of {A:1, B:2}.
	/// </summary>
	private Dictionary<CompanionFamily, int> FetchAllowedFamiliesForCurrentLevel()
	{
		var allowedFamilies = new Dictionary<CompanionFamily, int>();
		var level = _metaPool.gameSession.level;
		foreach(var family in _metaPool.gameSession.level.allowedCompanionFamilies)
		{
			var f = family.Key;
			if (f.HasMatchingModifierInLevel(level))
			{
				allowedFamilies.Add(family.Key, family.Value);
			}
		}

		if (allowedFamilies.Count == 0) 
		{
			allowedFamilies = new Dictionary<CompanionFamily, int>(_metaPool.gameSession.level.allowedCompanionFamilies);
		}
		return allowedFamilies;
	}

	/// <summary>
	/// A null filter admits every family. Only the filter's keys are read.
	/// </summary>
	private void AddStrongestCompanions(List<LoadingHint> packs, Dictionary<CompanionFamily, int> allowedFamilies = null)
	{
		var allCompanions = AllUncoveredCompanions;
		var strongestCompanions = new Dictionary<CompanionFamily, CompanionType>();

		foreach(var companion in allCompanions)
		{
			var companionFamily = companion.GetCompanionFamily();
			if(allowedFamilies != null && !allowedFamilies.ContainsKey(companionFamily)){
				continue;
			}
			if(strongestCompanions.ContainsKey(companionFamily)){
				// Replacement needs a strictly higher Level(), so on a tie the earlier entry in
				// the list is kept.
				if(strongestCompanions[companionFamily].Level() < companion.Level()){
					strongestCompanions[companionFamily] = companion;
				}
			}else{
				strongestCompanions.Add(companionFamily, companion);
			}
		}

		foreach(var comp in strongestCompanions)
		{
			var type = comp.Value;
			var hint = new LoadingHint()
			{ 
				ImagePath = "assets/assetbundlesources/common/sprites_loadingscreen/hint_companion1_1.png".Replace("companion1_1", type.ToString().ToLower()),
				HintTextKey = $"loadingscreen.{type.ToString().ToLower()}"
			};
			packs.Add(hint);
		}
	}

	private void AddGenericHint(List<LoadingHint> packs)
	{
		var hint = new LoadingHint()
		{
			HintTextKey = "loadingscreen.compgem",
			ImagePath = "assets/assetbundlesources/common/sprites_loadingscreen/hint_generic.png"
		};
		packs.Add(hint);
	}

	List<CompanionType> AllUncoveredCompanions
	{
		get
		{
			var companions = new List<CompanionType>();

			// The list can hold duplicates. AddStrongestCompanions collapses them per family.
			companions.AddRange(_metaPool.companions.list);

			var openMissions = _metaPool.playerStateService.instance.GetPlayerState().crossWorldMissions;

			foreach (var m in openMissions)
			{
				if (m.type == MissionType.FinishCompanionNode || m.type == MissionType.UnlockCompanionNode)
				{
					// Enum.Parse throws if the stored name matches no CompanionType value.
					var companionType = (CompanionType)Enum.Parse(typeof(CompanionType), m.additionalData["companion"]);
					companions.Add(companionType);
				}
			}
			return companions;
		}
	}
}

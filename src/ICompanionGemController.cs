/*
 * Companion gem view, created for a companion type on a host with a color index, that can then
 * charge, spawn its soul or despawn.
 */
using UnityEngine;

public interface ICompanionGemController
{
	GameObject gameObject { get; }

    Animator animator { get; }

	void Init();

	void SpawnSoul();

	void CreateCompanionGem(CompanionType companionType, ICompanionGemHostController host, int color);

	void Charge();

	void Despawn();
}

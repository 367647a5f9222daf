/*
 * Finds the companion node in a world config whose companion belongs to a given family, matching
 * family names as strings.
 */
using System.Linq;

public static class WorldConfigCompanionFamilyExtension
{
	/// <summary>
	///   Return first companion node of the given companion family.
	/// </summary>
	public static CompanionNode GetCompanionOfTheSameFamilyInNextWorld(this WorldConfig config, CompanionFamily family)
	{
		return GetCompanionOfTheSameFamilyInNextWorld(config, family.ToString());
	}

  public static CompanionNode GetCompanionOfTheSameFamilyInNextWorld(this WorldConfig config, string family)
	{
		// Takes the first matching node in dictionary enumeration order, or null when no companion
		// node matches.
		return config.nodes
			.Where(n => n.Value.type == WorldNodeType.CompanionNode)
			.Select(n => (CompanionNode) n.Value)
			.FirstOrDefault(c => c.companion.GetCompanionFamily().ToString() == family);
	}
}

/*
 * Picks a companion type at random, weighted by the configured weight of its family. Each
 * companion gets its family's weight, then Weights.GetIndex turns the caller's random value into
 * an index into the same array. A companion whose family has no entry in the dictionary makes the
 * lookup throw KeyNotFoundException.
 */
using System.Collections.Generic;

public class CompanionTypeDispenser : ICompanionTypeDispenser
{
    Dictionary<CompanionFamily, int> _weights;
    
    public CompanionTypeDispenser(Dictionary<CompanionFamily, int> weights)
    {
        _weights = weights;
    }

    public CompanionType GetCompanionType(CompanionType[] companions, float random)
    {
        var weightsForCompanions = GetWeightsForCompanions(companions);

        var weights = new Weights(weightsForCompanions);
        
        var randomIndex = weights.GetIndex(random);
        
        return companions[randomIndex];
    }

    private float[] GetWeightsForCompanions(CompanionType[] companions)
    {
        var weightsForCompanions = new float[companions.Length];
        
        var companionIndex = 0;
            
        foreach (var c in companions)
        {
            var family = c.GetCompanionFamily();
            // Weights follow family, not member, so Companion2_1 and Companion2_3 passed together
            // each receive the full family 2 weight.
            weightsForCompanions[companionIndex++] = _weights[family];
        }
        
        return weightsForCompanions;
    }
}

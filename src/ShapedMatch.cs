/*
 * Holds one shaped match: an id, a match type, the intersection it came from and its entities, all
 * set once in the constructor.
 */
using Entitas;

public class ShapedMatch
{
    private readonly int _id;
    private ShapedMatchType _type;
    private readonly MatchIntersection _intersection;
    private readonly Entity[] _entities;

    public ShapedMatch(int id, ShapedMatchType type, MatchIntersection intersection, Entity[] entities)
    {
        _id = id;
        _type = type;
        _intersection = intersection;
        _entities = entities;
    }

    public int id
    {
        get
        {
            return _id;
        }
    }

    public ShapedMatchType type
    {
        get
        {
            return _type;
        }
    }

    public MatchIntersection intersection
    {
        get
        {
            return _intersection;
        }
    }

    public Entity[] entities
    {
        get
        {
            return _entities;
        }
    }

    public bool canSpawnSuperGem
    {
        get
        {
            // Spawning is allowed when the intersection allows it or at least one entity does not
            // block it. It is refused only when the intersection refuses and every entity blocks,
            // which includes an empty entity array.
            if (intersection.canSpawnSuperGem)
                return true;

            for (int i = 0; i < _entities.Length; i++)
            {
                if (_entities[i].doesBlockSpawnSupergems == false)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Compares every pair of entities with Equals, so two matches intersect once they share a
    /// single entity; the cost grows with the product of both lengths.
    /// </summary>
    public bool Intersects(ShapedMatch other)
    {
        for (int i = 0; i < entities.Length; i++)
        {
            var e = entities[i];
            for (int j = 0; j < other.entities.Length; j++)
            {
                var otherE = other.entities[j];
                if (e.Equals(otherE))
                {
                    return true;
                }
            }
        }

        return false;
    }
}

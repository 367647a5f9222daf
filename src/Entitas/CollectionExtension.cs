/*
 * SingleEntity() returns the one entity of a list or array of entities and throws for any other
 * count.
 */
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public static class CollectionExtension
    {
        public static Entity SingleEntity(this ICollection<Entity> collection)
        {
            if (collection.Count != 1)
            {
                throw new EntitasException("Expected exactly one entity but found " + collection.Count + "!",
                    "Use SingleEntity() only on collections with one entity.");
            }
            return collection.First();
        }
    }
}

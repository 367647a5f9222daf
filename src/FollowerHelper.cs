/*
 * Followers (item lovers) sit on another piece and move with it. This pairs each follower of the
 * pool with the piece the flat grid holds at the follower's cell, so a swap or a trickle of that
 * leader can be given to its follower too.
 */
using System.Collections.Generic;
using Entitas;

public static class FollowerHelper
{
    public static Dictionary<Entity, Entity> CreateLeaderToFollowerMap(Pool pool, Grid grid, FlatGrid flatGrid)
    {
        var leaderToFollower = new Dictionary<Entity, Entity>();
        var followers = pool.GetEntities(Matcher.AllOf(CoreMatcher.Follower, CoreMatcher.GridPosition).NoneOf(CoreMatcher.Destroy));

        foreach (var follower in followers)
        {
            var localPosition = grid.GlobalToLocal(follower.gridPosition.position);
            if (!localPosition.HasValue)
            {
                continue;
            }

            var leader = flatGrid[localPosition.Value];
            if (leader != null && leader != follower)
            {
                leaderToFollower[leader] = follower;
            }
        }

        return leaderToFollower;
    }
}

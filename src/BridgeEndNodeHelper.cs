/*
 * Groups bridge nodes by the first of their next node ids that is also a level node id. It returns
 * one end-node record per such level node, listing every bridge node that leads into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class BridgeEndNodeHelper
{
	public static BridgeEndNode[] CreateBridgeEndNodesFromBridgeNodes(
		IEnumerable<BridgeNode> bridgeNodes,
		IEnumerable<string> levelNodeIds)
    {
        var bridgeEndNodes = new Dictionary<string, BridgeEndNode>();
		foreach (var bridgeNode in bridgeNodes)
		{
			bool NodeIdMatch(string n) => levelNodeIds.Contains(n);
			// First throws if a bridge node has no next node among the level node ids. Contains
			// scans levelNodeIds again for each candidate.
			var nextNodeId = bridgeNode.nextNodeIds.First(NodeIdMatch);
            // Example: bridges B1 and B2 that both lead to level L1 give one end node L1 with
            // bridge ids B1 and B2.
            if (bridgeEndNodes.ContainsKey(nextNodeId))
            {
                bridgeEndNodes[nextNodeId].bridgeNodeIds.Add(bridgeNode.nodeId);
            }
            else
            {
				var bridgeEndNode = new BridgeEndNode
				{
	            	nodeId = nextNodeId,
					bridgeNodeIds = new List<string>() { bridgeNode.nodeId }
				};

	            bridgeEndNodes.Add(nextNodeId, bridgeEndNode);
            }
		}

		return bridgeEndNodes.Values.ToArray();
    }
}

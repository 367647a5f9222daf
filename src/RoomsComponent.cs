/*
 * The grid is split vertically into rooms by descending divider rows, and currentDividerIndex
 * marks the active room.
 */
using System.Collections.Generic;
using Entitas;

[Core, Entitas.CodeGenerator.SingleEntity]
public class RoomsComponent : IComponent {
	public int currentDividerIndex;
	public int[] dividers;
}

public static class RoomsComponentExtensions {
	public static int GetRoomFloor (this RoomsComponent rooms) {
		return rooms.GetRoomFloor (rooms.currentDividerIndex);
	}
	
	/// <summary>
	/// The index after the last divider is the bottom room, with floor row 0.
	/// </summary>
	public static int GetRoomFloor (this RoomsComponent rooms, int roomIndex) {
		if (roomIndex == rooms.dividers.Length) {
			return 0;
		}
		return rooms.dividers [roomIndex];
	}

	public static int GetRoomCeiling (this RoomsComponent rooms, Level level) {
		return rooms.GetRoomCeiling (rooms.currentDividerIndex, level);
	}

	/// <summary>
	/// Room 0 reaches the level's top row. For example, with rows 10 and dividers [7,3], the rooms
	/// span 10–7, 7–3 and 3–0.
	/// </summary>
	public static int GetRoomCeiling (this RoomsComponent rooms, int roomIndex, Level level) {
		if (roomIndex == 0) {
			return level.rows;
		}
		return rooms.dividers [roomIndex - 1];
	}

	/// <summary>
	/// Only rooms taller than 2 rows get consecutive indices. With rows 10 and dividers [8,3], the
	/// room heights are 2, 5 and 3, giving {1:0, 2:1}.
	/// </summary>
	public static Dictionary<int, int> GetRoomsIndexMap (this RoomsComponent rooms, Level level) {
		var j = 0;
		var oldDiv = level.rows;
		var roomsMap = new Dictionary<int, int> ();
		for (int i = 0; i < rooms.dividers.Length; i++) {
			var roomLength = oldDiv - rooms.dividers [i];
			if (roomLength > 2) {
				roomsMap [i] = j++;
			}
			oldDiv = rooms.dividers [i];
		}
		if (oldDiv > 2) {
			roomsMap [rooms.dividers.Length] = j;
		}
		return roomsMap;
	}
}

/*
 * Fill and outline colors for world map companion icons in three states, plus an enum naming those
 * states.
 */
using UnityEngine;

namespace WorldMap
{
    public class CompanionIconColor
    {
        #region color_per_type
        /// <summary>
        /// Channels are written as 0 to 255 and divided by 255f, so 214 becomes about 0.839;
        /// TRAPPED uses the same fill values as IDLE.
        /// </summary>
        public static Color IDLE = new Color(214 / 255f, 210 / 255f, 196 / 255f);
        public static Color IDLEOUTLINE = new Color(16 / 255f, 51 / 255f, 3 / 255f);

        public static Color SCARED = new Color(255 / 255f, 69 / 255f, 0 / 255f);
        public static Color SCAREDOUTLINE = Color.white;

        public static Color TRAPPED = new Color(214 / 255f, 210 / 255f, 196 / 255f);
        public static Color TRAPPEDOUTLINE = Color.black;
        #endregion
    }

    public enum CompanionIconType
    {
        Idle,
        Scared,
        Trapped
    }
}

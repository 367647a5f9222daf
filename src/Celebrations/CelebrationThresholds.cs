/*
 * Threshold counts for celebrations: cascade length, and super or companion gems in one move.
 */
namespace Celebrations
{
    public static class CelebrationThresholds
    {
        public const int CascadeLength = 4;
        public const int SuperGemsInSameMove = 3;
		public const int CompanionGemsInSameMove = 2;
    }
}

/*
 * Works out the enemy and combo targets for a level and checks results against them.
 */
namespace CameraShooting
{
	public class Quota
	{
		// enemy x5
		// combo x3
		private const int WEIGHTED_ENEMY = 5;
		private const int WEIGHTED_COMBO = 3;

		int enemies = 0;
		int combos = 0;

		public int Enemies { get { return enemies; } }

		public int Combos { get { return combos; } }

		public void SetLevel (int level)
		{
			// Every fifth level needs both: level 10 gives 10 enemies and 6 combos. Other levels
			// need only one, chosen by parity with integer division: level 3 gives 7 enemies, and
			// level 4 gives 6 combos.
			if (level % 5 == 0) {
				enemies = WEIGHTED_ENEMY * level / 5;
				combos = WEIGHTED_COMBO * level / 5;
			} else {
				enemies = WEIGHTED_ENEMY * level / 2;
				combos = WEIGHTED_COMBO * level / 2;
				if (level % 2 == 0) {
					enemies = 0;
				} else {
					combos = 0;
				}
			}
		}

		public bool IsClearQuota (int beatedEnemies, int comboCounts)
		{
			return beatedEnemies >= enemies && comboCounts >= combos;
		}
	}
}

/*
 * Spawns enemies on a timer while the game runs, and reuses instances held in a pool. Start takes
 * spawn sizes from the prefab's sprite and starts an interval; each tick may call SpawnEnemy,
 * which creates new enemies until the pool reaches the limit and after that respawns an idle one.
 * SetLevel raises the limit. DestroyAllEnemies despawns the whole pool but keeps it for reuse.
 */
using UnityEngine;
using UniRx;

using System;
using System.Collections.Generic;

namespace CameraShooting
{
	public class EnemySpawner : MonoBehaviour
	{
		// 敵を生成するタイミングとレート
		public int EnemiesLimitBase = 5;
		public float spawnRate = 0.5f;
		public double spawnTiming = 0.5;
		public GameStateController gameStateController;
		public StageAreaController stageController;
		public GameObject enemyPrefab;
		public GameObject enemyStack;
		private List<EnemyController> enemyList = new List<EnemyController> ();

		private float width, height;
		private int enemiesLimit;

		// Use this for initialization
		void Start ()
		{
			var sr = enemyPrefab.GetComponent<SpriteRenderer> ();
			width = sr.bounds.size.x;
			height = sr.bounds.size.y;

			enemiesLimit = EnemiesLimitBase;

			Observable.Interval (TimeSpan.FromSeconds (spawnTiming))
				.Subscribe (t => {
				// A tick spawns with probability 1 - spawnRate, so 0.5 spawns on about half the
				// ticks. It also needs the stack's active transforms, counted together with the
				// stack itself, to be no more than the limit.
				if (gameStateController.GameState == GameState.RUNNING) {
					// ゲーム中かつ一定レート以内で敵を生成する
					if (enemyStack.GetComponentsInChildren<Transform> ().Length <= enemiesLimit
						&& UnityEngine.Random.Range (0f, 1f) > spawnRate) {
						SpawnEnemy ();
					}
				}
			}).AddTo (gameObject);
		}

		public void SetLevel(int level)
		{
			// This uses integer division: level 25 gives 25 / 10 + 5 = 7 with the default base.
			enemiesLimit = level / 10 + EnemiesLimitBase;
		}

		void SpawnEnemy ()
		{
			// Below the limit a new instance joins the pool. After that only an enemy whose
			// IsSpawn is false is reused, and if none is idle the call does nothing.
			if (enemyList.Count < enemiesLimit) {
				GenerateEnemy();
				return;
			}
			
			foreach (var e in enemyList) {
				// スポーンしていない敵があるか
				if (!e.IsSpawn) {
					var position = stageController.GeneratePositionWithSize (width, height);
					e.Spawn (position);
					break;
				}
			}
		}

		void DespawnEnemy ()
		{
			foreach (var e in enemyList) {
				e.Despawn ();
			}
		}

		public void GenerateEnemy ()
		{
			var position = stageController.GeneratePositionWithSize (width, height);
			var obj = Instantiate (enemyPrefab, position, Quaternion.identity);
			var controller = obj.GetComponent<EnemyController> ();
			obj.transform.parent = enemyStack.transform;
			enemyList.Add (controller);
			controller.Spawn (position);
		}

		public void DestroyAllEnemies ()
		{
			DespawnEnemy ();
		}
	}

}

/*
 * Runs one enemy as a small state machine. Awake finds the shared score, area, game-state and
 * audio components and builds one state object per EnemyState. Update then passes each frame to
 * the current state's Execute, but only while the game is RUNNING. ChangeState calls Exit on the
 * old state before Enter on the new one. An accepted click scores the hit and switches to DESTROY,
 * which deactivates the object through Despawn, and Spawn later reactivates the same object at a
 * new position.
 */
namespace CameraShooting
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// エネミーにアタッチするコントローラー
    /// </summary>
    public class EnemyController : MonoBehaviour
    {
        private EnemyState state;
        private ScoreController scoreController;
        private StageAreaController areaController;
        private GameStateController gameStateController;
        /// <summary>
        /// Filled once in Start. SetDistination uses its x and width as the lower and upper limits
        /// for x, and its y and height as the limits for y.
        /// </summary>
        private Rect movableArea;
        private AudioManager audioManager;

        public int scoreBase;
        public float movableRange = 0.4f;
        /// <summary>
        /// Cleared on the first accepted click, so further clicks before despawn add no score or
        /// combo; Spawn sets it again.
        /// </summary>
        private bool isActive = true;
        private bool isSpawn = true;
        private Dictionary<EnemyState, EnemyStateBase> stateList = new Dictionary<EnemyState, EnemyStateBase>();

        /// <summary>
        /// 生成状態
        /// </summary>
        public bool IsSpawn
        {
            get
            {
                return this.isSpawn;
            }
        }

        private void Awake()
        {
            GameObject controller;
            // A GameObject tagged GameController must exist and carry all three controllers;
            // otherwise FindGameObjectWithTag returns null and the GetComponent calls throw.
            controller = GameObject.FindGameObjectWithTag("GameController");
            //スコアコントローラー
            scoreController = controller.GetComponent<ScoreController>();
            areaController = controller.GetComponent<StageAreaController>();
            //ゲーム状態コントローラー
            gameStateController = controller.GetComponent<GameStateController>();
            //敵の状態
            stateList.Add(EnemyState.WAIT, new EnemyStateWait(this));
            stateList.Add(EnemyState.MOVE, new EnemyStateMove(this));
            stateList.Add(EnemyState.DESTROY, new EnemyStateDestroy(this));
            //オーディオ
            GameObject audio;
            audio = GameObject.FindGameObjectWithTag("AudioManager");
            audioManager = audio.GetComponent<AudioManager>();
        }

        // Use this for initialization
        private void Start()
        {
            ChangeState(EnemyState.WAIT);
            // Requires a BoxCollider2D, whose world size is passed to the area controller to get
            // movableArea.
            Bounds bounds = gameObject.GetComponent<BoxCollider2D>().bounds;
            movableArea = areaController.GetMovableArea(bounds.size.x, bounds.size.y);
        }

        // Update is called once per frame
        private void Update()
        {
            if (gameStateController.GameState != GameState.RUNNING)
            {
                return;

            }
            stateList[state].Execute();

        }

        /// <summary>
        /// 状態を変更します
        /// </summary>
        /// <param name="state">State.</param>
        public void ChangeState(EnemyState state)
        {
            stateList[this.state].Exit();
            this.state = state;
            stateList[state].Enter();
        }

        /// <summary>
        /// 次の移動先を決定します
        /// </summary>
        /// <returns>The distination.</returns>

        public Vector3 SetDistination()
        {
            Vector3 current = transform.position;
            // Example: at x = 1 with movableRange 0.4, x is drawn from [0.6, 1.4] and then
            // clamped, so an enemy near the edge still lands inside the area.
            float x = Random.Range(current.x - this.movableRange, current.x + this.movableRange);
            x = Mathf.Clamp(x, movableArea.x, movableArea.width);
            float y = Random.Range(current.y - this.movableRange, current.y + this.movableRange);
            y = Mathf.Clamp(y, movableArea.y, movableArea.height);
            return new Vector3(x, y, current.z);
        }

        /// <summary>
        /// クリックされた時
        /// </summary>
        /// <param name="data">Data.</param>
        public void OnClick(BaseEventData data)
        {
            PointerEventData eventData = data as PointerEventData;
            if (gameStateController.GameState != GameState.RUNNING)
            {
                return;
            }
            if (isActive)
            {
                isActive = false;
                audioManager.EnemyDown();
                this.scoreController.AddCombo(eventData.position);
                this.scoreController.AddScore(scoreBase);
                // DESTROY does not despawn at once; its Execute does so on the next running frame.
                ChangeState(EnemyState.DESTROY);
            }
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public void DoDestroy()
        {
            Despawn();
        }

        /// <summary>
        /// 生成します
        /// </summary>
        /// <param name="position">Position.</param>
        public void Spawn(Vector2 position)
        {
            // This must come before SetActive and isSpawn. Leaving DESTROY calls its Exit, which
            // runs Despawn, so doing this last would hide the enemy that was just spawned.
            ChangeState(EnemyState.WAIT);
            gameObject.SetActive(true);
            isSpawn = true;
            this.isActive = true;
            this.transform.position = position;
            this.audioManager.EnemySpawn();
        }

        /// <summary>
        /// 一時消滅
        /// </summary>
        public void Despawn()
        {
            isSpawn = false;
            gameObject.SetActive(false);
        }
    }
}

/*
 * Defines the states that EnemyController switches between through ChangeState. Each state keeps
 * its owner and overrides Execute, which runs every running frame, plus Enter and Exit around each
 * transition. WAIT randomly hands over to MOVE. MOVE glides to a destination chosen by the owner
 * and returns to WAIT on arrival. DESTROY despawns the owner on its first Execute.
 */
namespace CameraShooting
{
    using UnityEngine;

    /// <summary>
    /// 敵の状態を管理する基本クラス
    /// </summary>
    public abstract class EnemyStateBase 
    {
        protected EnemyController owner;

        public EnemyStateBase(EnemyController owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// 状態の度ごとに実行する 基本はUpdateと同様
        /// </summary>
        public virtual void Execute()
        {
        }

        /// <summary>
        /// 開始
        /// </summary>
        public virtual void Enter()
        {
        }

        /// <summary>
        /// 状態遷移
        /// </summary>
        public virtual void Exit()
        {
        }
    }

    /// <summary>
    /// 生成直後の状態
    /// </summary>
    public class EnemyStateWait : EnemyStateBase
    {
        /// <summary>
        /// Each running frame has about a 20% chance to start moving, since Random.Range(0f, 1f)
        /// exceeds 0.8 only in the top fifth of its range.
        /// </summary>
        private float threadshold = 0.8f;

        public EnemyStateWait(EnemyController owner) : base(owner)
        {
        }

        public override void Execute()
        {
            if (Random.Range(0f, 1f) > threadshold)
            {
                owner.ChangeState(EnemyState.MOVE);
            }

        }

        public override void Enter()
        {
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// 移動している状態
    /// </summary>
    public class EnemyStateMove : EnemyStateBase
    {
        private float startTime;
        private Vector3 startPosition;
        private Vector3 distinationPosition;
        private float duration;

        public EnemyStateMove(EnemyController owner, float duration = 2f) : base(owner)
        {
        }

        public override void Execute()
        {
            float time = Time.timeSinceLevelLoad - startTime;
            if (time > duration)
            {
                OnReached();
            }
            float rate = time / duration;
            // This line still runs after OnReached has switched to WAIT, but Vector3.Lerp clamps
            // rate to 1, so the position stays on the destination.
            owner.transform.position = Vector3.Lerp(startPosition, distinationPosition, rate);
        }

        private void OnReached()
        {
            owner.transform.position = distinationPosition;
            owner.ChangeState(EnemyState.WAIT);
        }

        public override void Enter()
        {
            distinationPosition = owner.SetDistination();
            startTime = Time.timeSinceLevelLoad;
            // Level 0 gives 11 - (0 + 1) = 10 seconds, and Level 10 gives 11 - (1 + 1) = 9
            // seconds; a higher level never lengthens a move.
            duration = 11 - (GameDataManager.Instance.Level / 10 + 1);
            startPosition = owner.transform.position;
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// 消滅するとき
    /// </summary>
    public class EnemyStateDestroy : EnemyStateBase
    {
        public EnemyStateDestroy(EnemyController owner) : base(owner)
        {
        }

        public override void Enter()
        {
            base.Enter();
        }

        public override void Execute()
        {
            // Calling Exit here despawns the owner on the first running frame after entering. When
            // Spawn later calls ChangeState, Exit runs again and despawns once more before the
            // object is reactivated.
            Exit();
        }

        public override void Exit()
        {
            owner.DoDestroy();
        }
    }
}

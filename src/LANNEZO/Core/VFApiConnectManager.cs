using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace LANNEZO.Core
{
    /// <summary>
    /// VF api connect manager.
    /// API通信管理クラス
    /// </summary>
	public class VFApiConnectManager : AbstractVFPermanent
    {
        #region 実態

        /// <summary>
        /// Running task.
        /// 実行中のタスク
        /// </summary>
        static AbstractVFDataTransmissionDao RunningTask = null;


        /// <summary>
        /// Task list.
        /// 実行待ちタスクのリスト
        /// </summary>
        IList<AbstractVFDataTransmissionDao> _TaskList = new List<AbstractVFDataTransmissionDao>();


        #endregion

        #region IVFInstance<AbstractVFPermanent>

        /// <summary>
        /// Initializes a new instance of the <see cref="LANNEZO.Core.VFApiConnectManager"/> class.
        /// ProtectedInstanceType を生成した前提の private constructor
        /// </summary>
        private VFApiConnectManager() { }

        #endregion


        #region プロパティ
        /// <summary>
        /// Gets the task list.
        /// 実行待ちタスクのリストを取得
        /// </summary>
        /// <value>The task list.</value>
        static IList<AbstractVFDataTransmissionDao> TaskList { get { return Instance._TaskList; } }


        /// <summary>
        /// Instance this class of instance.
        /// このクラスのインスタンスを取得
        /// </summary>
        public static VFApiConnectManager Instance { get { return GetInstance<VFApiConnectManager>(); } }


        #endregion

        #region 静的メソッド

        /// <summary>
        /// Execute the task.
        /// タスクを実行予約する。
        /// </summary>
        public static void Execute(AbstractVFDataTransmissionDao task)
        {
            // Null tasks are dropped so the queue never holds an entry that would fail when taken
            // out.
            if (task == null) { return; }
            TaskList.Add(task);
        }

        /// <summary>
        /// Determines whether there is a running task or a task awaiting execution.
        /// 実行中、もしくは待機中のタスクが存在するかどうか
        /// </summary>
        public static bool HasTask()
        {
            // Stays true from Execute until the task's coroutine sets RunningTask back to null, so
            // callers can wait for the whole queue to drain.
            return RunningTask != null || TaskList.Count > 0;
        }

		#endregion

        #region メソッド

        void Update ()
		{
			try
			{
                OnUpdate();
			}
			catch (Exception e)
			{
				// Errors from a frame go to the delegate instead of propagating, so Update still
				// runs on the next frame.
				VFSettingManager.Delegate.HandleError(e);
			}
		}

		void OnUpdate ()
		{
			// Only one task runs at a time, and at most one starts per frame, in the order given
			// to Execute.
			if (RunningTask == null && TaskList.Count > 0)
            {
                // タスクが現時点で存在しない & リストにタスクがあるとき
                // リストから先頭のタスクを取り出し実行
                RunningTask = TaskList[0];
                // The task is removed before its coroutine starts so it is never started twice.
                TaskList.RemoveAt(0);
                StartCoroutine(ExecuteTask());
            }
		}

		/// <summary>
		/// Execute an task.
		/// リストに存在するタスクを実行する
		/// </summary>
		IEnumerator ExecuteTask ()
		{
			try
			{
				RunningTask.PreExecute();
			}
			catch (Exception e)
			{
                // タスク失敗
				RunningTask = null;
				// RunningTask is cleared before the handler runs, so the queue can move on even if
				// the handler throws.
				VFSettingManager.Delegate.HandleError(e);
				yield break;
			}

            try
            {
                RunningTask.Connect();
            }
            catch (VFHttpConnectException e)
            {
                Debug.Log (e.Message);
                // The handler receives the error and a callback that marks the task finished and
                // lets the queue move on.
                VFSettingManager.Delegate.HandleHttpConnectError (e.Error, () => {
                    RunningTask.IsFinish = true;
                    RunningTask = null;
                });
                yield break;
            }

            // Connect may return before the response arrives, so this polls each frame until the
            // task marks itself finished.
            while (!RunningTask.IsFinish)
            {
                yield return 0;
            }

			try
			{
				RunningTask.PostExecute();
			}
			catch (Exception e)
			{
				RunningTask = null;
				VFSettingManager.Delegate.HandleError(e);
				yield break;
			}

			RunningTask = null;
			yield break;
		}
#endregion
    }
}

using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Valrinor.Base
{
	/// <summary>
	/// Runs work on a worker thread and hands actions back to the main thread, where Update runs
	/// them once a frame in the order they were queued.
	/// </summary>
	public sealed class NZAsyncManager : NZSingletonGO<NZAsyncManager>
	{
		private readonly List<Action> m_queue = new List<Action>();

		public void RunAsync(Action action)
		{
			ThreadPool.QueueUserWorkItem(delegate(object state) {
				try {
					action();
				} catch (Exception e) {
					NZDebug.Error("NZAsyncManager::RunAsync Exception - " + e);
				}
			});
		}

		public void QueueOnMainThread(Action action)
		{
			lock (m_queue) {
				m_queue.Add(action);
			}
		}

		private void Update()
		{
			Action[] actions;
			lock (m_queue) {
				actions = m_queue.ToArray();
				m_queue.Clear();
			}

			foreach (Action action in actions) {
				action();
			}
		}
	}
}

/*
 * Declares two static timing values, a counter, a lock object and a quit flag; none of its methods
 * contain statements.
 */
using UnityEngine;

namespace CalveNor.Shared.Models
{
	internal class ANRWatcher
	{
		private static readonly int RESOLUTION_MS;
		private static readonly int ANR_TIMEOUT_MS;

		private int blockedCount;
		private object blockedLock;
		private bool quitting;
		
		private void Run()
		{
		}
		
		private void OnApplicationQuitting()
		{
		}

		static ANRWatcher()
		{
		}
	}
}

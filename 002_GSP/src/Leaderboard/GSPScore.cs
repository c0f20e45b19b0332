/*
 * A leaderboard entry whose rank, value, player and play time are read on each access from its
 * attribute dictionary.
 */
using System;
using System.Collections.Generic;

using GSP;
using GSP.Base;

namespace GSP.Leaderboard
{
	public sealed class GSPScore : GSPObject
	{
		private const string keyForRank = "rank";
		private const string keyForValue = "value";
		private const string keyForPlayer = "player";
		private const string keyForPlayedTime = "timestamp";

		public int rank {
			// rank unboxes, so the stored value must be a boxed int. value uses Convert.ToInt64,
			// which accepts any numeric type.
			get { return (int)getAttribute(keyForRank); }
		}

		public long value {
			get { return Convert.ToInt64(getAttribute(keyForValue)); }
		}

		public GSPPlayer player {
			get {
				System.Object temp = getAttribute(keyForPlayer);
				// Each read builds a new GSPPlayer from the nested dictionary, so two reads return
				// different objects.
				GSPPlayer player = new GSPPlayer((Dictionary<string, System.Object>)temp);
				return player;
			}
		}

		public double playedTime {
			// The timestamp is divided as a long before conversion. For example, 1500 divided by
			// 1000L gives 1, so the result is 1.0 and fractional seconds are dropped.
			get { return Convert.ToDouble(Convert.ToInt64(getAttribute(keyForPlayedTime))/1000L); }
		}

		public GSPScore(Dictionary<string, System.Object> dic) : base(dic){ }
	}
}

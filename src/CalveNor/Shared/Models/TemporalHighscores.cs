/*
 * Tracks high scores per game and level in PlayerPrefs: an all-time best plus a list of daily
 * bests where index 0 is the current UTC day and later indexes are earlier days, capped at 31
 * entries. FindOrInitialize hands out one cached instance per storage id, and its constructor
 * loads stored values with saving suppressed. Each TrackScore first calls Normalize, which shifts
 * the list by the days elapsed since the last recorded day, then raises today's and the all-time
 * value and saves. GetToday, GetWeek and GetMonth take the maximum over the first 1, 7 or 31
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace CalveNor.Shared.Models {
	// Non-web app-storage
	internal partial class TemporalHighscores : ModelBase {
		private static readonly string DAILY_SCORES_PREF = Config.DAILY_HIGHSCORES_PREF + ".v3",
			ALL_TIME_HIGHSCORE_PREF = Config.ALL_TIME_HIGHSCORE_PREF + ".v3",
			DATE_OF_LAST_DAILY_SCORE_AT_PREF = "temporal.dateOfLastDailyScoreAt.v1";
		internal string gameId { get; private set; }
		internal int level { get; private set; }
		private List<int> dailyScores;
		private int allTimeHighscore;
		private DateTime dateOfLastDailyScore;

		/// <summary>
		/// Shared by both FindOrInitialize overloads, so FindOrInitialize(g) and
		/// FindOrInitialize(g, 0) return the same instance.
		/// </summary>
		private static Dictionary<string, TemporalHighscores> temporalHighscoresByStorageId;
		/// <summary>
		/// Keys are prefixed by the storage id, so each game and level keeps its own scores.
		/// </summary>
		private protected override string storageName => storageId;

		/// <summary>
		/// Reads the stored scores; days are shifted by the first Normalize after loading.
		/// </summary>
		private TemporalHighscores(string gameId, int level) {
			this.gameId = gameId;
			this.level = level;
			storageId = GetStorageId(gameId, level);
			beingLoaded = true;
			Load();
			beingLoaded = false;
		}
		static TemporalHighscores() {
			temporalHighscoresByStorageId = new Dictionary<string, TemporalHighscores>();
		}
		private static string GetStorageId(string gameId, int level) {
			// Level 0 omits the level segment, so "g" gives "g.TemporalHighscores" while level 2
			// gives "g.L2.TemporalHighscores".
			if (level == 0) {
				return $"{gameId}.TemporalHighscores";
			} else {
				return $"{gameId}.L{level}.TemporalHighscores";
			}
		}
		internal static TemporalHighscores FindOrInitialize(string gameId) {
			var storageId = GetStorageId(gameId, 0);
			if (!temporalHighscoresByStorageId.ContainsKey(storageId)) {
				temporalHighscoresByStorageId[storageId] = new TemporalHighscores(gameId, 0);
			}
			return temporalHighscoresByStorageId[storageId];
		}
		internal static TemporalHighscores FindOrInitialize(string gameId, int level) {
			var storageId = GetStorageId(gameId, level);
			if (!temporalHighscoresByStorageId.ContainsKey(storageId)) {
				temporalHighscoresByStorageId[storageId] = new TemporalHighscores(gameId, level);
			}
			return temporalHighscoresByStorageId[storageId];
		}

		internal int GetAllTime() {
			return allTimeHighscore;
		}
		internal int GetToday() {
			return GetLastDays(1);
		}
		internal int GetWeek() {
			return GetLastDays(7);
		}
		internal int GetMonth() {
			return GetLastDays(31);
		}
		internal void TrackScore(int score) {
			if (score < 0) {
				Debug.Log($"TemporalHighscores.TrackScore: invalid score: {score}");
				return;
			}
			// Runs first so that index 0 refers to today before the score is compared against it.
			Normalize();
			if (score > allTimeHighscore) {
				allTimeHighscore = score;
			}
			// An empty list appears after loading nothing or after a gap of 31 or more days.
			if (dailyScores.Count == 0) {
				dailyScores.Add(0);
			}
			if (score > dailyScores[0]) {
				dailyScores[0] = score;
			}
			Save();
		}

		private int GetLastDays(int days) {
			return dailyScores
				.Take(days)
				.Append(0)
				.Max();
		}
		private void Normalize() {
			while (dailyScores.Count > 31) {
				dailyScores.RemoveAt(dailyScores.Count - 1);
			}
			// While loading, only the trim above runs; no shift happens and nothing is saved.
			if (beingLoaded) {
				return;
			}
			if (dateOfLastDailyScore.Date == DateTime.UtcNow.Date) {
				return;
			}
			// Example: the last score was 3 days ago and the list is [50,20], so it becomes
			// [0,0,0,50,20] and GetWeek returns 50.
			if ((DateTime.UtcNow.Date - dateOfLastDailyScore.Date).Days >= 31) {
				dailyScores = new List<int>();
			} else {
				dailyScores.InsertRange(0, new int[(DateTime.UtcNow.Date - dateOfLastDailyScore.Date).Days]);
				while (dailyScores.Count > 31) {
					dailyScores.RemoveAt(dailyScores.Count - 1);
				}
			}
			dateOfLastDailyScore = DateTime.UtcNow.Date;
			Save();
		}
		override internal void Load() {
			base.Load();
			var scoresText = PlayerPrefs.GetString($"{storageName}.{DAILY_SCORES_PREF}", "");
			if (scoresText.Length > 0) {
				dailyScores = scoresText.Split('|').Select(s => int.Parse(s)).ToList();
			} else {
				dailyScores = new List<int>();
			}
			allTimeHighscore = 0;
			if (dailyScores.Count > 0) {
				allTimeHighscore = dailyScores.Max();
			}
			// The all-time value is at least the best stored daily score, even if the separate
			// all-time key is missing.
			allTimeHighscore = Math.Max(allTimeHighscore, PlayerPrefs.GetInt($"{storageName}.{ALL_TIME_HIGHSCORE_PREF}", 0));
			// Without a stored date, 1900-01-01 is used, so the first TrackScore after that clears
			// any loaded daily scores.
			dateOfLastDailyScore = DateTime.Parse(PlayerPrefs.GetString($"{storageName}.{DATE_OF_LAST_DAILY_SCORE_AT_PREF}", "1900-01-01")).Date;
			Normalize();
			Save();
		}
		override internal void Save() {
			if (beingLoaded) {
				return;
			}
			PlayerPrefs.SetString($"{storageName}.{DAILY_SCORES_PREF}", string.Join("|", dailyScores));
			PlayerPrefs.SetInt($"{storageName}.{ALL_TIME_HIGHSCORE_PREF}", allTimeHighscore);
			PlayerPrefs.SetString($"{storageName}.{DATE_OF_LAST_DAILY_SCORE_AT_PREF}", $"{dateOfLastDailyScore:yyyy-MM-dd}");
			base.Save();
		}
	}
}

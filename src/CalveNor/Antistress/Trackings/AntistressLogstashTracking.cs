/*
 * Turns the app's level begin, quit and finish events into Logstash records: each handler updates
 * per-level entries in named categories and logs an event with the level name, button category and
 * play time. Initialize must run for any of it to happen, since it subscribes the handlers to the
 * static Tracking events.
 */
using System;

namespace CalveNor.Antistress.Trackings
{
    internal class AntistressLogstashTracking : CalveNor.Shared.Trackings.SharedLogstashTracking
    {
        public override void Initialize()
        {
            Antistress.Trackings.Tracking.OnLevelBegin += OnLevelBegin;
            Antistress.Trackings.Tracking.OnLevelQuit += OnLevelQuit;
            Antistress.Trackings.Tracking.OnLevelFinished += OnLevelFinished;
        }

        private void OnLevelBegin(string levelName)
        {
            GetCategory("level_metric")[levelName + "_begin"] = null;
            Log("screen_view", new { screen_name = levelName + "Activity", event_type = "screen_view" });
            Log("begin", new { meta_id = levelName, game_mode = CalveNor.Shared.Trackings.TrackingBase.ButtonCategory, event_type = "begin" });

            GetCategory("user").SetIfEmpty("last_open_date", DateTime.Now.ToUniversalTime());
            // The stored user level must be a boxed int, or the unboxing cast throws; the
            // two-character result names a per-level segment category.
            string playerLevel = ((int)GetCategory("user")["level"]).TwoCharacterNumberString();
            GetCategory("in-toy-advertising")["impression_count_" + levelName] = null;
            GetCategory($"cseg_{playerLevel}_in-toy-advertising")["impression_count_" + levelName] = null;
        }

        private void OnLevelQuit(string levelName, float playTime)
        {
            GetCategory("level_metric")[levelName + "_quit"] = null;
            Log("quit", new { meta_id = levelName, game_mode = CalveNor.Shared.Trackings.TrackingBase.ButtonCategory, event_type = "quit", playtime = playTime });
        }

        private void OnLevelFinished(string levelName, float playTime)
        {
            var model = GetCategory("level_metric");
            model[levelName + "_win"] = null;
            object wins = model.GetOrDefault(levelName + "_perfect_win_streak", 0);
            // GetOrDefault yields 0 when the key is absent, so the streak entry is only touched
            // once a positive value exists.
            if ((int)wins > 0)
                model[levelName + "_perfect_win_streak"] = null;
			model[levelName + "_games_to_first_perfect_win"] = model[levelName + "_begin"];
			Log("perfect_win", new { meta_id = levelName, game_mode = CalveNor.Shared.Trackings.TrackingBase.ButtonCategory, event_type = "perfect_win", playtime = playTime });
        }
    }
}

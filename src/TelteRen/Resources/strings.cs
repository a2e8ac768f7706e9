using System.Globalization;

namespace TelteRen.Resources {
    /// <summary>
    /// The UI texts, in English and, when the current UI culture is Russian, in Russian. Each text
    /// is picked when it is read, so widgets built before a change of culture keep the old one
    /// until they are built again. Texts that callers format take their arguments as noted; '\n'
    /// breaks a line, and the fonts have no "…" or "—", so the texts use "..." and "-".
    /// </summary>
    public static class strings {
        private static string text(string en, string ru) {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? ru : en;
        }

        // Menu and options
        public static string GUI_menu_play { get { return text("Play", "Играть"); } }
        public static string GUI_menu_playWeb { get { return text("Online levels", "Онлайн-уровни"); } }
        /// <summary>{0}: the coins the ad pays.</summary>
        public static string GUI_ads_free_coins { get { return text("Watch a video\nand get {0} coins", "Посмотрите видео:\nмонеты +{0}"); } }
        public static string GUI_options_title { get { return text("Options", "Настройки"); } }
        public static string GUI_options_sound { get { return text("Sound", "Звук"); } }
        public static string GUI_options_music { get { return text("Music", "Музыка"); } }
        public static string GUI_options_vibration { get { return text("Vibration", "Вибрация"); } }
        public static string GUI_options_reset { get { return text("Reset progress", "Сбросить прогресс"); } }
        public static string GUI_options_reset_query { get { return text("Reset all progress?\nThis cannot be undone.", "Сбросить прогресс?\nЭто нельзя отменить."); } }
        public static string GUI_options_reload { get { return text("Restart the game\nto apply the changes.", "Перезапустите игру,\nчтобы применить\nизменения."); } }

        // Levels
        public static string GUI_select_level_title { get { return text("Select level", "Выбор уровня"); } }
        /// <summary>{0}: the level's number.</summary>
        public static string GUI_nameLevel { get { return text("Level {0}", "Уровень {0}"); } }
        /// <summary>{0}, {1}: the online level's id divided by 1000 and its remainder.</summary>
        public static string GUI_nameWebLevel { get { return text("Level {0:000}.{1:000}", "Уровень {0:000}.{1:000}"); } }
        /// <summary>Also the short name on the level's card, so it stays short.</summary>
        public static string GUI_nameNewLevel { get { return text("New level", "Новый"); } }
        /// <summary>{0}: the level's name.</summary>
        public static string GUI_voteRate_quesVote { get { return text("{0}\nDid you like it?", "{0}\nПонравился уровень?"); } }

        // Game
        public static string GUI_pause_title { get { return text("Pause", "Пауза"); } }
        public static string GUI_msgBackSelectLevel { get { return text("Back to the level list?\nThis game will be lost.", "Вернуться к списку?\nТекущая игра\nне сохранится."); } }
        public static string GUI_msgRestart { get { return text("Restart the level?", "Начать заново?"); } }
        public static string GUI_level_completed_title { get { return text("Victory!", "Победа!"); } }
        /// <summary>{0}: the level's number.</summary>
        public static string GUI_level_completed_wins { get { return text("Level {0}\ncompleted!", "Уровень {0}\nпройден!"); } }
        public static string GUI_level_completed_fail_title { get { return text("Failed", "Неудача"); } }
        /// <summary>{0}: the level's number.</summary>
        public static string GUI_level_completed_fail { get { return text("Level {0}\nnot completed", "Уровень {0}\nне пройден"); } }
        public static string GUI_rouletteBonus_title { get { return text("Bonus", "Бонус"); } }
        public static string GUI_popupMenu_stepUndo { get { return text("Undo", "Назад"); } }
        public static string GUI_popupMenu_stone { get { return text("Stone", "Камень"); } }
        public static string GUI_popupMenu_seeds { get { return text("Seed", "Семя"); } }
        public static string GUI_popupMenu_findMove { get { return text("Hint", "Подсказка"); } }
        public static string GUI_popupMenu_store { get { return text("Store", "Магазин"); } }

        // Store
        public static string GUI_store_title { get { return text("Store", "Магазин"); } }
        public static string GUI_store_loot_stepUndo { get { return text("Undo a move", "Отмена хода"); } }
        public static string GUI_store_loot_stone { get { return text("Place a stone", "Поставить камень"); } }
        public static string GUI_store_loot_seeds { get { return text("Plant a seed", "Посадить семя"); } }
        public static string GUI_store_loot_findMove { get { return text("Find a move", "Подсказка хода"); } }
        /// <summary>{0}: the price in coins (as are the other _rate texts).</summary>
        public static string GUI_store_loot_stepUndo_rate { get { return text("Price: {0} coins", "Цена в монетах: {0}"); } }
        public static string GUI_store_loot_stone_rate { get { return text("Price: {0} coins", "Цена в монетах: {0}"); } }
        public static string GUI_store_loot_seeds_rate { get { return text("Price: {0} coins", "Цена в монетах: {0}"); } }
        public static string GUI_store_loot_findMove_rate { get { return text("Price: {0} coins", "Цена в монетах: {0}"); } }
        public static string GUI_store_coins_refresh { get { return text("Loading...", "Загрузка..."); } }
        public static string GUI_store_coins_buy { get { return text("Buying...", "Покупка..."); } }
        public static string GUI_store_coins_completed { get { return text("Coins added!", "Монеты зачислены!"); } }
        public static string GUI_store_coins_error { get { return text("Purchase failed.\nPlease try again later.", "Покупка не удалась.\nПопробуйте позже."); } }

        // Online levels
        public static string GUI_webLevel_pageGlobal { get { return text("Global levels", "Общие уровни"); } }
        public static string GUI_webLevel_pageSandbox { get { return text("Sandbox", "Песочница"); } }
        public static string GUI_webLevel_pageLevelEditor { get { return text("My levels", "Мои уровни"); } }
        /// <summary>{0}: the level's name.</summary>
        public static string GUI_webLevel_queryDelete { get { return text("{0}\nDelete this level?", "{0}\nУдалить уровень?"); } }
        public static string GUI_show_all { get { return text("All levels", "Все уровни"); } }
        public static string GUI_show_filter { get { return text("Filtered", "С фильтром"); } }
        /// <summary>{0}: plays by everyone; {1}: the player's own plays.</summary>
        public static string GUI_totalCountPlay { get { return text("Played: {0}\nBy you: {1}", "Сыграно: {0}\nВами: {1}"); } }
    }
}

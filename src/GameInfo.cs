namespace RevengeoftheBall
{
    /// <summary>
    /// The state of one game: health, level, score and multiplier, the bounce statistics of the
    /// current level, and whether the game is over.
    /// </summary>
    class GameInfo
    {
        public int starting_health = 100;
        public int current_level;
        int current_health;
        int current_score;
        int multiplier = 1;
        int successes;
        int misses;
        int bounces;
        GAMESTATE game_state = GAMESTATE.PLAYING;

        public void reset_health()
        {
            current_health = starting_health;
        }

        public int get_current_health()
        {
            return current_health;
        }

        public void set_current_health(int health)
        {
            current_health = health;
        }

        public int get_starting_health()
        {
            return starting_health;
        }

        public void damage_player(int damage)
        {
            current_health -= damage;
        }

        public int get_current_level()
        {
            return current_level;
        }

        public void set_current_level(int level)
        {
            current_level = level;
        }

        /// <summary>
        /// Levels count from 0 inside the game and from 1 on screen.
        /// </summary>
        public int get_display_level()
        {
            return current_level + 1;
        }

        /// <summary>
        /// Adds points times the multiplier; a negative penalty takes them away.
        /// </summary>
        public void update_score(int points)
        {
            current_score += points * multiplier;
        }

        public int get_current_score()
        {
            return current_score;
        }

        public int get_multiplier()
        {
            return multiplier;
        }

        public void increase_multiplier()
        {
            multiplier++;
        }

        public void reset_multiplier()
        {
            multiplier = 1;
        }

        public void add_success()
        {
            successes++;
        }

        public void add_miss()
        {
            misses++;
        }

        public void add_bounce()
        {
            bounces++;
        }

        /// <summary>
        /// The share of this level's bounces that came off the paddle, in percent; 0 before any
        /// bounce.
        /// </summary>
        public float get_bonus_percentage()
        {
            if (bounces == 0)
                return 0;
            return 100.0f * successes / bounces;
        }

        /// <summary>
        /// Ten bonus points for every whole percent of the success rate.
        /// </summary>
        public int get_bonus_amount()
        {
            return (int)get_bonus_percentage() * 10;
        }

        /// <summary>
        /// Adds the level's bonus to the score and starts the next level's statistics afresh.
        /// </summary>
        public void add_bonus()
        {
            current_score += get_bonus_amount();
            successes = 0;
            misses = 0;
            bounces = 0;
        }

        public GAMESTATE get_game_state()
        {
            return game_state;
        }

        public void change_game_state(GAMESTATE state)
        {
            game_state = state;
        }
    }
}

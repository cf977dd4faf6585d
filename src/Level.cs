namespace RevengeoftheBall
{
    /// <summary>
    /// One level's enemies: per kind how many come (_num), the seconds between them (_interval),
    /// and how many were created and destroyed so far. enemies_left counts down to the level's
    /// end.
    /// </summary>
    class Level
    {
        public int enemies_00_num;
        public int enemies_01_num;
        public int enemies_02_num;
        public int enemies_03_num;
        public int enemies_04_num;
        public float enemies_00_interval;
        public float enemies_01_interval;
        public float enemies_02_interval;
        public float enemies_03_interval;
        public float enemies_04_interval;
        public int enemies_00_created;
        public int enemies_01_created;
        public int enemies_02_created;
        public int enemies_03_created;
        public int enemies_04_created;
        public int enemies_00_dead;
        public int enemies_01_dead;
        public int enemies_02_dead;
        public int enemies_03_dead;
        public int enemies_04_dead;
        public int enemies_left;

        /// <summary>
        /// Starts the level afresh: nothing created or destroyed, every enemy still to come.
        /// </summary>
        public void reset_level()
        {
            enemies_00_created = enemies_01_created = enemies_02_created = enemies_03_created = enemies_04_created = 0;
            enemies_00_dead = enemies_01_dead = enemies_02_dead = enemies_03_dead = enemies_04_dead = 0;
            enemies_left = enemies_00_num + enemies_01_num + enemies_02_num + enemies_03_num + enemies_04_num;
        }
    }
}

/*
 * Runs one play session of a paddle game as a screen. LoadContent builds the level table, the
 * sounds and fixed pools of enemies, bullets and hit markers. Update spawns enemies on timers,
 * fires bullets, tests pixel collisions against the paddle, applies score and health changes, and
 * moves to the next level when the current one is cleared. HandleInput moves the paddle, and Draw
 * renders the field and HUD. Pool objects are reused by flipping their alive flags, and
 * current_game plus the levels array carry the state shared by all steps. LoadContent must run
 * before Update or Draw, which use every pool unguarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace RevengeoftheBall
{
    /// <summary>
    /// Gameplay screen driven by ScreenManager through HandleInput, Update and Draw. It pushes
    /// LevelNextScreen, PauseMenuScreen and GameOverScreen on top of itself when those situations
    /// arise.
    /// </summary>
    internal class GameplayScreen : GameScreen
    {
        #region Private Data
        /// <summary>
        /// Starting paddle position, copied to playerPaddle.position in LoadContent. Its Y of 100
        /// lies above boundaryRect.Top, so the clamp in Update pulls it to 180 on the first active
        /// frame.
        /// </summary>
        private Vector2 playerPosition = new Vector2(225, 100);
        private Vector2 enemyPosition = new Vector2(100, 100);
        ContentManager Content;
        SpriteFont gameFont;
        private List<string> backgroundList = new List<string>();
        private Texture2D backgroundTexture;
        private int backgroundIndex;
        private Rectangle viewportRect;
        private Rectangle titlesafeRect;
        private Rectangle boundaryRect;
        private SpriteBatch spriteBatch;
        private PlayerObject playerPaddle;
        private Random random = new Random();
        private int adjusted_enemy_points;
        private int adjusted_penalty;
        /// <summary>
        /// Vertical offset between an enemy and the paddle at the moment of a paddle hit. The
        /// paddle-hit branch in Update scales it by maxEnemyHeight to get the rebound's Y velocity.
        /// </summary>
        private float hit_position;
        private float enemy_y;
        /// <summary>
        /// Background tint. A wall hit sets it to Red, and Update sets it back to White once 100 ms
        /// have passed.
        /// </summary>
        private Color background_tint = Color.White;
        /// <summary>
        /// Pool of 50 enemies, ten per type in index order, created once in LoadContent and reused
        /// for the whole session.
        /// </summary>
        private Enemy_Object[] enemies;
        private GameObject healthbar;
        private Bullet_01Object[] bullets_01;
        private Bullet_02Object[] bullets_02;
        private Bullet_03Object[] bullets_03;
        private Bullet_04Object[] bullets_04;
        /// <summary>
        /// Ten hit markers. A bullet hit claims a free one, and UpdateExplosions turns it into
        /// particles and frees it on the next Update.
        /// </summary>
        private Hit_01Object[] hits_01;
        /// <summary>
        /// Gamepad force applied when an enemy reaches the player's wall.
        /// </summary>
        private Vector2 vibrationWall = new Vector2(0.5f, 0.0f);
        private SoundEffect sound_bullet_01;
        private SoundEffect sound_bounce;
        private SoundEffect sound_paddle_hit;
        private SoundEffect sound_bullet_02;
        private SoundEffect sound_bullet_01_hit;
        private SoundEffect sound_bounce_buzzer_01;
        private List<Song> bgMusicList = new List<Song>();
        /// <summary>
        /// Factor from paddle hit offset to rebound Y speed, used in the paddle-hit branch of
        /// Update.
        /// </summary>
        private const float maxEnemyHeight = 0.1f;
        private const float minEnemyHeight = 0.9f;
        private const float TimeBetweenExplosions = 2f;
        /// <summary>
        /// Per-type spawn timers in seconds. Each is compared with its level's interval, zeroed
        /// when a spawn is attempted, and zeroed for all types when the level changes.
        /// </summary>
        private float elapsedEnemy01Time;
        private float elapsedEnemy00Time;
        private float elapsedEnemy02Time;
        private float elapsedEnemy03Time;
        private float elapsedEnemy04Time;
        private float elapsedMenuTime;
        /// <summary>
        /// The buzzer and status-text timers count milliseconds, not seconds, because Update adds
        /// Milliseconds to them without dividing by 1000.
        /// </summary>
        private float elapsedBuzzerTime;
        /// <summary>
        /// Index into bgMusicList of the current song. It starts at 0, so LoadContent plays the
        /// first track.
        /// </summary>
        private int currentSong;
        private float elapsedHealthStatusTime;
        private float elapsedScoreStatusTime;
        private float elapsedPenaltyStatusTime;
        /// <summary>
        /// Bullet pool sizes. When a pool has no free slot, the firing enemy stays in ATTACK_YES
        /// and tries again on a later frame.
        /// </summary>
        private int maxBullets_01 = 30;
        private int maxBullets_02 = 30;
        private int maxBullets_03 = 150;
        private int maxBullets_04 = 50;
        /// <summary>
        /// Latch set right after a new song is started and cleared once MediaPlayer reports
        /// Playing. It keeps the playlist from advancing again in the frames before playback
        /// actually begins.
        /// </summary>
        private bool songChanged;
        private GameInfo current_game;
        private SpriteFont font;
        private Song bgMusic1;
        private Song bgMusic2;
        private Song bgMusic3;
        private Song bgMusic4;
        /// <summary>
        /// Level count: 5 in trial mode, 34 otherwise. It sizes levels and is the bound that
        /// new_level wraps or stops at.
        /// </summary>
        private int num_levels;
        private Level[] levels;
        /// <summary>
        /// Level the game should be on. Update sets it only when the current level's enemies_left
        /// reaches 0, and runs the level-change block whenever it differs from
        /// current_game.current_level.
        /// </summary>
        private int new_level;
        /// <summary>
        /// Top-left of the score label. The score popup's slide is stopped relative to its X.
        /// </summary>
        private Vector2 scoreDrawPoint = new Vector2(170, 90);
        private Vector2 levelDrawPoint;
        private Vector2 multiplierDrawPoint;
        /// <summary>
        /// Floating texts for damage taken, points gained and score penalty. Each is moved by its
        /// own millisecond timer in Update and drawn only while alive.
        /// </summary>
        private StatusTextObject healthStatus;
        private StatusTextObject scoreStatus;
        private StatusTextObject penaltyStatus;
        #endregion
        
        #region Constructor
        /// <summary>
        /// Sets the fade-in and fade-out durations behind TransitionPosition and TransitionAlpha,
        /// which Draw uses to fade the screen to black.
        /// </summary>
        public GameplayScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        #endregion

        #region Initialization
        public override void LoadContent()
        {
            // Creates the content manager only once, so a later LoadContent reuses it.
            // UnloadContent releases everything loaded through it.
            if (Content == null)
                Content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = Content.Load<SpriteFont>("Fonts\\rotbFont");
            // Background asset names in order. The level-change block in Update picks one by level
            // number and loads it.
            backgroundList.Add("background_00");
            backgroundList.Add("background_01");
            backgroundList.Add("background_02");
            backgroundList.Add("background_03");
            backgroundList.Add("background_04");
            backgroundList.Add("background_05");
            backgroundList.Add("background_06");
            backgroundList.Add("background_07");
            backgroundList.Add("background_08");
            backgroundList.Add("background_09");
            backgroundList.Add("background_10");
            backgroundList.Add("background_11");
            backgroundList.Add("background_12");
            backgroundList.Add("background_13");
            backgroundList.Add("background_14");
            backgroundList.Add("background_15");
            backgroundList.Add("background_16");
            backgroundList.Add("background_17");
            bgMusic1 = Content.Load<Song>("Music\\dynofog");
            bgMusic2 = Content.Load<Song>("Music\\Titel5");
            bgMusic3 = Content.Load<Song>("Music\\rennt");
            bgMusic4 = Content.Load<Song>("Music\\happy");
            bgMusicList.Add(bgMusic1);
            bgMusicList.Add(bgMusic2);
            bgMusicList.Add(bgMusic3);
            bgMusicList.Add(bgMusic4);
            // With repeating off, a finished song leaves the Playing state. Update watches for
            // that to advance through bgMusicList, wrapping to the first track after the fourth.
            MediaPlayer.IsRepeating = false;
            MediaPlayer.Play(bgMusicList[currentSong]);
            
            // Resets the game clock after the loads above, so the time spent loading is not
            // reported to the first Update as one long frame that would jump every timer.
            ScreenManager.Game.ResetElapsedTime();
            // Private batch that is disposed in UnloadContent. Draw renders through
            // ScreenManager.SpriteBatch instead.
            spriteBatch = new SpriteBatch(ScreenManager.GraphicsDevice);
            // Fresh game state with full health and level 0. This matches new_level's initial 0,
            // so the level-change block does not fire on the first frame.
            current_game = new GameInfo();
            current_game.reset_health();
            current_game.set_current_level(0);
            // Level 0 always starts on the first background; later backgrounds are loaded when the
            // level changes.
            backgroundTexture = Content.Load<Texture2D>("background_00");
            viewportRect = new Rectangle(0,0,ScreenManager.GraphicsDevice.Viewport.Width,ScreenManager.GraphicsDevice.Viewport.Height);
            titlesafeRect = new Rectangle(0,0,ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Width,ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Height);
            // Play area handed to the paddle, enemies and bullets. Its Top (180) and Bottom (690)
            // also clamp the paddle in Update.
            boundaryRect = new Rectangle(220, 180, 925, 510);
            // Trial mode gets 5 levels with their own enemy mix; the full game gets 34.
            if (Guide.IsTrialMode)
            {
                num_levels = 5;
            }
            else
            {
                num_levels = 34;
            }
            // Every slot gets a default Level before the counts below are assigned, so any field a
            // level does not set keeps Level's default.
            levels = new Level[num_levels];
            for (int i = 0; i < num_levels; i++)
            {
                levels[i] = new Level();
            }

            // Trial table. For each enemy type, every level sets how many spawn (_num) and the
            // seconds between spawn attempts (_interval), then calls reset_level only after the
            // values are in place. Levels 0 to 3 leave the ENEMY_04 fields at their defaults.
            if (Guide.IsTrialMode)
            {
                // Example: two ENEMY_00 appear here, the first once its timer passes 5 seconds and
                // the second after another 5. One ENEMY_01 comes after 3 seconds, since each type
                // has its own timer.
                levels[0].enemies_00_num = 2;
                levels[0].enemies_00_interval = 5;
                levels[0].enemies_01_num = 1;
                levels[0].enemies_01_interval = 3;
                levels[0].enemies_02_num = 0;
                levels[0].enemies_02_interval = 4;
                levels[0].enemies_03_num = 0;
                levels[0].enemies_03_interval = 3;
                levels[0].reset_level();
                levels[1].enemies_00_num = 0;
                levels[1].enemies_00_interval = 2;
                levels[1].enemies_01_num = 2;
                levels[1].enemies_01_interval = 4;
                levels[1].enemies_02_num = 1;
                levels[1].enemies_02_interval = 12;
                levels[1].enemies_03_num = 0;
                levels[1].enemies_03_interval = 1;
                levels[1].reset_level();
                levels[2].enemies_00_num = 0;
                levels[2].enemies_00_interval = 3;
                levels[2].enemies_01_num = 2;
                levels[2].enemies_01_interval = 7;
                levels[2].enemies_02_num = 1;
                levels[2].enemies_02_interval = 4;
                levels[2].enemies_03_num = 1;
                levels[2].enemies_03_interval = 1;
                levels[2].reset_level();
                levels[3].enemies_00_num = 2;
                levels[3].enemies_00_interval = 2;
                levels[3].enemies_01_num = 1;
                levels[3].enemies_01_interval = 8;
                levels[3].enemies_02_num = 2;
                levels[3].enemies_02_interval = 14;
                levels[3].enemies_03_num = 1;
                levels[3].enemies_03_interval = 1;
                levels[3].reset_level();
                levels[4].enemies_00_num = 0;
                levels[4].enemies_00_interval = 3;
                levels[4].enemies_01_num = 1;
                levels[4].enemies_01_interval = 2;
                levels[4].enemies_02_num = 3;
                levels[4].enemies_02_interval = 7;
                levels[4].enemies_03_num = 1;
                levels[4].enemies_03_interval = 15;
                // Only the last trial level assigns ENEMY_04 values.
                levels[4].enemies_04_num = 2;
                levels[4].enemies_04_interval = 5;
                levels[4].reset_level();
            }
            else
            {
                //
                // Stage 1

                levels[0].enemies_00_num = 4;
                // Full-game table, laid out like the trial one. A count of 0 means that type never
                // spawns on the level, whatever its interval, because Update spawns only while
                // created is below num.
                levels[0].enemies_00_interval = 5;
                levels[0].enemies_01_num = 0;
                levels[0].enemies_01_interval = 3;
                levels[0].enemies_02_num = 0;
                levels[0].enemies_02_interval = 4;
                levels[0].enemies_03_num = 0;
                levels[0].enemies_03_interval = 3;
                levels[0].enemies_04_num = 0;
                levels[0].enemies_04_interval = 3;
                levels[0].reset_level();

                //
                // Stage 2

                levels[1].enemies_00_num = 6;
                // With an interval of 2 and six enemies, spawn attempts come a little over every 2
                // seconds. All six can be out after about 12 seconds if pool slots are free.
                levels[1].enemies_00_interval = 2;
                levels[1].enemies_01_num = 0;
                levels[1].enemies_01_interval = 4;
                levels[1].enemies_02_num = 0;
                levels[1].enemies_02_interval = 5;
                levels[1].enemies_03_num = 0;
                levels[1].enemies_03_interval = 1;
                levels[1].reset_level();

                //
                // Stage 3

                levels[2].enemies_00_num = 5;
                levels[2].enemies_00_interval = 3;
                levels[2].enemies_01_num = 3;
                levels[2].enemies_01_interval = 7;
                levels[2].enemies_02_num = 0;
                levels[2].enemies_02_interval = 4;
                levels[2].enemies_03_num = 0;
                levels[2].enemies_03_interval = 1;
                levels[2].reset_level();

                //
                // Stage 4

                levels[3].enemies_00_num = 2;
                levels[3].enemies_00_interval = 3;
                levels[3].enemies_01_num = 6;
                levels[3].enemies_01_interval = 7;
                levels[3].enemies_02_num = 0;
                levels[3].enemies_02_interval = 4;
                levels[3].enemies_03_num = 0;
                levels[3].enemies_03_interval = 1;
                levels[3].reset_level();

                //
                // Stage 5

                levels[4].enemies_00_num = 0;
                levels[4].enemies_00_interval = 3;
                levels[4].enemies_01_num = 5;
                levels[4].enemies_01_interval = 2;
                levels[4].enemies_02_num = 2;
                levels[4].enemies_02_interval = 7;
                levels[4].enemies_03_num = 0;
                levels[4].enemies_03_interval = 1;
                levels[4].reset_level();

                //
                // Stage 6

                levels[5].enemies_00_num = 0;
                levels[5].enemies_00_interval = 3;
                levels[5].enemies_01_num = 4;
                levels[5].enemies_01_interval = 3;
                levels[5].enemies_02_num = 2;
                levels[5].enemies_02_interval = 5;
                levels[5].enemies_03_num = 0;
                levels[5].enemies_03_interval = 1;
                levels[5].reset_level();

                //
                // Stage 7

                levels[6].enemies_00_num = 0;
                levels[6].enemies_00_interval = 3;
                levels[6].enemies_01_num = 4;
                levels[6].enemies_01_interval = 7;
                levels[6].enemies_02_num = 3;
                levels[6].enemies_02_interval = 3;
                levels[6].enemies_03_num = 0;
                levels[6].enemies_03_interval = 1;
                levels[6].enemies_04_num = 0;
                levels[6].enemies_04_interval = 11;
                levels[6].reset_level();

                //
                // Stage 8

                levels[7].enemies_00_num = 1;
                levels[7].enemies_00_interval = 7;
                levels[7].enemies_01_num = 3;
                levels[7].enemies_01_interval = 3;
                levels[7].enemies_02_num = 4;
                levels[7].enemies_02_interval = 5;
                levels[7].enemies_03_num = 2;
                levels[7].enemies_03_interval = 10;
                levels[7].enemies_04_num = 0;
                levels[7].enemies_04_interval = 3;
                levels[7].reset_level();

                //
                // Stage 9

                levels[8].enemies_00_num = 1;
                levels[8].enemies_00_interval = 3;
                levels[8].enemies_01_num = 2;
                levels[8].enemies_01_interval = 7;
                levels[8].enemies_02_num = 3;
                levels[8].enemies_02_interval = 4;
                levels[8].enemies_03_num = 3;
                levels[8].enemies_03_interval = 5;
                levels[8].enemies_04_num = 0;
                levels[8].enemies_04_interval = 8;
                levels[8].reset_level();

                //
                // Stage 10 

                levels[9].enemies_00_num = 0;
                levels[9].enemies_00_interval = 1;
                levels[9].enemies_01_num = 2;
                levels[9].enemies_01_interval = 3;
                levels[9].enemies_02_num = 2;
                levels[9].enemies_02_interval = 7;
                levels[9].enemies_03_num = 2;
                levels[9].enemies_03_interval = 10;
                levels[9].enemies_04_num = 3;
                levels[9].enemies_04_interval = 9;
                levels[9].reset_level();

                //
                // Stage 11

                levels[10].enemies_00_num = 0;
                levels[10].enemies_00_interval = 3;
                levels[10].enemies_01_num = 5;
                levels[10].enemies_01_interval = 1;
                levels[10].enemies_02_num = 3;
                levels[10].enemies_02_interval = 5;
                levels[10].enemies_03_num = 3;
                levels[10].enemies_03_interval = 3;
                levels[10].reset_level();

                //
                // Stage 12

                levels[11].enemies_00_num = 5;
                levels[11].enemies_00_interval = 3;
                levels[11].enemies_01_num = 0;
                levels[11].enemies_01_interval = 1;
                levels[11].enemies_02_num = 0;
                levels[11].enemies_02_interval = 1;
                levels[11].enemies_03_num = 0;
                levels[11].enemies_03_interval = 3;
                levels[11].reset_level();

                //
                // Stage 13

                levels[12].enemies_00_num = 0;
                levels[12].enemies_00_interval = 3;
                levels[12].enemies_01_num = 2;
                levels[12].enemies_01_interval = 1;
                levels[12].enemies_02_num = 2;
                levels[12].enemies_02_interval = 5;
                levels[12].enemies_03_num = 4;
                levels[12].enemies_03_interval = 3;
                levels[12].enemies_04_num = 2;
                levels[12].enemies_04_interval = 5;
                levels[12].reset_level();

                //
                // Stage 14

                levels[13].enemies_00_num = 0;
                levels[13].enemies_00_interval = 1;
                levels[13].enemies_01_num = 0;
                levels[13].enemies_01_interval = 2;
                levels[13].enemies_02_num = 1;
                levels[13].enemies_02_interval = 3;
                levels[13].enemies_03_num = 4;
                levels[13].enemies_03_interval = 4;
                levels[13].enemies_04_num = 3;
                levels[13].enemies_04_interval = 5;
                levels[13].reset_level();

                //
                // Stage 15

                levels[14].enemies_00_num = 1;
                levels[14].enemies_00_interval = 5;
                levels[14].enemies_01_num = 2;
                levels[14].enemies_01_interval = 4;
                levels[14].enemies_02_num = 2;
                levels[14].enemies_02_interval = 3;
                levels[14].enemies_03_num = 4;
                levels[14].enemies_03_interval = 2;
                levels[14].enemies_04_num = 3;
                levels[14].enemies_04_interval = 1;
                levels[14].reset_level();

                //
                // Stage 16

                levels[15].enemies_00_num = 1;
                levels[15].enemies_00_interval = 10;
                levels[15].enemies_01_num = 0;
                levels[15].enemies_01_interval = 1;
                levels[15].enemies_02_num = 0;
                levels[15].enemies_02_interval = 5;
                levels[15].enemies_03_num = 0;
                levels[15].enemies_03_interval = 3;
                levels[15].reset_level();

                //
                // Stage 17

                levels[16].enemies_00_num = 0;
                levels[16].enemies_00_interval = 3;
                levels[16].enemies_01_num = 1;
                levels[16].enemies_01_interval = 10;
                levels[16].enemies_02_num = 0;
                levels[16].enemies_02_interval = 5;
                levels[16].enemies_03_num = 3;
                levels[16].enemies_03_interval = 3;
                levels[16].reset_level();

                //
                // Stage 18

                levels[17].enemies_00_num = 0;
                levels[17].enemies_00_interval = 3;
                levels[17].enemies_01_num = 0;
                levels[17].enemies_01_interval = 10;
                levels[17].enemies_02_num = 1;
                levels[17].enemies_02_interval = 7;
                levels[17].enemies_03_num = 0;
                levels[17].enemies_03_interval = 3;
                levels[17].enemies_04_num = 3;
                levels[17].enemies_04_interval = 5;
                levels[17].reset_level();

                //
                // Stage 19

                levels[18].enemies_00_num = 0;
                levels[18].enemies_00_interval = 3;
                levels[18].enemies_01_num = 0;
                levels[18].enemies_01_interval = 10;
                levels[18].enemies_02_num = 1;
                levels[18].enemies_02_interval = 5;
                levels[18].enemies_03_num = 1;
                levels[18].enemies_03_interval = 10;
                levels[18].reset_level();

                //
                // Stage 20

                levels[19].enemies_00_num = 2;
                levels[19].enemies_00_interval = 8;
                levels[19].enemies_01_num = 1;
                levels[19].enemies_01_interval = 9;
                levels[19].enemies_02_num = 1;
                levels[19].enemies_02_interval = 10;
                levels[19].enemies_03_num = 1;
                levels[19].enemies_03_interval = 11;
                levels[19].enemies_04_num = 2;
                levels[19].enemies_04_interval = 7;
                levels[19].reset_level();

                //
                // Stage 21

                levels[20].enemies_00_num = 0;
                levels[20].enemies_00_interval = 3;
                levels[20].enemies_01_num = 1;
                levels[20].enemies_01_interval = 10;
                levels[20].enemies_02_num = 5;
                levels[20].enemies_02_interval = 5;
                levels[20].enemies_03_num = 4;
                levels[20].enemies_03_interval = 2;
                levels[20].reset_level();

                //
                // Stage 22

                levels[21].enemies_00_num = 0;
                levels[21].enemies_00_interval = 3;
                levels[21].enemies_01_num = 3;
                levels[21].enemies_01_interval = 1;
                levels[21].enemies_02_num = 4;
                levels[21].enemies_02_interval = 4;
                levels[21].enemies_03_num = 4;
                levels[21].enemies_03_interval = 2;
                levels[21].enemies_04_num = 2;
                levels[21].enemies_04_interval = 5;
                levels[21].reset_level();

                //
                // Stage 23

                levels[22].enemies_00_num = 0;
                levels[22].enemies_00_interval = 5;
                levels[22].enemies_01_num = 0;
                levels[22].enemies_01_interval = 10;
                levels[22].enemies_02_num = 0;
                levels[22].enemies_02_interval = 5;
                levels[22].enemies_03_num = 7;
                levels[22].enemies_03_interval = 3;
                levels[22].reset_level();

                //
                // Stage 24

                levels[23].enemies_00_num = 0;
                levels[23].enemies_00_interval = 3;
                levels[23].enemies_01_num = 1;
                levels[23].enemies_01_interval = 10;
                levels[23].enemies_02_num = 1;
                levels[23].enemies_02_interval = 6;
                levels[23].enemies_03_num = 3;
                levels[23].enemies_03_interval = 8;
                levels[23].enemies_04_num = 4;
                levels[23].enemies_04_interval = 2;
                levels[23].reset_level();

                //
                // Stage 25

                levels[24].enemies_00_num = 5;
                levels[24].enemies_00_interval = 3;
                levels[24].enemies_01_num = 0;
                levels[24].enemies_01_interval = 3;
                levels[24].enemies_02_num = 2;
                levels[24].enemies_02_interval = 7;
                levels[24].enemies_03_num = 2;
                levels[24].enemies_03_interval = 5;
                levels[24].enemies_04_num = 4;
                levels[24].enemies_04_interval = 6;
                levels[24].reset_level();

                //
                // Stage 26

                levels[25].enemies_00_num = 4;
                levels[25].enemies_00_interval = 3;
                levels[25].enemies_01_num = 4;
                levels[25].enemies_01_interval = 2;
                levels[25].enemies_02_num = 4;
                levels[25].enemies_02_interval = 4;
                levels[25].enemies_03_num = 4;
                levels[25].enemies_03_interval = 3;
                levels[25].enemies_04_num = 4;
                levels[25].enemies_04_interval = 5;
                levels[25].reset_level();

                //
                // Stage 27

                levels[26].enemies_00_num = 0;
                levels[26].enemies_00_interval = 3;
                levels[26].enemies_01_num = 2;
                levels[26].enemies_01_interval = 2;
                levels[26].enemies_02_num = 5;
                levels[26].enemies_02_interval = 4;
                levels[26].enemies_03_num = 1;
                levels[26].enemies_03_interval = 3;
                levels[26].reset_level();

                //
                // Stage 28

                levels[27].enemies_00_num = 0;
                levels[27].enemies_00_interval = 3;
                levels[27].enemies_01_num = 0;
                levels[27].enemies_01_interval = 3;
                levels[27].enemies_02_num = 5;
                levels[27].enemies_02_interval = 3;
                levels[27].enemies_03_num = 5;
                levels[27].enemies_03_interval = 3;
                levels[27].reset_level();

                //
                // Stage 29

                levels[28].enemies_00_num = 0;
                levels[28].enemies_00_interval = 3;
                levels[28].enemies_01_num = 4;
                levels[28].enemies_01_interval = 2;
                levels[28].enemies_02_num = 0;
                levels[28].enemies_02_interval = 4;
                levels[28].enemies_03_num = 0;
                levels[28].enemies_03_interval = 1;
                levels[28].enemies_04_num = 5;
                levels[28].enemies_04_interval = 5;
                levels[28].reset_level();

                //
                // Stage 30

                levels[29].enemies_00_num = 0;
                levels[29].enemies_00_interval = 3;
                levels[29].enemies_01_num = 3;
                levels[29].enemies_01_interval = 3;
                levels[29].enemies_02_num = 3;
                levels[29].enemies_02_interval = 3;
                levels[29].enemies_03_num = 3;
                levels[29].enemies_03_interval = 3;
                levels[29].enemies_04_num = 3;
                levels[29].enemies_04_interval = 3;
                levels[29].reset_level();

                //
                // Stage 31

                levels[30].enemies_00_num = 10;
                // Ten ENEMY_00 on one level equals the pool's ten ENEMY_00 slots, so every slot of
                // that type can be in use at once.
                levels[30].enemies_00_interval = 2;
                levels[30].enemies_01_num = 0;
                levels[30].enemies_01_interval = 7;
                levels[30].enemies_02_num = 0;
                levels[30].enemies_02_interval = 4;
                levels[30].enemies_03_num = 0;
                levels[30].enemies_03_interval = 3;
                levels[30].reset_level();

                //
                // Stage 32

                levels[31].enemies_00_num = 0;
                levels[31].enemies_00_interval = 3;
                levels[31].enemies_01_num = 0;
                levels[31].enemies_01_interval = 7;
                levels[31].enemies_02_num = 5;
                levels[31].enemies_02_interval = 4;
                levels[31].enemies_03_num = 6;
                levels[31].enemies_03_interval = 5;
                levels[31].enemies_04_num = 8;
                levels[31].enemies_04_interval = 6;
                levels[31].reset_level();

                //
                // Stage 33

                levels[32].enemies_00_num = 1;
                // One of each type on independent timers from the level start. ENEMY_00 appears
                // after about 1 second, then ENEMY_01 at 10, ENEMY_03 at 15, ENEMY_02 at 20 and
                // ENEMY_04 at 25.
                levels[32].enemies_00_interval = 1;
                levels[32].enemies_01_num = 1;
                levels[32].enemies_01_interval = 10;
                levels[32].enemies_02_num = 1;
                levels[32].enemies_02_interval = 20;
                levels[32].enemies_03_num = 1;
                levels[32].enemies_03_interval = 15;
                levels[32].enemies_04_num = 1;
                levels[32].enemies_04_interval = 25;
                levels[32].reset_level();

                //
                // Stage 34

                levels[33].enemies_00_num = 10;
                // The final stage asks for ten of every type, which is the whole 50-slot pool. A
                // type with all ten slots alive cannot spawn more until one of them exits.
                levels[33].enemies_00_interval = 3;
                levels[33].enemies_01_num = 10;
                levels[33].enemies_01_interval = 2;
                levels[33].enemies_02_num = 10;
                levels[33].enemies_02_interval = 4;
                levels[33].enemies_03_num = 10;
                levels[33].enemies_03_interval = 5;
                levels[33].enemies_04_num = 10;
                levels[33].enemies_04_interval = 6;
                levels[33].reset_level();
            }

            // Sounds are loaded before the pools below, which take them as constructor arguments.
            sound_bullet_01 = Content.Load<SoundEffect>("Sounds\\sound_bullet_01");
            sound_bounce = Content.Load<SoundEffect>("Sounds\\sound_bounce");
            sound_paddle_hit = Content.Load<SoundEffect>("Sounds\\sound_paddle_hit");
            sound_bullet_02 = Content.Load<SoundEffect>("Sounds\\sound_bullet_02");
            sound_bullet_01_hit = Content.Load<SoundEffect>("Sounds\\sound_bullet_01_hit");
            sound_bounce_buzzer_01 = Content.Load<SoundEffect>("Sounds\\sound_bounce_buzzer_01");
            // The paddle's pixels are read once into TextureData, sized to the full sprite.
            // IntersectPixels indexes that array with the width of collisionRect, so collisionRect
            // keeps the sprite's full width and height.
            playerPaddle = new PlayerObject(Content.Load<Texture2D>("Sprites\\paddle"), viewportRect, boundaryRect);
            playerPaddle.destinationRect = new Rectangle(0, 0, playerPaddle.sprite.Width, playerPaddle.sprite.Height);
            healthbar = new GameObject(Content.Load<Texture2D>("Sprites\\healthbar"), viewportRect, boundaryRect);
            healthbar.destinationRect = new Rectangle(0, 0, healthbar.sprite.Width, healthbar.sprite.Height);
            healthbar.position = new Vector2(healthbar.viewRect.X + 200, healthbar.viewRect.Y + 50);
            healthStatus = new StatusTextObject(new Vector2(viewportRect.Width / 2, healthbar.position.Y));
            levelDrawPoint = new Vector2(viewportRect.Width - 320, 90);
            scoreStatus = new StatusTextObject(new Vector2(viewportRect.Width / 2, scoreDrawPoint.Y));
            penaltyStatus = new StatusTextObject(new Vector2((viewportRect.Width / 2) - (275), healthbar.position.Y + 34));
            multiplierDrawPoint = new Vector2((viewportRect.Width / 2), 90);
            playerPaddle.position = playerPosition;
            playerPaddle.TextureData = new Color[playerPaddle.sprite.Width * playerPaddle.sprite.Height];
            playerPaddle.sprite.GetData(playerPaddle.TextureData);
            // Collision rectangle starts at the paddle position. Update moves it with the clamped
            // position every frame.
            playerPaddle.collisionRect = new Rectangle((int)playerPaddle.position.X, (int)playerPaddle.position.Y, playerPaddle.sprite.Width, playerPaddle.sprite.Height);
            // Enemy pool layout: slots 0–9 are ENEMY_00, 10–19 ENEMY_01, 20–29 ENEMY_02, 30–39
            // ENEMY_03 and 40–49 ENEMY_04. The spawn loops in Update search by type, so at most
            // ten of a type are alive at once.
            enemies = new Enemy_Object[50];
            for (int i = 0; i < 50; i++)
            {
                if (i < 10)
                {
                    // Each ten-slot range shares one type, texture and stat argument list.
                    // ENEMY_00 and ENEMY_01 use the same texture, and all types start in ATTACK_NO
                    // with MOVE_BOUNCE.
                    enemies[i] = new Enemy_Object(Content.Load<Texture2D>("Sprites\\enemy_01"), viewportRect, sound_bounce, sound_paddle_hit, sound_bounce_buzzer_01, ENEMYTYPE.ENEMY_00, 999, 5, 5, 1, 0.01f, 0.09f, 8.0f, 7.0f, 5, 1000, -25, 50, 20, ATTACKSTATE.ATTACK_NO, MOVETYPE.MOVE_BOUNCE, boundaryRect);
                }
                if (i >= 10 && i < 20)
                {
                    enemies[i] = new Enemy_Object(Content.Load<Texture2D>("Sprites\\enemy_01"), viewportRect, sound_bounce, sound_paddle_hit, sound_bounce_buzzer_01, ENEMYTYPE.ENEMY_01, 2, 8, 8, 2, 0.01f, 0.09f, 8.5f, 7.5f, 5, 1000, -50, 100, 20, ATTACKSTATE.ATTACK_NO, MOVETYPE.MOVE_BOUNCE, boundaryRect);
                }
                if (i >= 20 && i < 30)
                {
                    enemies[i] = new Enemy_Object(Content.Load<Texture2D>("Sprites\\enemy_02"), viewportRect, sound_bounce, sound_paddle_hit, sound_bounce_buzzer_01, ENEMYTYPE.ENEMY_02, 2, 5, 5, 5, 0.01f, 0.09f, 8.0f, 7.0f, 5, 250, -75, 200, 20, ATTACKSTATE.ATTACK_NO, MOVETYPE.MOVE_BOUNCE, boundaryRect);
                }
                if (i >= 30 && i < 40)
                {
                    enemies[i] = new Enemy_Object(Content.Load<Texture2D>("Sprites\\enemy_03"), viewportRect, sound_bounce, sound_paddle_hit, sound_bounce_buzzer_01, ENEMYTYPE.ENEMY_03, 2, 8, 8, 5, 0.01f, 0.09f, 8.0f, 7.0f, 40, 15, -100, 500, 20, ATTACKSTATE.ATTACK_NO, MOVETYPE.MOVE_BOUNCE, boundaryRect);
                }
                if (i >= 40 && i < 50)
                {
                    enemies[i] = new Enemy_Object(Content.Load<Texture2D>("Sprites\\enemy_04"), viewportRect, sound_bounce, sound_paddle_hit, sound_bounce_buzzer_01, ENEMYTYPE.ENEMY_04, 3, 7, 7, 5, 0.01f, 0.09f, 8.0f, 7.0f, 15, 150, -100, 500, 20, ATTACKSTATE.ATTACK_NO, MOVETYPE.MOVE_BOUNCE, boundaryRect);
                }
                // The collision rectangle starts empty. Update places and sizes it from the
                // enemy's position before every collision test.
                enemies[i].destinationRect = new Rectangle(0, 0, enemies[i].spriteWidth, enemies[i].spriteHeight);
                enemies[i].collisionRect = new Rectangle(0, 0, 0, 0);
                enemies[i].TextureData = new Color[enemies[i].spriteWidth * enemies[i].spriteHeight];
                // Copies the spriteWidth × spriteHeight block at the sprite's top-left into
                // TextureData. The array length and the element count passed must both equal that
                // product, or GetData throws.
                enemies[i].sprite.GetData(0,enemies[i].destinationRect,enemies[i].TextureData,0,(enemies[i].spriteWidth*enemies[i].spriteHeight));
            }
            // The bullet pools follow the enemy pattern. Each slot gets its texture and sounds, an
            // empty collision rectangle, and its own copy of the sprite's pixel data for
            // IntersectPixels.
            bullets_01 = new Bullet_01Object[maxBullets_01];
            for (int i = 0; i < maxBullets_01; i++)
            {
                bullets_01[i] = new Bullet_01Object(Content.Load<Texture2D>("Sprites\\bullet_01"), viewportRect, boundaryRect, sound_bullet_01, sound_bullet_01_hit);
                bullets_01[i].destinationRect = new Rectangle(0, 0, bullets_01[i].spriteWidth, bullets_01[i].spriteHeight);
                bullets_01[i].collisionRect = new Rectangle(0, 0, 0, 0);
                bullets_01[i].TextureData = new Color[bullets_01[i].spriteWidth * bullets_01[i].spriteHeight];
                bullets_01[i].sprite.GetData(0, bullets_01[i].destinationRect, bullets_01[i].TextureData, 0, (bullets_01[i].spriteWidth * bullets_01[i].spriteHeight));
            }
            bullets_02 = new Bullet_02Object[maxBullets_02];
            for (int i = 0; i < maxBullets_02; i++)
            {
                bullets_02[i] = new Bullet_02Object(Content.Load<Texture2D>("Sprites\\bullet_02"), viewportRect, boundaryRect, sound_bullet_02, sound_bullet_01_hit);
                bullets_02[i].destinationRect = new Rectangle(0, 0, bullets_02[i].spriteWidth, bullets_02[i].spriteHeight);
                bullets_02[i].collisionRect = new Rectangle(0, 0, 0, 0);
                bullets_02[i].TextureData = new Color[bullets_02[i].spriteWidth * bullets_02[i].spriteHeight];
                bullets_02[i].sprite.GetData(0, bullets_02[i].destinationRect, bullets_02[i].TextureData, 0, (bullets_02[i].spriteWidth * bullets_02[i].spriteHeight));
            }
            bullets_03 = new Bullet_03Object[maxBullets_03];
            for (int i = 0; i < maxBullets_03; i++)
            {
                bullets_03[i] = new Bullet_03Object(Content.Load<Texture2D>("Sprites\\bullet_03"), viewportRect, boundaryRect, sound_bullet_01, sound_bullet_01_hit);
                bullets_03[i].destinationRect = new Rectangle(0, 0, bullets_03[i].spriteWidth, bullets_03[i].spriteHeight);
                bullets_03[i].collisionRect = new Rectangle(0, 0, 0, 0);
                bullets_03[i].TextureData = new Color[bullets_03[i].spriteWidth * bullets_03[i].spriteHeight];
                bullets_03[i].sprite.GetData(0, bullets_03[i].destinationRect, bullets_03[i].TextureData, 0, (bullets_03[i].spriteWidth * bullets_03[i].spriteHeight));
            }
            bullets_04 = new Bullet_04Object[maxBullets_04];
            for (int i = 0; i < maxBullets_04; i++)
            {
                // Bullet_04 slots reuse the bullet_01 texture and sounds.
                bullets_04[i] = new Bullet_04Object(Content.Load<Texture2D>("Sprites\\bullet_01"), viewportRect, boundaryRect, sound_bullet_01, sound_bullet_01_hit);
                bullets_04[i].destinationRect = new Rectangle(0, 0, bullets_04[i].spriteWidth, bullets_04[i].spriteHeight);
                bullets_04[i].collisionRect = new Rectangle(0, 0, 0, 0);
                bullets_04[i].TextureData = new Color[bullets_04[i].spriteWidth * bullets_04[i].spriteHeight];
                bullets_04[i].sprite.GetData(0, bullets_04[i].destinationRect, bullets_04[i].TextureData, 0, (bullets_04[i].spriteWidth * bullets_04[i].spriteHeight));
            }
            // Hit markers need no content; they only hold a position and an alive flag.
            hits_01 = new Hit_01Object[10];
            for (int i = 0; i < 10; i++)
            {
                hits_01[i] = new Hit_01Object();
            }
            // Loads the same font asset as gameFont again into font, which Update and Draw both
            // use.
            font = Content.Load<SpriteFont>("Fonts\\rotbFont");
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through Content, then the batch created in LoadContent.
            Content.Unload();
            spriteBatch.Dispose();
        }
        

        #endregion

        #region Update and Draw

        /// <summary>
        /// Same playlist step that Update runs, in event-handler form. When the player is not
        /// Playing and no change is pending, it moves to the next index, wrapping past the end
        /// (with four songs, 3 goes to 0), and starts that song. The latch clears only once Playing
        /// is observed.
        /// </summary>
        private void ChangeBgMusic(object sender, EventArgs e)
        {
            if (MediaPlayer.State != MediaState.Playing && !songChanged)
            {
                songChanged = true;
                currentSong++;
                if (currentSong > bgMusicList.Count - 1)
                {
                    currentSong = 0;
                }
                MediaPlayer.Play(bgMusicList[currentSong]);
            }

            if (MediaPlayer.State == MediaState.Playing)
            {
                songChanged = false;
            }
        }



        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            
            // elapsedMenuTime advances on every Update, even while another screen covers this one.
            // All other timers below advance only while the screen is active.
            elapsedMenuTime += gameTime.ElapsedGameTime.Milliseconds / 1000.0f;

            if (IsActive)
            {
                // Milliseconds is the millisecond part of the frame's TimeSpan, so dividing by
                // 1000.0f gives float seconds. A 16 ms frame adds 0.016.
                elapsedEnemy01Time += gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                elapsedEnemy00Time += gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                elapsedEnemy02Time += gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                elapsedEnemy03Time += gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                elapsedEnemy04Time += gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                // These four timers add raw milliseconds, so their thresholds below (15 and 100)
                // are in milliseconds.
                elapsedBuzzerTime += gameTime.ElapsedGameTime.Milliseconds;
                elapsedHealthStatusTime += gameTime.ElapsedGameTime.Milliseconds;
                elapsedScoreStatusTime += gameTime.ElapsedGameTime.Milliseconds;
                elapsedPenaltyStatusTime += gameTime.ElapsedGameTime.Milliseconds;

                // Playlist step: when the song has ended and no change is pending, advance with
                // wrap-around and play. The latch prevents a second skip while MediaPlayer has not
                // yet reported Playing.
                if (MediaPlayer.State != MediaState.Playing && !songChanged)
                {
                    songChanged = true;
                    currentSong++;
                    if(currentSong > bgMusicList.Count - 1)
                    {
                        currentSong = 0;
                    }
                    MediaPlayer.Play(bgMusicList[currentSong]);
                }

                if (MediaPlayer.State == MediaState.Playing)
                {
                    songChanged = false;
                }

                // Health at or below zero ends the game. GameOver clears the pools and pushes the
                // game-over screen, but the rest of this Update still runs.
                if (current_game.get_current_health() <= 0)
                {
                    GameOver();
                }

                // Once 15 ms or more have built up, the damage popup rises 1 pixel and hides after
                // passing the top of the screen. The timer resets only while the popup is alive,
                // so the first step after it reappears comes at once.
                if (elapsedHealthStatusTime >= 15)
                {
                    if (healthStatus.alive)
                    {
                        elapsedHealthStatusTime = 0;
                        healthStatus.currentPosition.Y -= 1;
                        if (healthStatus.currentPosition.Y < 0)
                        {
                            healthStatus.hide();
                        }
                    }
                }
                // The score popup slides left 15 px per step. It hides once its X falls below the
                // score label's X plus the measured width of the score digits plus 100. With X at
                // 170 and digits 60 wide, it hides below 330.
                if (elapsedScoreStatusTime >= 15)
                {
                    if (scoreStatus.alive)
                    {
                        elapsedScoreStatusTime = 0;
                        scoreStatus.currentPosition.X -= 15;
                        if(scoreStatus.currentPosition.X < (scoreDrawPoint.X + font.MeasureString(current_game.get_current_score().ToString()).X + 100))
                        {
                            scoreStatus.hide();
                        }
                    }
                }
                // The penalty popup, created 275 px left of the screen centre, slides right 10 px
                // per step and hides once it passes the centre.
                if (elapsedPenaltyStatusTime >= 15)
                {
                    if (penaltyStatus.alive)
                    {
                        elapsedPenaltyStatusTime = 0;
                        penaltyStatus.currentPosition.X += 10;
                        if (penaltyStatus.currentPosition.X > viewportRect.Width / 2)
                        {
                            penaltyStatus.hide();
                        }
                    }
                }

                //
                // Progress if enemies all gone for this level.

                if (levels[current_game.current_level].enemies_left == 0)
                {
                    // The level is cleared when enemies_left reaches 0, so the next level is
                    // proposed. While enemies remain, new_level keeps its last value and no change
                    // happens.
                    new_level = current_game.current_level + 1;
                    // In trial mode, finishing the last of the 5 trial levels ends the game
                    // instead of wrapping. The level stays as it is, so the level-change block
                    // below does not run, and health is forced to 0, so GameOver also fires on
                    // the following frames.
                    if (Guide.IsTrialMode && new_level > num_levels - 1)
                    {
                        current_game.set_current_health(0);
                        new_level = current_game.current_level;
                        GameOver();
                    }
                    else if(new_level > num_levels - 1 || levels[new_level] == null)
                    {
                        // Past the last full-game level, or on an empty slot, play wraps to level
                        // 0.
                        new_level = 0;
                    }
                }
                
                // Level-change block. It runs once per change because current_level is set to
                // new_level inside it. The finished level is reset before current_level moves, so
                // its counters are fresh if play wraps back to it.
                if (current_game.current_level != new_level)
                {
                    levels[current_game.current_level].reset_level();
                    elapsedEnemy00Time = 0;
                    elapsedEnemy01Time = 0;
                    elapsedEnemy02Time = 0;
                    elapsedEnemy03Time = 0;
                    elapsedEnemy04Time = 0;
                    elapsedBuzzerTime = 0;
                    current_game.set_current_level(new_level);
                    current_game.reset_multiplier();
                    foreach (Enemy_Object o in enemies)
                    {
                        o.kill();
                    }
                    // Pushes the between-level screen, built from the current game state, on top
                    // of this one.
                    ScreenManager.AddScreen(new LevelNextScreen(current_game), ControllingPlayer);
                    // The cast binds before the doubling, so a bonus percentage of 37.5 becomes
                    // 37, then 74. It is read before add_bonus runs and floored at 0. Health is
                    // capped at starting_health: with a start of 100, health 40 and bonus 74,
                    // health becomes 100, not 114.
                    int bonus = (int)current_game.get_bonus_percentage() * 2;
                    current_game.add_bonus();
                    if (bonus < 0)
                    {
                        bonus = 0;
                    }
                    if (bonus + current_game.get_current_health() > current_game.starting_health)
                    {
                        current_game.set_current_health(current_game.starting_health);
                    }
                    else
                    {
                        current_game.set_current_health(current_game.get_current_health() + bonus);
                    }
                    // Sets the bar straight to the new health ratio here, because the per-frame
                    // adjustment below only ever shrinks the bar.
                    if (healthbar.width_scale != ((float)current_game.get_current_health() / (float)current_game.get_starting_health()))
                    {
                        healthbar.width_scale = ((float)current_game.get_current_health() / (float)current_game.get_starting_health());
                    }
                    // The background changes every two levels. Levels 1 and 2 use index 1, levels
                    // 3 and 4 use index 2, and level 33 uses 17, the last of the 18 names. The
                    // loop below wraps any index past the end of the list.
                    if (current_game.get_current_level() > 0)
                    {
                        backgroundIndex = (int)Math.Ceiling(current_game.get_current_level() / 2.0);
                    }
                    else
                    {
                        backgroundIndex = 0;
                    }
                    while (backgroundIndex >= backgroundList.Count)
                    {
                        backgroundIndex -= backgroundList.Count;
                    }
                    backgroundTexture = Content.Load<Texture2D>(backgroundList[backgroundIndex]);
                }

                // Frame time in seconds for the particle updates. Hit markers placed during the
                // previous frame are burst before this frame's bullet tests run.
                float time = (float)gameTime.ElapsedGameTime.TotalSeconds;
                UpdateExplosions(time);
                UpdateMissleTrails(time);

                // Keeps the paddle inside the play area: Y stays between 180 and 690 − 64 = 626.
                // HandleInput moves the paddle without limits, so this clamp bounds it, and the
                // collision rectangle follows the clamped position.
                playerPaddle.position.Y = MathHelper.Clamp(playerPaddle.position.Y, boundaryRect.Top, boundaryRect.Bottom - 64);
                playerPaddle.collisionRect.X = (int)playerPaddle.position.X;
                playerPaddle.collisionRect.Y = (int)playerPaddle.position.Y;
                // Source rectangle for the paddle's current frame within its sprite.
                playerPaddle.texturesourceRect = new Rectangle(playerPaddle.currentFrame * (playerPaddle.sprite.Width / 1), 0, playerPaddle.spriteWidth / 1, playerPaddle.sprite.Height);
                // Restores the normal background 100 ms after a wall hit turned it red; the hit
                // zeroes elapsedBuzzerTime.
                if (background_tint == Color.Red && elapsedBuzzerTime > 100)
                {
                    background_tint = Color.White;
                    elapsedBuzzerTime = 0;
                }
                // Shrinks the health bar by 0.005 of full width per frame while it is wider than
                // health allows. Going from 1.0 to 0.8 takes 40 frames, so damage animates instead
                // of snapping.
                if (healthbar.width_scale > (float)(current_game.get_current_health()) / (float)current_game.get_starting_health())
                {
                    healthbar.width_scale -= 0.005f;
                }
                // Spawn rule for each type. Once the type's timer passes the level's interval and
                // fewer than enemies_NN_num have been created, the timer is zeroed and the first
                // dead pool slot of that type is revived. If all ten slots are alive, nothing
                // spawns and created is not counted, so the attempt repeats after another
                // interval.
                if (elapsedEnemy00Time > levels[current_game.get_current_level()].enemies_00_interval && levels[current_game.get_current_level()].enemies_00_created < levels[current_game.get_current_level()].enemies_00_num)
                {
                    elapsedEnemy00Time = 0;
                    foreach (Enemy_Object enemy in enemies)
                    {
                        if (!enemy.alive && enemy.enemy_type == ENEMYTYPE.ENEMY_00)
                        {
                            enemy.create();
                            enemy.alive = true;
                            levels[current_game.get_current_level()].enemies_00_created++;
                            break;
                        }
                    }
                }
                // Same spawn rule for ENEMY_01.
                if (elapsedEnemy01Time > levels[current_game.get_current_level()].enemies_01_interval && levels[current_game.get_current_level()].enemies_01_created < levels[current_game.get_current_level()].enemies_01_num)
                {
                    elapsedEnemy01Time = 0;
                    foreach (Enemy_Object enemy in enemies)
                    {
                        if (!enemy.alive && enemy.enemy_type == ENEMYTYPE.ENEMY_01)
                        {
                            enemy.create();
                            enemy.alive = true;
                            levels[current_game.get_current_level()].enemies_01_created++;
                            break;
                        }
                    }
                }
                // Same spawn rule for ENEMY_02.
                if (elapsedEnemy02Time > levels[current_game.get_current_level()].enemies_02_interval && levels[current_game.get_current_level()].enemies_02_created < levels[current_game.get_current_level()].enemies_02_num)
                {
                    elapsedEnemy02Time = 0;
                    foreach (Enemy_Object enemy in enemies)
                    {
                        if (!enemy.alive && (enemy.enemy_type == ENEMYTYPE.ENEMY_02))
                        {
                            enemy.create();
                            enemy.alive = true;
                            levels[current_game.get_current_level()].enemies_02_created++;
                            break;
                        }
                    }
                }
                // Same spawn rule for ENEMY_03.
                if (elapsedEnemy03Time > levels[current_game.get_current_level()].enemies_03_interval && levels[current_game.get_current_level()].enemies_03_created < levels[current_game.get_current_level()].enemies_03_num)
                {
                    elapsedEnemy03Time = 0;
                    foreach (Enemy_Object enemy in enemies)
                    {
                        if (!enemy.alive && (enemy.enemy_type == ENEMYTYPE.ENEMY_03))
                        {
                            enemy.create();
                            enemy.alive = true;
                            levels[current_game.get_current_level()].enemies_03_created++;
                            break;
                        }
                    }
                }
                // Same spawn rule for ENEMY_04.
                if (elapsedEnemy04Time > levels[current_game.get_current_level()].enemies_04_interval && levels[current_game.get_current_level()].enemies_04_created < levels[current_game.get_current_level()].enemies_04_num)
                {
                    elapsedEnemy04Time = 0;
                    foreach (Enemy_Object enemy in enemies)
                    {
                        if (!enemy.alive && (enemy.enemy_type == ENEMYTYPE.ENEMY_04))
                        {
                            enemy.create();
                            enemy.alive = true;
                            levels[current_game.get_current_level()].enemies_04_created++;
                            break;
                        }
                    }
                }
                // For each live enemy, in order: fire if it asked to, set its animation frame,
                // switch its movement after enough hits, retire it after its shot limit, start its
                // exit when out of hit points, then test it against the paddle and move it.
                foreach (Enemy_Object enemy in enemies)
                {
                    if (enemy.alive)
                    {
                        // An enemy in ATTACK_YES takes the first free bullet from its type's pool.
                        // attack_state, bullet_elapsed_time and shots_fired change only when a
                        // bullet is found, so a full pool defers the shot to a later frame.
                        // ENEMY_00 matches none of the branches.
                        if (enemy.attack_state == ATTACKSTATE.ATTACK_YES)
                        {
                            if (enemy.enemy_type == ENEMYTYPE.ENEMY_01)
                            {
                                foreach (Bullet_01Object bullet in bullets_01)
                                {
                                    if (!bullet.alive)
                                    {
                                        bullet.alive = true;
                                        bullet.rotation = enemy.rotation;
                                        // The bullet starts at the enemy's position, facing the
                                        // enemy's rotation.
                                        bullet.position = enemy.position;
                                        bullet.texturesourceRect = new Rectangle(bullet.currentFrame * (bullet.sprite.Width), 0, (bullet.sprite.Width), bullet.sprite.Height);
                                        bullet.sfxinstance_bulletshoot.Play();
                                        enemy.attack_state = ATTACKSTATE.ATTACK_NO;
                                        enemy.bullet_elapsed_time = 0;
                                        enemy.shots_fired++;
                                        break;
                                    }
                                }
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_02)
                            {
                                foreach (Bullet_02Object bullet in bullets_02)
                                {
                                    if (!bullet.alive)
                                    {
                                        bullet.alive = true;
                                        bullet.rotation = enemy.rotation;
                                        bullet.position = enemy.position;
                                        // The bullet's direction is the unit vector of the enemy's
                                        // rotation; a rotation of π gives (-1, 0), straight left.
                                        bullet.velocity.X = (float)Math.Cos(bullet.rotation);
                                        bullet.velocity.Y = (float)Math.Sin(bullet.rotation);
                                        bullet.texturesourceRect = new Rectangle(bullet.currentFrame * (bullet.sprite.Width), 0, bullet.sprite.Width, bullet.sprite.Height);
                                        bullet.sfxinstance_bulletshoot.Play();
                                        enemy.attack_state = ATTACKSTATE.ATTACK_NO;
                                        enemy.bullet_elapsed_time = 0;
                                        enemy.shots_fired++;
                                        break;
                                    }
                                }
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_03)
                            {
                                foreach (Bullet_03Object bullet in bullets_03)
                                {
                                    if (!bullet.alive)
                                    {
                                        bullet.alive = true;
                                        bullet.rotation = enemy.rotation;
                                        bullet.position = enemy.position;
                                        bullet.texturesourceRect = new Rectangle(bullet.currentFrame * (bullet.sprite.Width), 0, bullet.sprite.Width, bullet.sprite.Height);
                                        bullet.position.X -= 3; // Fudge it to the enemy ball front.
                                        // ENEMY_03 fires without playing a shot sound.
                                        enemy.attack_state = ATTACKSTATE.ATTACK_NO;
                                        enemy.bullet_elapsed_time = 0;
                                        enemy.shots_fired++;
                                        break;
                                    }
                                }
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_04)
                            {
                                foreach (Bullet_04Object bullet in bullets_04)
                                {
                                    if (!bullet.alive)
                                    {
                                        bullet.alive = true;
                                        // Random heading between 140° and 220°, centred on 180°,
                                        // so the bullet always travels left with up to 40° of
                                        // vertical spread. For example, 200° gives a velocity of
                                        // about (-0.94, -0.34).
                                        bullet.rotation = RevengeoftheBallGame.RandomBetween(MathHelper.ToRadians(140), MathHelper.ToRadians(220));
                                        bullet.velocity.X = (float)Math.Cos(bullet.rotation);
                                        bullet.velocity.Y = (float)Math.Sin(bullet.rotation);
                                        bullet.position = enemy.position;
                                        bullet.texturesourceRect = new Rectangle(bullet.currentFrame * (bullet.sprite.Width), 0, bullet.sprite.Width, bullet.sprite.Height);
                                        bullet.sfxinstance_bulletshoot.Play();
                                        enemy.attack_state = ATTACKSTATE.ATTACK_NO;
                                        enemy.bullet_elapsed_time = 0;
                                        enemy.shots_fired++;
                                        break;
                                    }
                                }
                            }
                        }
                        // Picks the current frame from a horizontal strip, where each frame is
                        // sprite.Width / frameCount wide. In a 256-wide strip of 4 frames, frame 2
                        // starts at x = 128 and is 64 wide.
                        enemy.texturesourceRect = new Rectangle(enemy.currentFrame * (enemy.sprite.Width / enemy.frameCount), 0, (enemy.sprite.Width / enemy.frameCount), enemy.sprite.Height);
                        // Uses an exact match on the hit count, and times_hit is zeroed
                        // afterwards, so the switch happens again each time the threshold is
                        // reached. ENEMY_00 has no branch, so for it only the counter resets.
                        if (enemy.times_hit == enemy.change_threshold)
                        {
                            if (enemy.enemy_type == ENEMYTYPE.ENEMY_01)
                            {
                                enemy.move_state = MOVETYPE.MOVE_TRACKVERT;
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_02)
                            {
                                enemy.move_state = MOVETYPE.MOVE_TRACKROTATE;
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_03)
                            {
                                enemy.move_state = MOVETYPE.MOVE_STOP;
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_04)
                            {
                                enemy.move_state = MOVETYPE.MOVE_TRACKSPIN;
                            }
                            enemy.times_hit = 0;
                        }
                        // Once an enemy has fired max_shots bullets, its reset is called.
                        if (enemy.shots_fired >= enemy.max_shots)
                        {
                            enemy.reset();
                        }
                        // Starts the exit once when hit points run out. The MOVE_EXIT check keeps
                        // the dead counter from being bumped again on later frames while the enemy
                        // leaves.
                        if (enemy.hit_points <= 0 && enemy.alive && enemy.move_state != MOVETYPE.MOVE_EXIT)
                        {
                            enemy.move_state = MOVETYPE.MOVE_EXIT;
                            if (enemy.enemy_type == ENEMYTYPE.ENEMY_00)
                            {
                                levels[current_game.get_current_level()].enemies_00_dead++;
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_01)
                            {
                                levels[current_game.get_current_level()].enemies_01_dead++;
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_02)
                            {
                                levels[current_game.get_current_level()].enemies_02_dead++;
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_03)
                            {
                                levels[current_game.get_current_level()].enemies_03_dead++;
                            }
                            else if (enemy.enemy_type == ENEMYTYPE.ENEMY_04)
                            {
                                levels[current_game.get_current_level()].enemies_04_dead++;
                            }
                        }
                        // The collision box sits 20 px left of the enemy position and is one frame
                        // wide and the full sprite high. IntersectPixels indexes TextureData with
                        // this width, so the pixel data must be laid out at the same width.
                        enemy.collisionRect.X = (int)enemy.position.X - 20;
                        enemy.collisionRect.Y = (int)enemy.position.Y;
                        enemy.collisionRect.Width = (enemy.sprite.Width / enemy.frameCount);
                        enemy.collisionRect.Height = enemy.sprite.Height;
                        // Only enemies moving left can hit the paddle. Reversing X right away
                        // makes the next frame's test fail even if pixels still overlap, so one
                        // contact counts once.
                        if (enemy.velocity.X < 0 && IntersectPixels(enemy.collisionRect, enemy.TextureData, playerPaddle.collisionRect, playerPaddle.TextureData))
                        {
                            // Rebound from the hit offset: the Y velocity is offset × 0.1, clamped
                            // to ±3. An enemy 20 px below the paddle's top gets 2; at 50 px it
                            // gets 5, clamped to 3; at 10 px above it gets -1.
                            hit_position = (enemy.collisionRect.Y - playerPaddle.collisionRect.Y);
                            enemy.velocity.X = enemy.velocity.X * -1;
                            enemy_y = MathHelper.Clamp(hit_position * maxEnemyHeight, -3, 3);
                            enemy.velocity.Y = enemy_y;
                            enemy.add_damage(1);
                            current_game.update_score(enemy.point_value);
                            current_game.add_success();
                            // The popup shows the point value times the multiplier as it stands
                            // before increase_multiplier below. With 100 points and a multiplier
                            // of 2, it shows 200.
                            adjusted_enemy_points = enemy.point_value * current_game.get_multiplier();
                            scoreStatus.alive = true;
                            scoreStatus.show(adjusted_enemy_points.ToString());
                            current_game.add_bounce();
                            current_game.increase_multiplier();
                            enemy.sfxinstance_paddlehit.Play();
                        }
                        // Moves the enemy toward or relative to the paddle using this frame's
                        // milliseconds.
                        enemy.move(playerPaddle.position, gameTime.ElapsedGameTime.Milliseconds);
                    }   
                } 
                // Second pass, after every enemy has moved. Exiting enemies past the right edge
                // are retired, and wall hits reported during movement are handled.
                foreach (Enemy_Object enemy in enemies)
                {
                    if (enemy.alive)
                    {
                        // An enemy counts toward clearing the level only when it leaves past the
                        // view's right edge during its exit, not when its hit points reach zero.
                        if (enemy.move_state == MOVETYPE.MOVE_EXIT && enemy.position.X > enemy.viewRect.Right)
                        {
                            enemy.alive = false;
                            enemy.kill();
                            levels[current_game.get_current_level()].enemies_left--;
                        }
                        // The alive check skips an enemy retired just above. The flag is cleared
                        // first, so each wall hit is applied once.
                        if (enemy.alive && enemy.player_wall_hit)
                        {
                            enemy.player_wall_hit = false;
                            enemy.sfxinstance_wallhit.Play();
                            healthStatus.alive = true;
                            RevengeoftheBallGame.vibratepad.AddForce(vibrationWall, ControllingPlayer.Value);
                            // The penalty shown uses the multiplier before reset_multiplier below.
                            // A score_penalty of -25 with a multiplier of 3 shows -75.
                            adjusted_penalty = enemy.score_penalty * current_game.get_multiplier();
                            healthStatus.show(enemy.damage_power.ToString());
                            penaltyStatus.show(adjusted_penalty.ToString());
                            background_tint = Color.Red;
                            current_game.add_miss();
                            current_game.add_bounce();
                            elapsedBuzzerTime = 0;
                            // The wall hit costs the enemy's damage_power in health, changes the
                            // score by score_penalty, and drops the multiplier back.
                            current_game.damage_player(enemy.damage_power);
                            current_game.update_score(enemy.score_penalty);
                            current_game.reset_multiplier();
                        }
                    }
                }
                // Bullet_01 pass. The collision box sits 28 px left of the bullet position. A hit
                // frees the bullet, vibrates the pad, damages the player, shows the damage, plays
                // the hit sound and claims a hit marker. If all ten markers are busy, no burst
                // appears.
                foreach (Bullet_01Object bullet in bullets_01)
                {
                    if (bullet.alive)
                    {
                        bullet.collisionRect.X = (int)bullet.position.X - 28;
                        bullet.collisionRect.Y = (int)bullet.position.Y;
                        bullet.collisionRect.Width = bullet.sprite.Width;
                        bullet.collisionRect.Height = bullet.sprite.Height;
                        if (IntersectPixels(bullet.collisionRect, bullet.TextureData, playerPaddle.collisionRect, playerPaddle.TextureData))
                        {
                            bullet.alive = false;
                            RevengeoftheBallGame.vibratepad.AddForce(bullet.vibrationHit, ControllingPlayer.Value);
                            current_game.damage_player(bullet.damage_power);
                            healthStatus.show(bullet.damage_power.ToString());
                            bullet.sfxinstance_bullethit.Play();
                            foreach (Hit_01Object o in hits_01)
                            {
                                if (!o.alive)
                                {
                                    o.alive = true;
                                    o.position = bullet.position;
                                    // The marker is stored 32 px up and left of the bullet.
                                    // UpdateExplosions adds the same 32 back, so the burst centres
                                    // on the bullet's position.
                                    o.position.X -= 32;
                                    o.position.Y -= 32;
                                    break;
                                }
                            }
                        }
                        // move still runs on the frame the bullet was freed.
                        bullet.move();
                    }
                }
                foreach (Bullet_02Object bullet in bullets_02)
                {
                    if (bullet.alive)
                    {
                        // Bullet_02 boxes are built from the bullet's centre: the top-left is
                        // position minus center, and the size is the sprite's.
                        Rectangle rectangleA = new Rectangle((int)bullet.position.X - (int)bullet.center.X, (int)bullet.position.Y - (int)bullet.center.Y, bullet.spriteWidth, bullet.spriteHeight);
                        if (IntersectPixels(rectangleA, bullet.TextureData, playerPaddle.collisionRect, playerPaddle.TextureData))
                        {
                            bullet.alive = false;
                            RevengeoftheBallGame.vibratepad.AddForce(bullet.vibrationHit, ControllingPlayer.Value);
                            current_game.damage_player(bullet.damage_power);
                            healthStatus.show(bullet.damage_power.ToString());
                            bullet.sfxinstance_bullethit.Play();
                            foreach (Hit_01Object o in hits_01)
                            {
                                if (!o.alive)
                                {
                                    o.alive = true;
                                    o.position = bullet.position;
                                    o.position.X -= 32;
                                    o.position.Y -= 32;
                                    break;
                                }
                            }
                        }
                        bullet.move();
                    }
                }
                // Bullet_03 pass. The box sits 44 px left of the position, and a hit places no
                // marker, so it shows no burst.
                foreach (Bullet_03Object bullet in bullets_03)
                {
                    if (bullet.alive)
                    {
                        bullet.collisionRect.X = (int)bullet.position.X - 44;
                        bullet.collisionRect.Y = (int)bullet.position.Y;
                        bullet.collisionRect.Width = bullet.sprite.Width;
                        bullet.collisionRect.Height = bullet.sprite.Height;
                        if (IntersectPixels(bullet.collisionRect, bullet.TextureData, playerPaddle.collisionRect, playerPaddle.TextureData))
                        {
                            bullet.alive = false;
                            RevengeoftheBallGame.vibratepad.AddForce(bullet.vibrationHit, ControllingPlayer.Value);
                            current_game.damage_player(bullet.damage_power);
                            healthStatus.show(bullet.damage_power.ToString());
                            bullet.sfxinstance_bullethit.Play();
                        }
                        bullet.move();
                    }
                }
                // Bullet_04 pass, with a centre-based box like Bullet_02 and a hit marker on
                // contact.
                foreach (Bullet_04Object bullet in bullets_04)
                {
                    if (bullet.alive)
                    {
                        Rectangle rectangleA = new Rectangle((int)bullet.position.X - (int)bullet.center.X, (int)bullet.position.Y - (int)bullet.center.Y, bullet.spriteWidth, bullet.spriteHeight);
                        if (IntersectPixels(rectangleA, bullet.TextureData, playerPaddle.collisionRect, playerPaddle.TextureData))
                        {
                            bullet.alive = false;
                            RevengeoftheBallGame.vibratepad.AddForce(bullet.vibrationHit, ControllingPlayer.Value);
                            current_game.damage_player(bullet.damage_power);
                            healthStatus.show(bullet.damage_power.ToString());
                            bullet.sfxinstance_bullethit.Play();
                            foreach (Hit_01Object o in hits_01)
                            {
                                if (!o.alive)
                                {
                                    o.alive = true;
                                    o.position = bullet.position;
                                    o.position.X -= 32;
                                    o.position.Y -= 32;
                                    break;
                                }
                            }
                        }
                        bullet.move();
                    }
                }
            }
           
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

           
        }
        /// <summary>
        /// MISSILE TRAIL PARTICLE UPDATE
        /// </summary>
        /// <param name="dt"> elapsed game time in seconds</param>
        void UpdateMissleTrails(float dt)
        {
            // Loop through and update the bullet_01s
            foreach (Bullet_01Object bullet in bullets_01)
            {
                // Every frame, each live Bullet_01 and Bullet_04 adds trail particles at its
                // position. Bullet_02 and Bullet_03 get no trail.
                if (bullet.alive)
                {
                    // since the bullet_01s have traveled some distance, lets
                    // add some particles to make a trail.
                    RevengeoftheBallGame.missileTrail.AddParticles(bullet.position);
                }
            }
            foreach (Bullet_04Object bullet in bullets_04)
            {
                if (bullet.alive)
                {
                    RevengeoftheBallGame.missileTrail.AddParticles(bullet.position);
                }
            }
        }
       
        /// <summary>
        /// EXPLOSION PARTICLE UPDATE
        /// </summary>
        /// <param name="dt"> elapsed game time in seconds</param>
        void UpdateExplosions(float dt)
        {
            // Undoes the 32-pixel offset applied when a marker is placed, so explosion and smoke
            // centre on where the bullet hit. The marker is freed after a single burst.
            int half_hit_size = 32;
            foreach (Hit_01Object hit in hits_01)
            {
                if (hit.alive)
                {
                    RevengeoftheBallGame.explosion.AddParticles(new Vector2(hit.position.X + half_hit_size, hit.position.Y + half_hit_size));
                    RevengeoftheBallGame.smoke.AddParticles(new Vector2(hit.position.X + half_hit_size, hit.position.Y + half_hit_size));
                    hit.alive = false;
                }
            }
        }
        /// <summary>
        /// Pixel-perfect overlap test. It scans the intersection of the two rectangles and returns
        /// true at the first point where both textures are non-transparent. If the rectangles do
        /// not overlap, top ≥ bottom or left ≥ right and the loops run zero times. Each array must
        /// hold Width × Height pixels in row-major order for its rectangle.
        /// </summary>
        static bool IntersectPixels(Rectangle rectangleA, Color[] dataA,Rectangle rectangleB, Color[] dataB)
        {
            // Find the bounds of the rectangle intersection.
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            // Check every point within the intersection bounds.
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Get the color of both pixels at this point.
                    Color colorA = dataA[(x - rectangleA.Left) + (y - rectangleA.Top) * rectangleA.Width];
                    // Converts screen coordinates to array indices. With A at (100,50) and 10
                    // wide, and B at (105,55) and 20 wide, point (107,57) reads A[7 + 7×10] =
                    // A[77] and B[2 + 2×20] = B[42].
                    Color colorB = dataB[(x - rectangleB.Left) + (y - rectangleB.Top) * rectangleB.Width];

                    // If both pixels are not completely transparent,
                    if (colorA.A != 0 && colorB.A != 0)
                    {
                        // then an intersection has been found.
                        return true;
                    }
                }
            }

            // No intersection found.
            return false;
        }
        

        protected void ExitGame()
        {
        }
        /// <summary>
        /// Ends the session: resets every level, kills all enemies, empties the health bar and
        /// frees all bullets, then records the score and pushes the game-over screen.
        /// </summary>
        protected void GameOver()
        {
            foreach (Level level in levels)
            {
                level.reset_level();
            }
            foreach (Enemy_Object o in enemies)
            {
                o.kill();
            }
            healthbar.width_scale = 0;
            foreach(Bullet_01Object o in bullets_01)
            {
                o.alive = false;
            }
            foreach (Bullet_02Object o in bullets_02)
            {
                o.alive = false;
            }
            foreach (Bullet_03Object o in bullets_03)
            {
                o.alive = false;
            }
            foreach (Bullet_04Object o in bullets_04)
            {
                o.alive = false;
            }

            // Submits the score only on the first call, while the state is not yet GAMEOVER, and
            // never in trial mode. The state change below keeps repeated calls on later frames
            // from submitting again.
            if (current_game.get_game_state() != GAMESTATE.GAMEOVER && !Guide.IsTrialMode)
            {
                HighscoreComponent.Global.SetNewScore((PlayerIndex)ControllingPlayer, current_game.get_current_score(), "");
            }
            current_game.change_game_state(GAMESTATE.GAMEOVER);
            ScreenManager.AddScreen(new GameOverScreen(current_game), ControllingPlayer);
        }
        /// <summary>
        /// Handle input at the start of each frame for all frame implementations.
        /// </summary>
        /// <param name="input">The input state to process.</param>
        public override void HandleInput(InputState input)
        {
            // Rejects a null input state before any lookup.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;
            // Reads the pad of the controlling player only; other pads are ignored.
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pausing pushes the pause menu over this screen, and no paddle movement is applied on
            // that input.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                this.ScreenManager.AddScreen(new PauseMenuScreen(), this.ControllingPlayer);
            }
            else
            {
                Vector2 leftThumbstick = gamePadState.ThumbSticks.Left;
                Vector2 rightThumbstick = gamePadState.ThumbSticks.Right;
                // Screen Y grows downward, so D-pad Up adds -15 and Down subtracts -15, moving 15
                // px per call either way.
                if (gamePadState.DPad.Up == ButtonState.Pressed)
                {
                    playerPaddle.position.Y += -15;
                }
                if (gamePadState.DPad.Down == ButtonState.Pressed)
                {
                    playerPaddle.position.Y -= -15;
                }
                // Stick Y is positive when pushed up, so it is negated to move the paddle up. Full
                // deflection moves 15 px per call, and the two sticks add, so up to 30. The clamp
                // in Update bounds the result.
                playerPaddle.position.Y += leftThumbstick.Y * 15 * -1;
                playerPaddle.position.Y += rightThumbstick.Y * 15 * -1;
            }
        }
        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clears the target before anything is drawn.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // Background stretched over the whole viewport with the current tint, red for 100 ms
            // after a wall hit.
            spriteBatch.Draw(backgroundTexture, viewportRect, background_tint);
            playerPaddle.draw(spriteBatch);
            // Later draws appear on top, so the order is paddle, then Bullet_01, Bullet_03,
            // Bullet_02 and Bullet_04, then enemies.
            foreach (Bullet_01Object o in bullets_01)
            {
                if (o.alive)
                {
                    o.draw(spriteBatch);
                }
            }
            foreach (Bullet_03Object o in bullets_03)
            {
                if (o.alive)
                {
                    o.draw(spriteBatch);
                }
            }
            foreach (Bullet_02Object o in bullets_02)
            {
                if (o.alive)
                {
                    o.draw(spriteBatch);
                }
            }
            foreach (Bullet_04Object o in bullets_04)
            {
                if (o.alive)
                {
                    o.draw(spriteBatch);
                }
            }
            foreach (Enemy_Object o in enemies)
            {
                if (o.alive)
                {
                    o.draw(spriteBatch);
                }
            }

            // Each HUD string is drawn twice: first in black, 2 px up and left, then in colour at
            // the true point, giving a drop shadow.
            spriteBatch.DrawString(font, "Level: " + current_game.get_display_level().ToString(), new Vector2(levelDrawPoint.X - 2, levelDrawPoint.Y - 2), Color.Black);
            spriteBatch.DrawString(font, "Level: " + current_game.get_display_level().ToString(), levelDrawPoint, Color.Red);

            spriteBatch.DrawString(font, "x" + current_game.get_multiplier().ToString(), new Vector2(multiplierDrawPoint.X - 2, multiplierDrawPoint.Y - 2), Color.Black);
            spriteBatch.DrawString(font, "x" + current_game.get_multiplier().ToString(), multiplierDrawPoint, Color.White);

            // Health bar drawn at full height and scaled horizontally by width_scale. At 0.5 it
            // shows the left half of the sprite's width.
            spriteBatch.Draw(healthbar.sprite, healthbar.position, null, Color.White, 0, Vector2.Zero, new Vector2(healthbar.width_scale, 1), SpriteEffects.None, 0);
            
            spriteBatch.DrawString(font, "Score: " + current_game.get_current_score().ToString(), new Vector2(scoreDrawPoint.X - 2, scoreDrawPoint.Y - 2), Color.Black);
            spriteBatch.DrawString(font, "Score: " + current_game.get_current_score().ToString(), scoreDrawPoint, Color.Green);

            // Popups are drawn only after a text has been set and while alive; damage gets a
            // leading minus sign.
            if (healthStatus.status != null && healthStatus.alive)
            {
                spriteBatch.DrawString(font, "-" + healthStatus.status, healthStatus.currentPosition, Color.Red);
            }

            if (scoreStatus.status != null && scoreStatus.alive)
            {
                spriteBatch.DrawString(font, scoreStatus.status, scoreStatus.currentPosition, Color.Green);
            }

            if (penaltyStatus.status != null && penaltyStatus.alive)
            {
                spriteBatch.DrawString(font, penaltyStatus.status, penaltyStatus.currentPosition, Color.Red);
            }

            // Centres the trial banner horizontally using the measured text width, on the health
            // bar's row, with the same shadow technique.
            if (Guide.IsTrialMode)
            {
                spriteBatch.DrawString(font, "TRIAL MODE!", new Vector2((viewportRect.Width / 2) - (font.MeasureString("TRIAL MODE!").X / 2) - 2, healthbar.position.Y - 2), Color.Black);
                spriteBatch.DrawString(font, "TRIAL MODE! ", new Vector2((viewportRect.Width / 2) - (font.MeasureString("TRIAL MODE!").X / 2), healthbar.position.Y), Color.Yellow);
            }
            
            spriteBatch.End();

            base.Draw(gameTime);

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
        #endregion
    }
}

/*
 * Plays a live GameplayScreen for pad one on the shared game and checks its rules: bounces and
 * wall hits, enemies leaving and spawning, level completion, game over in trial and full modes,
 * pausing and paddle control. Each test pushes the screen onto the empty stack that Reset leaves.
 * It then uses reflection to place enemies or set counters before stepping frames.
 */
using System;
using System.Collections.Generic;
using HighscoreComponent;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace RevengeoftheBall.Tests
{
    [Collection("Game")]
    public class GameplayTests
    {
        readonly GameFixture game;
        GameplayScreen play;
        GameInfo info;

        /// <summary>
        /// xUnit makes a new instance per test, so each test starts on an empty stack, in trial
        /// mode, with nobody signed in.
        /// </summary>
        public GameplayTests(GameFixture game)
        {
            this.game = game;
            game.Reset();
        }

        void StartGame()
        {
            Guide.ShowSignIn(1, false);
            game.Manager.AddScreen(new GameplayScreen(), PlayerIndex.One);
            game.Step();
            play = game.Screen<GameplayScreen>();
            info = GameFixture.Get<GameInfo>(play, "current_game");
        }

        Enemy_Object Enemy(int index, Vector2 position, Vector2 velocity)
        {
            // Takes that slot of the screen's private enemy pool and forces it alive at a chosen
            // place and speed, which stages a collision without waiting for spawns.
            Enemy_Object enemy = GameFixture.Get<Enemy_Object[]>(play, "enemies")[index];
            enemy.alive = true;
            enemy.position = position;
            enemy.velocity = velocity;
            return enemy;
        }

        Level CurrentLevel()
        {
            return GameFixture.Get<Level[]>(play, "levels")[info.current_level];
        }

        [Fact]
        public void ABallBouncedOffThePaddleScoresPointsTimesTheMultiplierAndRaisesIt()
        {
            StartGame();
            // Raises the multiplier once, so the hit scores 2 times point_value and the raise it
            // causes reaches 3.
            info.increase_multiplier();
            // The paddle is held at the top of the play area, (225, 180), 32x64.
            Enemy_Object enemy = Enemy(0, new Vector2(250, 190), new Vector2(-5, 0));

            // x 250, and 245 after one step of -5, both lie in the paddle's x range of 225 to 257,
            // so the hit falls in this frame.
            game.Step();

            Assert.Equal(2 * enemy.point_value, info.get_current_score());
            Assert.Equal(3, info.get_multiplier());
            Assert.True(enemy.velocity.X > 0);
            Assert.Equal(enemy.starting_hit_points - 1, enemy.hit_points);
        }

        [Fact]
        public void ABallReachingTheWallCostsHealthAndPointsAndResetsTheMultiplier()
        {
            StartGame();
            info.increase_multiplier();
            // x 150 lies left of the paddle at 225 and the ball moves further left, so it meets
            // the wall and not the paddle.
            Enemy_Object enemy = Enemy(0, new Vector2(150, 400), new Vector2(-5, 0));

            game.Step();

            Assert.Equal(info.starting_health - enemy.damage_power, info.get_current_health());
            // The penalty is scaled by the multiplier of 2 before the multiplier resets to 1.
            Assert.Equal(2 * enemy.score_penalty, info.get_current_score());
            Assert.Equal(1, info.get_multiplier());
            Assert.False(enemy.player_wall_hit);
        }

        [Fact]
        public void AnEnemyWithoutHitPointsLeavesAndCountsOffTheLevel()
        {
            StartGame();
            int left = CurrentLevel().enemies_left;
            // With no hit points and moving right 8 a frame from x 1270, it passes 1278 and then
            // 1286, beyond the 1280-wide screen, within the three frames.
            Enemy_Object enemy = Enemy(0, new Vector2(1270, 400), new Vector2(8, 0));
            enemy.hit_points = 0;

            game.Step(3);

            Assert.False(enemy.alive);
            Assert.Equal(1, CurrentLevel().enemies_00_dead);
            Assert.Equal(left - 1, CurrentLevel().enemies_left);
        }

        [Fact]
        public void EnemiesSpawnPerTheLevelsCountsAndIntervals()
        {
            StartGame();
            // Trial level 1: two ENEMY_00 every 5 s, one ENEMY_01 every 3 s. A 60 Hz frame counts
            // as 16 ms.
            game.Step(60 * 3 + 10);
            // 190 frames of 16 ms are 3.04 s: past the 3 s ENEMY_01 interval but short of the
            // first 5 s ENEMY_00 one.
            Assert.Equal(0, CurrentLevel().enemies_00_created);
            Assert.Equal(1, CurrentLevel().enemies_01_created);

            // 910 frames in all make 14.56 s, which is past 10 s, so both ENEMY_00 are made while
            // ENEMY_01 stays at its single one.
            game.Step(60 * 12);
            Assert.Equal(2, CurrentLevel().enemies_00_created);
            Assert.Equal(1, CurrentLevel().enemies_01_created);
        }

        [Fact]
        public void ClearingALevelShowsLevelCompleteRechargesCappedAndMovesOn()
        {
            StartGame();
            // One success in one bounce is a 100% rate, worth the 1000 bonus expected below.
            info.add_success();
            info.add_bounce();
            info.damage_player(5);
            int score = info.get_current_score();
            CurrentLevel().enemies_left = 0;

            game.Step();

            Assert.IsType<LevelNextScreen>(game.Manager.GetScreens()[^1]);
            Assert.Equal(1, info.get_current_level());
            Assert.Equal(info.starting_health, info.get_current_health());
            Assert.Equal(score + 1000, info.get_current_score());
            Assert.Equal(1, GameFixture.Get<int>(play, "backgroundIndex"));
        }

        [Fact]
        public void HealthAtZeroEndsTheTrialGameWithoutSubmittingTheScore()
        {
            StartGame();
            // Reset left trial mode on, so this game over must not reach the high-score table.
            info.set_current_health(0);

            game.Step();

            Assert.IsType<GameOverScreen>(game.Manager.GetScreens()[^1]);
            Assert.Equal(GAMESTATE.GAMEOVER, info.get_game_state());
            Assert.Equal(0, Global.GetHighscores(new Highscore[50]));
        }

        [Fact]
        public void GameOverInTheFullGameSubmitsTheScoreToTheHighScoreTable()
        {
            Guide.SimulateTrialMode = false;
            StartGame();
            info.update_score(150);
            info.set_current_health(0);

            game.Step(3);

            HighScoreScreen scores = new HighScoreScreen();
            game.Manager.AddScreen(scores, PlayerIndex.One);
            game.Step();
            // getHighscores is private, so it is called by reflection; the row carries the
            // gamertag that ShowSignIn gives pad one, Player plus 1.
            List<string> rows = (List<string>)typeof(HighScoreScreen)
                .GetMethod("getHighscores", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(scores, new object[] { true });
            Assert.Equal(new List<string> { "Player1 - 150" }, rows);
        }

        [Fact]
        public void FinishingTheLastTrialLevelEndsTheGame()
        {
            StartGame();
            // Index 4 is the fifth level, the last one the trial allows.
            info.set_current_level(4);
            CurrentLevel().enemies_left = 0;

            game.Step();

            Assert.IsType<GameOverScreen>(game.Manager.GetScreens()[^1]);
            Assert.Equal(GAMESTATE.GAMEOVER, info.get_game_state());
            Assert.Equal(0, info.get_current_health());
        }

        [Fact]
        public void EscapePausesDimmingTheMusicAndQuitAsksThenReturnsToTheMainMenu()
        {
            StartGame();
            game.Step(100);

            GameFixture.Press(play, Keys.Escape);
            PauseMenuScreen pause = game.Screen<PauseMenuScreen>();
            // Pausing drops the music to 0.1 at once, before any frame runs.
            Assert.Equal(0.1f, MediaPlayer.Volume);
            game.Step(40);
            Assert.False(play.IsActive);

            // Down moves from Resume to the quit entry, and Enter on it opens the confirmation.
            GameFixture.Press(pause, Keys.Down, Keys.Enter);
            MessageBoxScreen confirm = game.Screen<MessageBoxScreen>();
            game.Step();
            GameFixture.Press(confirm, Keys.Enter);
            game.Step(60);

            Assert.Equal(new List<Type> { typeof(BackgroundScreen), typeof(MainMenuScreen) }, game.ScreenTypes());
        }

        [Fact]
        public void ResumeRestoresTheMusic()
        {
            StartGame();
            game.Step(100);
            GameFixture.Press(play, Keys.Escape);
            PauseMenuScreen pause = game.Screen<PauseMenuScreen>();
            game.Step(40);

            // Enter on the first entry, Resume, closes the pause menu, and the 40 frames let it
            // finish.
            GameFixture.Press(pause, Keys.Enter);
            game.Step(40);

            Assert.Equal(1.0f, MediaPlayer.Volume);
            Assert.Equal(new List<Type> { typeof(GameplayScreen) }, game.ScreenTypes());
        }

        [Fact]
        public void UnpluggingThePadPauses()
        {
            StartGame();
            InputState input = new InputState();
            // Pad one counted as connected last frame while its current state is the default,
            // disconnected one, which is how an unplugged pad looks.
            input.GamePadWasConnected[0] = true;

            play.HandleInput(input);

            Assert.Contains(typeof(PauseMenuScreen), game.ScreenTypes());
        }

        [Fact]
        public void DPadAndBothThumbsticksMoveThePaddleInsideThePlayArea()
        {
            StartGame();
            PlayerObject paddle = GameFixture.Get<PlayerObject>(play, "playerPaddle");
            game.Step();
            InputState input = new InputState();
            // Both sticks at Y -1, which is down in XNA's stick axes, plus D-pad down: three
            // downward inputs.
            input.CurrentGamePadStates[0] = new GamePadState(new Vector2(0, -1), new Vector2(0, -1), 0, 0, Buttons.DPadDown);

            play.HandleInput(input);
            // Each input moves the paddle 15 from y 180: 180 + 45 = 225.
            Assert.Equal(180 + 15 + 15 + 15, paddle.position.Y);

            for (int i = 0; i < 20; i++)
                play.HandleInput(input);
            game.Step();
            // Twenty more calls would take it far below; the play area spans y 180 to 690, so the
            // 64-high paddle stops at 690 - 64 = 626.
            Assert.Equal(510 + 180 - 64, paddle.position.Y);
        }

        [Fact]
        public void EnemiesChangeBehaviourAfterTheirThresholdAndFireTheirBullets()
        {
            StartGame();
            // Slots 10 and 20 get their change_threshold in hits, so 100 frames should switch
            // their movement and start both kinds of bullet.
            Enemy_Object enemy01 = Enemy(10, new Vector2(1100, 400), Vector2.Zero);
            Enemy_Object enemy02 = Enemy(20, new Vector2(1100, 300), Vector2.Zero);
            enemy01.times_hit = enemy01.change_threshold;
            enemy02.times_hit = enemy02.change_threshold;

            game.Step(100);

            Assert.Equal(MOVETYPE.MOVE_TRACKVERT, enemy01.move_state);
            Assert.Equal(MOVETYPE.MOVE_TRACKROTATE, enemy02.move_state);
            Assert.Contains(GameFixture.Get<Bullet_01Object[]>(play, "bullets_01"), b => b.alive);
            Assert.Contains(GameFixture.Get<Bullet_02Object[]>(play, "bullets_02"), b => b.alive);
        }
    }
}

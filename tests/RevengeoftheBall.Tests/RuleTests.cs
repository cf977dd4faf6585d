/*
 * Checks rules that can be tried without the screen stack: the success bonus, enemy tracking and
 * firing, a wall bounce, high-score scrolling, explosion particles and sound slots. Objects are
 * built directly with content from the shared game's loader; only the high-score test goes through
 * the manager.
 */
using System.Linq;
using HighscoreComponent;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RevengeoftheBall.Tests
{
    [Collection("Game")]
    public class RuleTests
    {
        readonly GameFixture game;

        public RuleTests(GameFixture game)
        {
            this.game = game;
            game.Reset();
        }

        [Fact]
        public void SuccessRateIsZeroWithoutBouncesAndTheBonusStartsTheNextLevelAfresh()
        {
            GameInfo info = new GameInfo();
            Assert.Equal(0, info.get_bonus_percentage());
            Assert.Equal(0, info.get_bonus_amount());

            info.add_success(); info.add_bounce();
            info.add_success(); info.add_bounce();
            info.add_success(); info.add_bounce();
            info.add_miss(); info.add_bounce();
            // Three successes in four bounces: 3 / 4 = 75%.
            Assert.Equal(75, info.get_bonus_percentage());

            info.add_bonus();
            // 75% gives 750, and the counts start over, so the rate is back to 0.
            Assert.Equal(750, info.get_current_score());
            Assert.Equal(0, info.get_bonus_percentage());
        }

        [Fact]
        public void ParkedEnemiesTrackThePaddleAnimateAndThenAskToFire()
        {
            Texture2D strip = game.Game.Content.Load<Texture2D>("Sprites\\enemy_02");
            SoundEffect sound = game.Game.Content.Load<SoundEffect>("Sounds\\sound_bounce");
            Rectangle bounds = new Rectangle(220, 180, 925, 510);
            // An ENEMY_04 moving by MOVE_TRACKSPIN inside the play area, 220 to 1145 across and
            // 180 to 690 down.
            Enemy_Object enemy = new Enemy_Object(strip, new Rectangle(0, 0, 1280, 720), sound, sound, sound,
                ENEMYTYPE.ENEMY_04, 3, 7, 7, 5, 0.01f, 0.09f, 8.0f, 7.0f, 15, 150, -100, 500, 20,
                ATTACKSTATE.ATTACK_NO, MOVETYPE.MOVE_TRACKSPIN, bounds);
            enemy.position = new Vector2(1100, 300);

            bool fired = false;
            int lowestFrameAfterLast = 99;
            for (int i = 0; i < 200; i++)
            {
                // 200 steps of 16 ms toward a paddle kept at (225, 400), noting any attack and,
                // from step 101 on, the lowest animation frame.
                enemy.move(new Vector2(225, 400), 16);
                fired |= enemy.attack_state == ATTACKSTATE.ATTACK_YES;
                if (i > 100)
                    lowestFrameAfterLast = System.Math.Min(lowestFrameAfterLast, enemy.currentFrame);
            }

            // x stays at 1100 while y settles within 2 of 400 - 32 = 368.
            Assert.Equal(1100, enemy.position.X);
            Assert.InRange(enemy.position.Y, 400 - 32 - 2, 400 - 32 + 2);
            Assert.True(fired);
            Assert.Equal(14, lowestFrameAfterLast);
        }

        [Fact]
        public void AnEnemyFromTheShortConstructorBouncesOffTheWallWithItsSound()
        {
            Enemy_Object enemy = new Enemy_Object(game.Game.Content.Load<Texture2D>("Sprites\\enemy_01"), new Rectangle(0, 0, 1280, 720),
                game.Game.Content.Load<SoundEffect>("Sounds\\sound_bounce"), new Rectangle(220, 180, 925, 510));
            // x 1200 is already past the right edge, 220 + 925 = 1145, and still moving right.
            enemy.position = new Vector2(1200, 300);
            enemy.velocity = new Vector2(5, 0);

            enemy.move(Vector2.Zero, 16);

            // One move leaves it at 1145 - 32 - 5 = 1108.
            Assert.Equal(new Vector2(1145 - 32 - 5, 300), enemy.position);
        }

        [Fact]
        public void HighScoresScrollTenRowsWithTheRightStickAndSwitchingTablesResetsIt()
        {
            Guide.ShowSignIn(1, false);
            // Fifteen scores from 0 to 1400; with ten rows shown, the first row can go down to 15
            // - 10 = 5.
            for (int i = 0; i < 15; i++)
                Global.SetNewScore(PlayerIndex.One, i * 100, "");
            HighScoreScreen screen = new HighScoreScreen();
            game.Manager.AddScreen(screen, PlayerIndex.One);
            game.Step(40);

            InputState stickDown = new InputState();
            stickDown.CurrentGamePadStates[0] = new GamePadState(Vector2.Zero, new Vector2(0, -1), 0, 0, new Buttons[0]);
            // A row at the most every 100 ms.
            for (int i = 0; i < 10; i++)
            {
                screen.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(100)), false, false);
                screen.HandleInput(stickDown);
            }
            // Ten 100 ms steps would allow ten rows, but the start stops at 5.
            Assert.Equal(5, GameFixture.Get<int>(screen, "score_start"));

            // Down and Enter switch to the global table, and the start returns to row 0.
            GameFixture.Press(screen, Keys.Down, Keys.Enter);

            Assert.Equal(0, GameFixture.Get<int>(screen, "score_start"));
            Assert.Equal("Global High Scores", GameFixture.Get<string>(screen, "menuTitle"));
        }

        [Fact]
        public void AnExplosionSendsOutParticlesThatLiveTheirLifetime()
        {
            ParticleSystem explosion = RevengeoftheBallGame.explosion;
            // Each particle's Active property is read by reflection from the system's private
            // particles array.
            object[] particles = GameFixture.Get<System.Array>(explosion, "particles").Cast<object>().ToArray();
            int Active() => particles.Count(p => (bool)p.GetType().GetProperty("Active").GetValue(p));
            // Particles still alive from earlier tests are counted first, so only the new ones are
            // measured.
            int before = Active();

            explosion.AddParticles(new Vector2(400, 300));
            Assert.InRange(Active() - before, 20, 25);

            explosion.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(1.1)));
            // After 1.1 s none are left, new or old.
            Assert.Equal(0, Active());
        }

        [Fact]
        public void ASoundPlaysOnAFreeSlotOnly()
        {
            // Two slots: the first two plays take them, and the third finds none free while they
            // still play.
            SFXInstance sfx = new SFXInstance(game.Game.Content.Load<SoundEffect>("Sounds\\DORSANEX_sound"), 2);

            Assert.True(sfx.Play());
            Assert.True(sfx.Play());
            Assert.False(sfx.Play());
        }
    }
}

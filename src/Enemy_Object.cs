/*
 * Enemy state and per-frame AI. Each move call gets the player position and elapsed time, then
 * acts on move_state: wandering enemies bounce inside boundRect, while tracking and stopping
 * enemies that reach the right strip of the play area halt, step their animation up to the last
 * frame and, once a timed shot gate opens, set attack_state to ATTACK_YES. move only ever raises
 * attack_state; it goes back to ATTACK_NO only in reset and create, and shots_fired is only zeroed
 * in this class, never counted up. add_damage lowers hit points, kill restores them, and create
 * respawns at the right edge.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RevengeoftheBall
{
    class Enemy_Object : GameObject
    {
        protected int sprite_offset = 32; // Used to center enemy sprite if enemy isn't at edge on the screen

        public ENEMYTYPE enemy_type;
        public int times_hit; // Number of times enemy has been hit, used with change threshold for behaviors.
        public int starting_hit_points;
        public int change_threshold; // The number of times the enemy has to be hit until it changes behaviors.
        /// <summary>
        /// Lowered by add_damage with no floor, so it can go below zero; kill puts it back to
        /// starting_hit_points.
        /// </summary>
        public int hit_points;
        public MOVETYPE move_state;
        public int damage_power;
        /// <summary>
        /// Upper limit of the random spawn height that create picks, starting from 1.
        /// </summary>
        public float max_height;
        public float min_height;
        /// <summary>
        /// Together with min_speed, bounds the random velocity that reset and create assign.
        /// </summary>
        public float max_speed; //max speed of enemy.
        public float min_speed;
        public ATTACKSTATE attack_state;
        public int shots_fired;
        public int max_shots; // Max shots per cycle per object.
        /// <summary>
        /// Time added up only while in an attack branch; a shot is allowed once it exceeds
        /// bullet_frequency, after which it restarts at 0.
        /// </summary>
        public float bullet_elapsed_time;
        public int bullet_frequency;
        /// <summary>
        /// Set when a bouncing enemy reaches the left edge; this class never sets it back to false.
        /// </summary>
        public bool player_wall_hit;
        public double target_angle;
        public int animation_cycle;
        /// <summary>
        /// Played on right, top and bottom bounces in the bounce and exit modes.
        /// </summary>
        SFXInstance sfxinstance_bounce;
        public SFXInstance sfxinstance_paddlehit;
        public SFXInstance sfxinstance_wallhit;
        public int score_penalty;

        /// <summary>
        /// Only the base setup and the bounce sound run here, so enemy stats, frame size and the
        /// other sound instances keep their defaults.
        /// </summary>
        public Enemy_Object(Texture2D loadedTexture, Rectangle viewportRect, SoundEffect sound_bounce, Rectangle boundaryRect)
            : base(loadedTexture, viewportRect, boundaryRect)
        {
            sfxinstance_bounce = new SFXInstance(sound_bounce, 20);
        }

        //This is used to intialize variables rather than use the constructors.
        public Enemy_Object(Texture2D loadedTexture, Rectangle viewportRect, 
            SoundEffect c_sfx_bounce, SoundEffect c_sfx_paddlehit, SoundEffect c_sfx_wallhit, 
            ENEMYTYPE c_enemy_type, int c_change_threshold, int c_starting_hit_points, int c_hit_points, int c_damage_power, 
            float c_max_height, float c_min_height, float c_max_speed, float c_min_speed, int c_max_shots, 
            int c_bullet_frequency, int c_score_penalty,
            int c_point_value, int c_framecount, 
            ATTACKSTATE c_attack_state, MOVETYPE c_move_state,
            Rectangle boundaryRect)
            : base(loadedTexture, viewportRect, boundaryRect)
        {
            enemy_type = c_enemy_type;
            change_threshold = c_change_threshold;
            starting_hit_points = c_starting_hit_points;
            hit_points = c_hit_points;
            damage_power = c_damage_power;
            max_height = c_max_height;
            min_height = c_min_height;
            max_speed = c_max_speed;
            min_speed = c_min_speed;
            max_shots = c_max_shots;
            bullet_frequency = c_bullet_frequency;
            score_penalty = c_score_penalty;
            point_value = c_point_value;
            frameCount = c_framecount;
            // Frames are read as equal-width columns of one strip: a 1024-pixel-wide texture with
            // 16 frames gives 64-pixel frames. A frame count of 0 makes this integer division
            // throw.
            spriteWidth = sprite.Width / frameCount;
            spriteHeight = sprite.Height;
            rotation = 0;
            attack_state = c_attack_state;
            move_state = c_move_state;

            sfxinstance_bounce = new SFXInstance(c_sfx_bounce, 20);
            sfxinstance_wallhit = new SFXInstance(c_sfx_wallhit, 20);
            sfxinstance_paddlehit = new SFXInstance(c_sfx_paddlehit, 20);
            boundRect = boundaryRect;
            // New origin to do the rotations at object center (so side to side and up and down motions are smooth).
            center = new Vector2(spriteWidth / 2, spriteHeight / 2);
        }

        /// <summary>
        /// Each call counts one hit whatever the amount, even 0, so times_hit and hit_points change
        /// independently.
        /// </summary>
        public void add_damage(int damage_amount)
        {
            times_hit++;
            hit_points -= damage_amount;
        }

        /*This method has every AI behavior defined for every object type using the enums then
         * moves it based on attack and move states.*/
        public void move(Vector2 playerposition, float gameTime)
        {
            //Movement that bounces the object around the space until the attack function is called.
            if (move_state == MOVETYPE.MOVE_BOUNCE)
            {
                // While bouncing, the animation runs backward one frame per interval until frame
                // 0, unwinding any attack frames left over from earlier.
                timer += gameTime;
                if (timer > interval)
                {
                    if (currentFrame > 0)
                    {
                        currentFrame--;
                    }
                    timer = 0;
                }
                // Each edge clamps position and flips that velocity component; with Left at 0 and
                // the 32 offset, X is held at -32. The left edge is the only one that sets
                // player_wall_hit and the only one with no bounce sound.
                if (position.X < boundRect.Left - sprite_offset)
                {
                    position.X = boundRect.Left - sprite_offset;
                    velocity.X = velocity.X * -1;
                    player_wall_hit = true;
                }
                if (position.X > boundRect.Right - sprite_offset)
                {
                    position.X = boundRect.Right - sprite_offset;
                    velocity.X = velocity.X * -1;
                    sfxinstance_bounce.Play();
                }
                if (position.Y > boundRect.Bottom - sprite_offset)
                {
                    position.Y = boundRect.Bottom - sprite_offset;
                    velocity.Y = velocity.Y * -1;
                    sfxinstance_bounce.Play();
                }
                if (position.Y < boundRect.Top - sprite_offset)
                {
                    position.Y = boundRect.Top - sprite_offset;
                    velocity.Y = velocity.Y * -1;
                    sfxinstance_bounce.Play();
                }
            }

            // Only top and bottom are enforced, so an exiting enemy keeps its horizontal velocity
            // and can leave through either side.
            if (move_state == MOVETYPE.MOVE_EXIT)
            {
                if (position.Y > boundRect.Bottom - sprite_offset)
                {
                    position.Y = boundRect.Bottom - sprite_offset;
                    velocity.Y = velocity.Y * -1;
                    sfxinstance_bounce.Play();
                }
                if (position.Y < boundRect.Top - sprite_offset)
                {
                    position.Y = boundRect.Top - sprite_offset;
                    velocity.Y = velocity.Y * -1;
                    sfxinstance_bounce.Play();
                }
            }
            //Completely tracks player and hovers in front of them.
            if (move_state == MOVETYPE.MOVE_TRACKROTATE)
            {
                // Enemies left of Right - 100 bounce around; at or past it they enter the attack
                // branch. With Right at 1280 the switch happens at X 1180 or more, and create
                // spawns enemies at viewRect.Right.
                if (position.X < boundRect.Right - 100)
                {
                    if (position.X < boundRect.Left - sprite_offset)
                    {
                        position.X = boundRect.Left - sprite_offset;
                        velocity.X = velocity.X * -1;
                    }
                    if (position.X > boundRect.Right - sprite_offset)
                    {
                        position.X = boundRect.Right - sprite_offset;
                        velocity.X = velocity.X * -1;
                    }
                    if (position.Y > boundRect.Bottom - sprite_offset)
                    {
                        position.Y = boundRect.Bottom - sprite_offset;
                        velocity.Y = velocity.Y * -1;
                    }
                    // This top test has no sprite_offset, unlike the other modes, so this enemy
                    // stops 32 pixels lower than the others.
                    if (position.Y < boundRect.Top)
                    {
                        position.Y = boundRect.Top;
                        velocity.Y = velocity.Y * -1;
                    }
                }
                //Once the enemy hits a certain position on the screen begin attack rotations before shooting.
                else
                {
                    timer += gameTime;

                    if (timer > interval)
                    {
                        // Animation climbs one frame per interval and holds at the last frame,
                        // which the shot gate below waits for.
                        if (currentFrame < frameCount-1)
                        {
                            currentFrame++;
                        }
                        timer = 0;
                    }

                    bullet_elapsed_time += gameTime;
                    // All three must hold: shots left, last frame showing, and enough elapsed
                    // time. With gameTime 20 per call and bullet_frequency 100 the gate opens on
                    // the sixth call, since 120 > 100.
                    if (shots_fired < max_shots && currentFrame == frameCount-1
                        && bullet_elapsed_time > bullet_frequency)
                    {
                        attack_state = ATTACKSTATE.ATTACK_YES;
                        bullet_elapsed_time = 0;
                    }
                    // Atan2 gives the enemy-to-player angle in radians between -pi and pi; a
                    // player straight to the left gives pi, so the sprite turns to face them.
                    target_angle = Math.Atan2((playerposition.Y - position.Y),
                    (playerposition.X - position.X));
                    rotation = (float)target_angle;

                    //If movement isn't applied then from coming into contact with other objects the enemy will stop.
                    velocity.Y = 0;
                    velocity.X = 0;
                }
               }
            //Simple trackering with tightened boundaries of screen
            if (move_state == MOVETYPE.MOVE_TRACKVERT)
            {
                if (position.X < boundRect.Right - 100)
                {
                    if (position.X < boundRect.Left - sprite_offset)
                    {
                        position.X = boundRect.Left - sprite_offset;
                        velocity.X = velocity.X * -1;
                    }
                    if (position.X > boundRect.Right - sprite_offset)
                    {
                        position.X = boundRect.Right - sprite_offset;
                        velocity.X = velocity.X * -1;
                    }
                    if (position.Y > boundRect.Bottom - sprite_offset)
                    {
                        position.Y = boundRect.Bottom - sprite_offset;
                        velocity.Y = velocity.Y * -1;
                    }
                    if (position.Y < boundRect.Top - sprite_offset)
                    {
                        position.Y = boundRect.Top - sprite_offset;
                        velocity.Y = velocity.Y * -1;
                    }
                }
                else
                {
                    timer += gameTime;

                    if (timer > interval)
                    {
                        if (currentFrame < frameCount - 1)
                        {
                            currentFrame++;
                        }
                        timer = 0;
                    }

                    bullet_elapsed_time += gameTime;
                    if (shots_fired < max_shots && currentFrame == frameCount-1
                        && bullet_elapsed_time > bullet_frequency)
                    {
                        attack_state = ATTACKSTATE.ATTACK_YES;
                        bullet_elapsed_time = 0;
                    }
                    // The target is the player's Y shifted by half the texture height minus the
                    // offset; a 64-pixel-high texture and offset 32 aim exactly at
                    // playerposition.Y. The enemy steps 2 pixels per call and rests only on an
                    // exact float match.
                    if (position.Y < playerposition.Y - (sprite.Height/2 - sprite_offset))
                    {
                        velocity.Y = 2;
                        velocity.X = 0;
                    }
                    else if (position.Y > playerposition.Y - (sprite.Height / 2 - sprite_offset))
                    {
                        velocity.Y = -2;
                        velocity.X = 0;
                    }
                    else
                    {
                        velocity.Y = 0;
                        velocity.X = 0;
                    }
                }
            }
            //simple direct tracking
            if (move_state == MOVETYPE.MOVE_TRACKSPIN)
            {
                if (position.X < boundRect.Right - 100)
                {
                    if (position.X < boundRect.Left - sprite_offset)
                    {
                        position.X = boundRect.Left - sprite_offset;
                        velocity.X = velocity.X * -1;
                    }
                    if (position.X > boundRect.Right - sprite_offset)
                    {
                        position.X = boundRect.Right - sprite_offset;
                        velocity.X = velocity.X * -1;
                    }
                    if (position.Y > boundRect.Bottom - sprite_offset)
                    {
                        position.Y = boundRect.Bottom - sprite_offset;
                        velocity.Y = velocity.Y * -1;
                    }
                    if (position.Y < boundRect.Top - sprite_offset)
                    {
                        position.Y = boundRect.Top - sprite_offset;
                        velocity.Y = velocity.Y * -1;
                    }
                }
                else
                {
                    timer += gameTime;

                    if (timer > interval)
                    {
                        if (currentFrame < frameCount - 1)
                        {
                            currentFrame++;
                        }
                        timer = 0;
                    }
                    // Reaching the last frame snaps back to 14, so the tail frames loop. With
                    // frameCount 17 the frames seen after each call cycle between 14 and 15, and
                    // the gate below opens only while 15 shows.
                    if (currentFrame == frameCount - 1)
                    {
                        currentFrame = 14;
                    }
                    bullet_elapsed_time += gameTime;
                    if (shots_fired < max_shots && currentFrame > 14
                        && bullet_elapsed_time > bullet_frequency)
                    {
                        attack_state = ATTACKSTATE.ATTACK_YES;
                        bullet_elapsed_time = 0;
                    }
                    // Unlike the vertical tracker, no sprite_offset is applied, so the enemy lines
                    // up half the texture height above the player.
                    if (position.Y < playerposition.Y - sprite.Height/2)
                    {
                        velocity.Y = 2;
                        velocity.X = 0;
                    }
                    else if (position.Y > playerposition.Y - sprite.Height / 2)
                    {
                        velocity.Y = -2;
                        velocity.X = 0;
                    }
                    else
                    {
                        velocity.Y = 0;
                        velocity.X = 0;
                    }
                }
            }
            //Stops objects in place.
            if (move_state == MOVETYPE.MOVE_STOP)
            {
                // Bounces like the other trackers until it reaches the attack strip, then holds
                // still while it animates and fires.
                if (position.X < boundRect.Right - 100)
                {
                    if (position.X < boundRect.Left - sprite_offset)
                    {
                        position.X = boundRect.Left - sprite_offset;
                        velocity.X = velocity.X * -1;
                    }
                    if (position.X > boundRect.Right - sprite_offset)
                    {
                        position.X = boundRect.Right - sprite_offset;
                        velocity.X = velocity.X * -1;
                    }
                    if (position.Y > boundRect.Bottom - sprite_offset)
                    {
                        position.Y = boundRect.Bottom - sprite_offset;
                        velocity.Y = velocity.Y * -1;
                    }
                    if (position.Y < boundRect.Top - sprite_offset)
                    {
                        position.Y = boundRect.Top - sprite_offset;
                        velocity.Y = velocity.Y * -1;
                    }
                }
                else
                {
                    timer += gameTime;

                    if (timer > interval)
                    {
                        if (currentFrame < frameCount - 1)
                        {
                            currentFrame++;
                        }
                        timer = 0;
                    }

                    bullet_elapsed_time += gameTime;
                    if (shots_fired < max_shots && currentFrame == frameCount - 1
                        && bullet_elapsed_time > bullet_frequency)
                    {
                        attack_state = ATTACKSTATE.ATTACK_YES;
                        bullet_elapsed_time = 0;
                    }
                    // Velocity is zeroed every call, so bumps from other objects cannot keep this
                    // enemy drifting.
                    velocity.Y = 0;
                    velocity.X = 0;
                }
            }

            // One step for every mode, taken after the per-mode checks. Because clamping happens
            // before this step, a bouncing enemy can sit up to one velocity step past a bound
            // until the next call.
            position += velocity;
        }

        //This method is used to reset the object state 
        public void reset()
        {
            // Each call makes a new Random. On .NET its seed is drawn at random rather than from
            // the clock, so enemies reset in the same frame still get different velocities.
            Random rndvelocity = new Random();
            // Position, hit_points and alive are kept, so reset changes motion and counters but
            // not placement or health.
            shots_fired = 0;
            times_hit = 0;
            attack_state = ATTACKSTATE.ATTACK_NO;
            // X is always between -min_speed and -max_speed, so with positive speeds the enemy
            // heads left. Y spans -min_speed to max_speed: with min 2, max 6 and both draws 0.5
            // this gives (-4, 2).
            velocity = new Vector2(MathHelper.Lerp(-min_speed, -max_speed, (float)rndvelocity.NextDouble()), MathHelper.Lerp(-min_speed, max_speed, (float)rndvelocity.NextDouble()));
            move_state = MOVETYPE.MOVE_BOUNCE;
        }

        //this is used to revive an enemy when he's dead or on his way out.
        public void create()
        {
            Random rndvelocity = new Random();
            shots_fired = 0;
            attack_state = ATTACKSTATE.ATTACK_NO;
            // Spawns at the viewport's right edge at a random height; with max_height 600 and a
            // draw of 0.25, Y is 150.75. times_hit, hit_points and alive are not changed here.
            position = new Vector2(viewRect.Right, MathHelper.Lerp(1, max_height, (float)rndvelocity.NextDouble()));
            velocity = new Vector2(MathHelper.Lerp(-min_speed, -max_speed, (float)rndvelocity.NextDouble()), MathHelper.Lerp(-min_speed, max_speed, (float)rndvelocity.NextDouble()));
            move_state = MOVETYPE.MOVE_BOUNCE;
        }

        //This is used to destroy the enemy back to it's original state.
        public void kill()
        {
            // Clears alive and restores health and counters but leaves position, velocity and
            // attack_state, which create or reset set again before reuse.
            hit_points = starting_hit_points;
            shots_fired = 0;
            times_hit = 0;
            move_state = MOVETYPE.MOVE_BOUNCE;
            alive = false;
            currentFrame = 0;
        }
    }
}

/*
 * Animates a rotating sprite along a falling arc and removes it from the game's projectile list
 * once it drops below y 1000. The constructor turns a launch angle in degrees into a small
 * starting velocity. Each `Update` adds a spin step and then runs one integration step that moves
 * the position and pulls the vertical velocity down.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Linq;
using Shared;


namespace Toy_Blast
{
    class ProjectileMotion
    {
        Vector2 position;

        const double g = 50;
        int vel;
        string tex;
        float time;
        float angle;
        float rotation;
        float rotationSpeed;
        float x, y;
        public float currX;
        public float currY;
        double theta1;
        float direction_x, direction_y;
        float velocity_x, velocity_y;
        float power = 0.05f;
        int counter;
        public ProjectileMotion(String inTexture, float initialX, float initialY, int velocity, float angle, float inRotationSpeed,int index=0)
        {
            tex = inTexture;
            vel = velocity;
            this.angle = angle;
            x = initialX;
            y = initialY;
            // The start velocity is the unit direction scaled by 0.05. Downward pull then
            // dominates after the first step.
            valuesformation((int)initialX,(int)initialY); rotationSpeed = inRotationSpeed;
            textureIndex = index;
            // Picks a random spin direction, so half the pieces turn each way.
            if (MainPage.ran.Next(0, 2) == 0)
                rotate_sign = 1;
            else
                rotate_sign = -1;
        }

        int textureIndex;
        int rotate_sign;
        public void Update()
        {
            rotation += rotationSpeed;
            projectile_loop();
        }

        public int getX(double time)
        {


            // Closed-form horizontal distance `vel·cos(angle)·t`, with `angle` passed to
            // `Math.Cos` as radians.
            return Convert.ToInt16(vel * Math.Cos(angle) * time);
        }

        public int getY(double time)
        {

            // Closed-form height `vel·sin(angle)·t − g·t²/2`; both terms are truncated to 16-bit
            // integers separately.
            return Convert.ToInt16(vel * Math.Sin(angle) * time) - Convert.ToInt16(g * Math.Pow(time, 2) / 2);

        }



        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(GamePlay.Instance._assets[13],position, new Rectangle?(GamePlay._sprites[tex]._source), Color.White, GamePlay._sprites[tex].angle + MathHelper.ToRadians(rotate_sign * rotation),
                GamePlay._sprites[tex].center, 0.53f,
                                SpriteEffects.None, 0);
        }


        public void valuesformation(int x,int y)
        {
            currX = x;
            currY = y;
            theta1 = Math.PI * angle / 180;
            direction_x = (float)Math.Cos(theta1);
            direction_y = (float)Math.Sin(theta1);
            velocity_x = direction_x * power;
            velocity_y = direction_y * power;
        }
        public void projectile_loop()
        {

            counter++;
            position.X = currX + velocity_x;
            // Screen y grows downward, so a positive vertical velocity is subtracted.
            position.Y = currY - velocity_y;
            currX = position.X;
            currY = position.Y;
            // Vertical velocity falls by 1.5 each frame. At 90° it starts at 0.05, so the piece
            // rises 0.05 px, then falls 1.45, then 2.95, and so on.
            velocity_y = (float)(velocity_y - 1.5);
            if (position.Y >= 1000f)
            {
                // The piece removes itself from `GamePlay`'s list once it is off the bottom.
                GamePlay.Instance.listOfProjectileStone.Remove(this);
            }


        }




    }
}

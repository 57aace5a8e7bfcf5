/*
 * Shows the points from a match as coloured digits that float upward and fade, and adds those
 * points to the level score and progress bar at once. The constructor builds a tween timeline for
 * one `TweenTexture2D` that every digit shares. `Update` removes the instance from `GamePlay`'s
 * moving-score list after the timeline's callback reports completion.
 */
using System;
using System.Collections.Generic;
using Shared;
using TweenEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TweenAccesors;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class ShowPoints:StaticThing
    {
        int score;
        String myScore;
        /// <summary>
        /// Static, but used only as the loop counter inside `Draw`.
        /// </summary>
        static int digitIndex;
        Vector2 position;
        TweenTexture2D _number_show;
        OnComlpete _complete_callback;
        String image_name;
        public ShowPoints(Vector2 position,int score,String matrix_value)
        {
            this.position=position;
            this.score=score;
            myScore=this.score+"";
            // Maps the block type that scored to a digit colour set; unknown values fall back to
            // purple.
            switch (matrix_value)
            {
                case "Move_Block1":
                    image_name = "purple";
                    break;
                case "Move_Block2":
                    image_name = "blue";
                    break;
                case "Move_Block3":
                    image_name = "green";
                    break;
                case "Move_Block4":
                    image_name = "yellow";
                    break;
                case "Move_Block5":
                    image_name = "red";
                    break;
                case "Move_Block6":
                    image_name = "orange";
                    break;
                default:
                    image_name = "purple";
                    break;
            }
            // Score and bar are updated before the animation starts, so the totals do not wait for
            // the digits to finish.
            AddScore();
            _complete_callback = new OnComlpete();
            _number_show = new TweenTexture2D(GamePlay.Instance._assets[22], position, Vector2(0, 0), 0f, Color.White, "");
            // First the digits scale to 0.45 over 0.5 s. Then, in parallel, they zig-zag up 100 px
            // over 2 s through waypoints alternating 0 and 10 px to the side, while another tween
            // drives accessor 5 to 0 over 1.25 s.
            Timeline timeline = Timeline.createSequence().beginSequence()
            .push(Tween.to(_number_show, TweenEngine.TweenAccesors.SCALE, 0.5f).target(0.45f, 0.45f).ease(TweenEquations.easeNone))
            .beginParallel()
            .push(Tween.to(_number_show, TweenEngine.TweenAccesors.POSITION, 2).target(_number_show.getPosition().X + 10, _number_show.getPosition().Y - 100).ease(TweenEquations.easeNone)
            .waypoint(_number_show.getPosition().X + 10, _number_show.getPosition().Y - 10)
            .waypoint(_number_show.getPosition().X, _number_show.getPosition().Y - 20)
            .waypoint(_number_show.getPosition().X + 10, _number_show.getPosition().Y - 40)
            .waypoint(_number_show.getPosition().X, _number_show.getPosition().Y - 60)
            .waypoint(_number_show.getPosition().X + 10, _number_show.getPosition().Y - 80).Delay(0.05f))
            .push(Tween.to(_number_show, 5, 1.25f).target(0).ease(TweenEquations.easeNone).Delay(0.05f))
            .end().end();
            // The callback object is shared with `Update`, which polls `is_finished`.
            timeline.start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete_callback);
        }

        public void Update()
        {
            if (_complete_callback.is_finished)
                GamePlay.Instance.listOfMovingScore.Remove(this);
        }

        private void AddScore()
        {
            GamePlay.levelScore += score;
            // The bar is clamped to its full width. For example, with length 100, step size 2,
            // score 30 and width 150: 100 + 60 = 160 is not below 150, so the length becomes 150.
            if (GamePlay.Instance.bar_length + (score * GamePlay.stepSize) < GamePlay.Instance.bar_total_width)
            {
                GamePlay.Instance.bar_length += score * GamePlay.stepSize;
            }
            else
            {
                GamePlay.Instance.bar_length = GamePlay.Instance.bar_total_width;
            }
            // Passes the new bar length to `GamePlay` every time, whether or not it was clamped.
            GamePlay.Instance.InterSectWithBar(GamePlay.Instance.bar_length);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            digitIndex = -1;
            String _image_to_load = "";
            // Each digit picks its own image by colour name plus digit and is offset 15 px per
            // place. For example, 120 in red draws "red1", "red2" and "red0".
            for (digitIndex = 0; digitIndex < myScore.Length; digitIndex++)
            {
                _image_to_load = image_name + myScore.Substring(digitIndex, 1);
                _number_show.SetImagename(_image_to_load);
                spriteBatch.Draw(_number_show._image, _number_show.getPosition() + Vector2((digitIndex * 15), 0), new Rectangle?(_number_show.getSource()), _number_show.getColor(), _number_show.getAngle(), _number_show.getCenter(), _number_show.getScale(), SpriteEffects.None, 0f);
            }
        }

    }
}

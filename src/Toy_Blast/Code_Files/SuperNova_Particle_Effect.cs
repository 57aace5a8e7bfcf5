/*
 * Builds and runs short-lived particle bursts for the game board using the Supernova 2D particle
 * library. One constructor picks a look from a board cell's value and centers the burst on that
 * cell. The other picks a named effect at a given screen point. Instances live in
 * GamePlay.Instance._supernova_particle_effects: Update fires the burst once, advances it, and
 * removes the instance from that list when no particle is left. ContinuousUpdate instead emits on
 * every call and never removes anything, while the Draw overloads render whatever particles are
 * active.
 */
using System;
using Supernova.Particles2D;
using Supernova.Particles2D.Modifiers;
using Supernova.Particles2D.Patterns;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Supernova.Particles2D.Modifiers.Alpha;
using Supernova.Particles2D.Modifiers.Movement.Gravity;
using Shared;
using Toy_Blast;
namespace Toy_Blast.Code_Files;

class SuperNova_Particle_Effect :  Shared.StaticThing
{
    /// <summary>
    /// Built by one of the constructors; stays null when the name matches no case, and every method
    /// checks for that before touching it.
    /// </summary>
    private ParticleEffect2D _particleEffect;
    /// <summary>
    /// Screen point where Update and the one-argument ContinuousUpdate emit; it is set only in the
    /// constructors.
    /// </summary>
    private Vector2 _emit_position;

    /// <summary>
    /// Set on the first Update so the burst is emitted only once; later calls just advance the
    /// particles already alive.
    /// </summary>
    bool is_emitted;
    /// <summary>
    /// Passed to Emit by Update only; true just for the "collect" effect, and false everywhere else
    /// (left at its default in the cell constructor).
    /// </summary>
    bool is_random_color;
    /// <summary>
    /// Turns a board cell value into a debris burst at the center of cell (row, col). Example: with
    /// leftGap 20 and imageWidth 80, col 2 gives x = 20 + 160 + 40 = 220; y follows the same way
    /// from upperGap, row and imageHeight. Values that match no case leave _particleEffect null.
    /// </summary>
    public SuperNova_Particle_Effect(string matrix_value,int row,int col,bool auto_trigger = false)
    {
        // Fallback texture; most cases replace it or add their own textures directly.
        Texture2D texture = GamePlay.Instance.screenManager.blank;
        _emit_position = new Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
        switch (matrix_value)
        {
            case "Move_Block1":
            case "Move_Block2":
            case "Move_Block3":
            case "Move_Block4":
            case "Move_Block5":
            case "Move_Block6":
            case "Move_Block_Crystal1":
            case "Move_Block_Crystal2":
            case "Move_Block_Crystal3":
            case "Move_Block_Crystal4":
            case "Move_Block_Crystal5":
            case "Move_Block_Crystal6":
                {
                   // The last character of the name picks one of the textures _particle[0] to [5]:
                   // "Move_Block3" gives digit 3, so index 2. A plain block and a crystal block
                   // with the same digit share a texture. The case labels guarantee that character
                   // is a digit 1 to 6, so the conversion succeeds.
                   texture = GamePlay.Instance._particle[Convert.ToInt32(matrix_value[matrix_value.Length-1].ToString())-1];
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
               .SetMaxParticleSpeed(5.0f)
               .SetScaleRange(new Point(8, 20))
               .SetEmitAmount(30)
               .SetEmissionPattern(new CircleEmissionPattern(5))
               .AddTexture(texture)
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
               .Create();
                    break;
                }
            case "Bubble":
                {
                    // Bubble particles get a negative Y pull, so they drift up the screen, while
                    // the other effects use a positive Y pull and fall.
                    texture = GamePlay.Instance._particle[6];
                    _particleEffect = ParticleEffect2DFactory.Initialize(20, 2000)
               .SetMaxParticleSpeed(2.0f)
               .SetScaleRange(new Point(10, 25))
               .SetEmitAmount(20)
               .SetEmissionPattern(new CircleEmissionPattern(5))
               .AddTexture(texture)
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, -9.8f) })
               .Create();
                    break;
                }
            case "Fixed_Brick_Block1":
            case "Fixed_Brick_Block2":
            case "Fixed_Brick_Block3":
            case "Fixed_Brick_Block4":
            case "Fixed_Brick_Block5":
            case "Fixed_Brick_Block6":
                {
                    // Brick digits map to _particle[18] to [23]: "Fixed_Brick_Block4" gives 18 +
                    // (4 - 1) = 21.
                    texture = GamePlay.Instance._particle[18 + (Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString()) - 1)];
                    _particleEffect = ParticleEffect2DFactory.Initialize(10, 1000)
               .SetMaxParticleSpeed(5.0f)
               .SetScaleRange(new Point(35, 40))
               .SetEmitAmount(10)
               .SetEmissionPattern(new CircleEmissionPattern(5))
               .AddTexture(texture)
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
               .Create();
                    break;
                }
            case "Fixed_Brick":
            case "Move_Chocolate_Egg":
            case "Fixed_Gum":
            case "Move_Ufo_Two":
            case "Chocolate":
                {
                    texture = GamePlay.Instance._particle[6];
                    // The burst mixes _particle[7] and [8]; all five names in this case share the
                    // same look.
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
               .SetMaxParticleSpeed(5.0f)
               .SetScaleRange(new Point(20, 22))
               .SetEmitAmount(30)
               .SetEmissionPattern(new CircleEmissionPattern(5))
               .AddTexture(GamePlay.Instance._particle[7])
               .AddTexture(GamePlay.Instance._particle[8])
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
               .Create();
                    break;
                }
            case "Move_Pig_Bank":
                {
                    texture = GamePlay.Instance._particle[10];
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
               .SetMaxParticleSpeed(5.0f)
               .SetScaleRange(new Point(20, 22))
               .SetEmitAmount(30)
               .SetEmissionPattern(new CircleEmissionPattern(5))
               .AddTexture(texture)
               
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
               .Create();
                    break;
                }
            case "Move_Thief_Pig":
                {
                    // Fewer, larger particles (scale 60 to 70) drawn from _particle[41] and [42].
                    _particleEffect = ParticleEffect2DFactory.Initialize(15, 1000)
              .SetMaxParticleSpeed(5.0f)
              .SetScaleRange(new Point(60, 70))
              .SetEmitAmount(15)
              .SetEmissionPattern(new CircleEmissionPattern(5))
              .AddTexture(GamePlay.Instance._particle[41])
              .AddTexture(GamePlay.Instance._particle[42])
            .AddModifier(new AlphaAgeTransform())
            .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
              .Create();
                    break;
                }
            case "Fixed_Ice":
                {
                    // Ice breaks into particles drawn from five textures, _particle[11] through
                    // [15].
                    _particleEffect = ParticleEffect2DFactory.Initialize(15, 1000)
              .SetMaxParticleSpeed(5.0f)
              .SetScaleRange(new Point(60, 70))
              .SetEmitAmount(15)
              .SetEmissionPattern(new CircleEmissionPattern(5))
              .AddTexture(GamePlay.Instance._particle[11])
              .AddTexture(GamePlay.Instance._particle[12])
              .AddTexture(GamePlay.Instance._particle[13])
              .AddTexture(GamePlay.Instance._particle[14])
              .AddTexture(GamePlay.Instance._particle[15])
            .AddModifier(new AlphaAgeTransform())
            .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
              .Create();
                    break;
                }
            case "Move_Hat1":
            case "Move_Hat2":
            case "Move_Hat3":
            case "Move_Hat4":
            case "Move_Hat5":
            case "Move_Hat6":
                {
                    // This is a zero-based hat number taken from the final digit, used to pick a
                    // texture pair. "Move_Hat2" gives 1, so the textures are 24, 27 and 28;
                    // "Move_Hat6" gives 5, so 24, 35 and 36. Texture 24 is shared by every hat.
                    int index_value = Convert.ToInt32(matrix_value[matrix_value.Length - 1].ToString())-1;
                    _particleEffect = ParticleEffect2DFactory.Initialize(20, 1000)
               .SetMaxParticleSpeed(5.0f)
               .SetScaleRange(new Point(40, 45))
               .SetEmitAmount(20)
               .SetEmissionPattern(new CircleEmissionPattern(5))
               .AddTexture(GamePlay.Instance._particle[24])
               .AddTexture(GamePlay.Instance._particle[25+2*index_value])
                .AddTexture(GamePlay.Instance._particle[26+2*index_value])
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
               .Create();
                    break;
                }
        }
    }
    /// <summary>
    /// Builds a named effect at an explicit screen position rather than at a grid cell. Unknown
    /// names leave _particleEffect null.
    /// </summary>
    public SuperNova_Particle_Effect(string effect_name, Vector2 _position)
    {
        // Only "Star" keeps this blank texture.
        Texture2D texture = GamePlay.Instance.screenManager.blank;
        _emit_position = _position;
        is_random_color = false;
        switch (effect_name)
        {
            case "Star":
                {
                    // Star and collect add a GravityPoint at the emit position on top of the
                    // downward pull. Its position is fixed here, so emitting elsewhere later
                    // through ContinuousUpdate does not move it.
                    _particleEffect = ParticleEffect2DFactory.Initialize(40, 1000)
               .SetMaxParticleSpeed(2.5f)
               .SetScaleRange(new Point(5, 12))
               .SetEmitAmount(40)
               .SetEmissionPattern(new CircleEmissionPattern(20))
               .AddTexture(texture)
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 2) })
              .AddModifier(new GravityPoint() { Strength = 9.8f, Radius = 5f , Position = _position })
               .Create();
                    break;
                }
            case "collect":
                {
                    texture = GamePlay.Instance._particle[9];
                    _particleEffect = ParticleEffect2DFactory.Initialize(40, 1000)
               .SetMaxParticleSpeed(2.5f)
               .SetScaleRange(new Point(30, 40))
               .SetEmitAmount(40)
               .SetEmissionPattern(new CircleEmissionPattern(20))
               .AddTexture(texture)
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 2) })
             .AddModifier(new GravityPoint() { Strength = 9.8f, Radius = 5f, Position = _position })
               .Create();
                    // Only this effect sets the flag that Update passes to Emit; ContinuousUpdate
                    // always passes false instead.
                    is_random_color = true;
                    break;
                }
            case "game_star":
                {
                    // Uses the first LevelPage.star texture rather than the board particle
                    // textures.
                    _particleEffect = ParticleEffect2DFactory.Initialize(30, 1000)
               .SetMaxParticleSpeed(5.0f)
               .SetScaleRange(new Point(2, 10))
               .SetEmitAmount(30)
               .SetEmissionPattern(new CircleEmissionPattern(5))
               .AddTexture(LevelPage.star[0])
             .AddModifier(new AlphaAgeTransform())
             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
               .Create();
                    break;
                }
            case "acorn":
                {
                    _particleEffect = ParticleEffect2DFactory.Initialize(10, 1000)
              .SetMaxParticleSpeed(5.0f)
              .SetScaleRange(new Point(40, 45))
              .SetEmitAmount(10)
              .SetEmissionPattern(new CircleEmissionPattern(5))
              .AddTexture(GamePlay.Instance._particle[43])
              .AddTexture(GamePlay.Instance._particle[44])
            .AddModifier(new AlphaAgeTransform())
            .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
              .Create();
                    break;
                }
            case "iron_cage":
                {
                    _particleEffect = ParticleEffect2DFactory.Initialize(15, 1000)
              .SetMaxParticleSpeed(5.0f)
              .SetScaleRange(new Point(80,85))
              .SetEmitAmount(15)
              .SetEmissionPattern(new CircleEmissionPattern(5))
              .AddTexture(GamePlay.Instance._particle[48])
              .AddTexture(GamePlay.Instance._particle[49])
              .AddTexture(GamePlay.Instance._particle[50])
            .AddModifier(new AlphaAgeTransform())
            .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
              .Create();
                    break;
                }
            case "Chicken":
                {
                    _particleEffect = ParticleEffect2DFactory.Initialize(10, 1000)
                               .SetMaxParticleSpeed(5.0f)
                               .SetScaleRange(new Point(75, 80))
                               .SetEmitAmount(10)
                               .SetEmissionPattern(new CircleEmissionPattern(10))
                               .AddTexture(GamePlay.Instance._particle[37])
                               .AddTexture(GamePlay.Instance._particle[38])
                                .AddTexture(GamePlay.Instance._particle[39])
                                .AddTexture(GamePlay.Instance._particle[40])
                             .AddModifier(new AlphaAgeTransform())
                             .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
                               .Create();
                    break;
                }
            case "bomb_rope":
                {
                    _particleEffect = ParticleEffect2DFactory.Initialize(50, 100)
              .SetMaxParticleSpeed(5.0f)
              .SetScaleRange(new Point(10, 15))
              .SetEmitAmount(10)
              .SetEmissionPattern(new CircleEmissionPattern(5))
              .AddTexture(GamePlay.Instance._particle[17])
            .AddModifier(new AlphaAgeTransform())
            .AddModifier(new DirectionalPull() { Gravity = new Vector2(0, 10) })
              .Create();
                    break;
                }
            case "Move_Beach":
                {
                    // Creates no effect of its own. It adds a separate "acorn" effect at the same
                    // point to the shared list and leaves _particleEffect null. This instance is
                    // then removed on its first Update while the acorn one runs.
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("acorn", _emit_position));
                    break;
                }
        }

    }

    /// <summary>
    /// Advances a one-shot burst and removes this instance from
    /// GamePlay.Instance._supernova_particle_effects once it is finished. remove must be this
    /// instance's current index in that list, because RemoveAt drops whichever entry sits there.
    /// After removal, later entries shift down by one.
    /// </summary>
    public void Update(GameTime gameTime,int remove)
    {
       
        if(_particleEffect!=null)
        {
            if (!is_emitted)
            {
                is_emitted = true;
                // Emit and Update take the total game time in milliseconds; Update also receives
                // the frame's elapsed seconds.
                _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, is_random_color);
            }
            _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);

            // Checked after Update, so the instance is removed only once every particle has
            // expired.
            if (_particleEffect.ActiveParticleCount== 0)
            {
                GamePlay.Instance._supernova_particle_effects.RemoveAt(remove);
                return;
            }
        }
        else
        {
            // With no effect (an unknown name or "Move_Beach"), the instance is dropped on its
            // first Update.
            GamePlay.Instance._supernova_particle_effects.RemoveAt(remove);
        }
        
    }

    /// <summary>
    /// Emits a new burst at the given point on every call, then advances all particles. Unlike
    /// Update, it never sets is_emitted or removes the instance, so the caller owns its lifetime.
    /// The parameter shadows the field, leaving the stored emit position unchanged.
    /// </summary>
    public void ContinuousUpdate(GameTime gameTime,Vector2 _emit_position)
    {
        if (_particleEffect != null&& gameTime!=null)
        {
            _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, false);
            _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);
        }
    }

    /// <summary>
    /// Same as the other overload, but emits at the position fixed at construction. A null gameTime
    /// makes both overloads do nothing.
    /// </summary>
    public void ContinuousUpdate(GameTime gameTime)
    {
        if (_particleEffect != null && gameTime != null)
        {
            _particleEffect.Emit((float)gameTime.TotalGameTime.TotalMilliseconds, _emit_position, false);
            _particleEffect.Update((float)gameTime.TotalGameTime.TotalMilliseconds, (float)gameTime.ElapsedGameTime.TotalSeconds);
        }
    }

    /// <summary>
    /// Draws nothing when no effect was built; emitting and advancing happen only in Update or
    /// ContinuousUpdate.
    /// </summary>
    public void Draw(SpriteBatch spriteBatch)
    {
        if (_particleEffect != null)
        {
            _particleEffect.Draw(spriteBatch);
        }
    }

    /// <summary>
    /// Hands position through to the library's Draw overload; the stored emit position is not
    /// changed.
    /// </summary>
    public void Draw(SpriteBatch spriteBatch,Vector2 position)
    {
        if (_particleEffect != null)
        {
            _particleEffect.Draw(spriteBatch,position);
        }
    }

}

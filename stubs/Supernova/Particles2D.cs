// Small replacement for the Supernova 2-D particle library: the effect builder, circle emission, three modifiers, particles that move, fade and die.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Supernova.Particles2D.Modifiers;
using Supernova.Particles2D.Patterns;

namespace Supernova.Particles2D
{
    /// <summary>Collects an effect's settings; Create builds the effect.</summary>
    public class ParticleEffect2DFactory
    {
        internal int maxParticles, lifespanMs, emitAmount;
        internal float maxSpeed;
        internal Point scaleRange;
        internal CircleEmissionPattern pattern;
        internal readonly List<Texture2D> textures = new List<Texture2D>();
        internal readonly List<Modifier> modifiers = new List<Modifier>();

        /// <summary>At most maxParticles alive at once, each living lifespanMs.</summary>
        public static ParticleEffect2DFactory Initialize(int maxParticles, int lifespanMs) =>
            new ParticleEffect2DFactory { maxParticles = maxParticles, lifespanMs = lifespanMs };

        /// <summary>In pixels per 60th of a second; each particle gets a random speed up to it.</summary>
        public ParticleEffect2DFactory SetMaxParticleSpeed(float speed) { maxSpeed = speed; return this; }
        /// <summary>Smallest and largest size, in percent of the texture's size.</summary>
        public ParticleEffect2DFactory SetScaleRange(Point range) { scaleRange = range; return this; }
        /// <summary>How many particles one Emit releases.</summary>
        public ParticleEffect2DFactory SetEmitAmount(int amount) { emitAmount = amount; return this; }
        public ParticleEffect2DFactory SetEmissionPattern(CircleEmissionPattern emissionPattern) { pattern = emissionPattern; return this; }
        /// <summary>Each particle is drawn with one of the added textures, picked at random.</summary>
        public ParticleEffect2DFactory AddTexture(Texture2D texture) { textures.Add(texture); return this; }
        public ParticleEffect2DFactory AddModifier(Modifier modifier) { modifiers.Add(modifier); return this; }
        public ParticleEffect2D Create() => new ParticleEffect2D(this);
    }

    public class ParticleEffect2D
    {
        internal class Particle
        {
            public Vector2 Position, Velocity;
            public Texture2D Texture;
            public Color Colour;
            public float Scale, BirthMs, Age, Alpha = 1;
        }

        static readonly Random random = new Random();
        readonly ParticleEffect2DFactory settings;
        readonly List<Particle> particles = new List<Particle>();

        internal ParticleEffect2D(ParticleEffect2DFactory settings)
        {
            this.settings = settings;
        }

        public int ActiveParticleCount => particles.Count;

        /// <summary>
        /// Releases the emit amount (as far as the maximum allows) on the pattern's circle
        /// around position, each flying outward; randomColour tints each one at random.
        /// </summary>
        public void Emit(float totalGameMs, Vector2 position, bool randomColour)
        {
            var s = settings;
            for (int i = 0; i < s.emitAmount && particles.Count < s.maxParticles; i++)
            {
                float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
                var direction = new Vector2(MathF.Cos(angle), MathF.Sin(angle));
                particles.Add(new Particle
                {
                    Position = position + direction * s.pattern.radius,
                    Velocity = direction * (float)random.NextDouble() * s.maxSpeed,
                    Texture = s.textures[random.Next(s.textures.Count)],
                    Colour = randomColour ? new Color(random.Next(256), random.Next(256), random.Next(256)) : Color.White,
                    Scale = (s.scaleRange.X + (float)random.NextDouble() * (s.scaleRange.Y - s.scaleRange.X)) / 100f,
                    BirthMs = totalGameMs,
                });
            }
        }

        /// <summary>Drops the particles past their lifespan, then ages, pulls and moves the rest.</summary>
        public void Update(float totalGameMs, float elapsedSeconds)
        {
            particles.RemoveAll(p => totalGameMs - p.BirthMs >= settings.lifespanMs);
            foreach (var p in particles)
            {
                p.Age = (totalGameMs - p.BirthMs) / settings.lifespanMs;
                foreach (var m in settings.modifiers)
                    m.Apply(p, elapsedSeconds);
                p.Position += p.Velocity * elapsedSeconds * 60f;
            }
        }

        public void Draw(SpriteBatch spriteBatch) => Draw(spriteBatch, Vector2.Zero);

        /// <summary>Draws every particle moved by offset, centred, faded by its alpha.</summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 offset)
        {
            foreach (var p in particles)
                spriteBatch.Draw(p.Texture, p.Position + offset, null, p.Colour * p.Alpha, 0f,
                    new Vector2(p.Texture.Width, p.Texture.Height) / 2f, p.Scale, SpriteEffects.None, 0f);
        }
    }
}

namespace Supernova.Particles2D.Modifiers
{
    /// <summary>Changes each living particle on every update.</summary>
    public abstract class Modifier
    {
        internal abstract void Apply(ParticleEffect2D.Particle particle, float elapsedSeconds);
    }
}

namespace Supernova.Particles2D.Modifiers.Alpha
{
    /// <summary>Fades a particle from opaque at birth to clear at the end of its life.</summary>
    public class AlphaAgeTransform : Modifier
    {
        internal override void Apply(ParticleEffect2D.Particle particle, float elapsedSeconds) => particle.Alpha = 1 - particle.Age;
    }
}

namespace Supernova.Particles2D.Modifiers.Movement.Gravity
{
    /// <summary>Accelerates every particle by Gravity per second.</summary>
    public class DirectionalPull : Modifier
    {
        public Vector2 Gravity { get; set; }

        internal override void Apply(ParticleEffect2D.Particle particle, float elapsedSeconds) => particle.Velocity += Gravity * elapsedSeconds;
    }

    /// <summary>Pulls particles farther than Radius from Position toward it, by Strength per second.</summary>
    public class GravityPoint : Modifier
    {
        public float Strength { get; set; }
        public float Radius { get; set; }
        public Vector2 Position { get; set; }

        internal override void Apply(ParticleEffect2D.Particle particle, float elapsedSeconds)
        {
            var toPoint = Position - particle.Position;
            if (toPoint.Length() > Radius)
                particle.Velocity += Vector2.Normalize(toPoint) * Strength * elapsedSeconds;
        }
    }
}

namespace Supernova.Particles2D.Patterns
{
    /// <summary>Particles start on a circle of this radius around the emit position.</summary>
    public class CircleEmissionPattern
    {
        internal readonly float radius;

        public CircleEmissionPattern(float radius)
        {
            this.radius = radius;
        }
    }
}

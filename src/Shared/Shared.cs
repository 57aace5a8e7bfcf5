/*
 * Game audio, a coin-reward animation, animated Spine pets and a shared base class for screens
 * live here. Sound effects and songs are loaded once through a ContentManager into static
 * dictionaries keyed by alias. Every playback call looks the alias up there, and the plain play
 * paths check MainPage.settingArray for the sound or music switch first. Coin and GamePets follow
 * the same per-frame rhythm: an initialize call sets up tweens or animation tracks, Update
 * advances them and Draw renders them, with GamePets briefly ending the caller's SpriteBatch.
 * GameScreen exposes ScreenManager state such as fonts, device size and input, plus struct helpers
 * that write into shared static fields before returning a copy.
 */
using System;
using System.Collections.Generic;

namespace Shared {
	/// <summary>
	/// Every member except the indexer is static, so the Instance singleton is only needed to reach
	/// the indexer.
	/// </summary>
	public class AudioManager
	{
		/// <summary>
		/// Prefix joined to each content name, so "click" loads the asset "Sound/click" relative to
		/// the content root.
		/// </summary>
		private static readonly string soundAssetLocation = "Sound/";

		/// <summary>
		/// Maps an alias to its own SoundEffectInstance. Several aliases may hold instances of the
		/// same asset, so those aliases can sound at once, which PlayEffect relies on.
		/// </summary>
		public static Dictionary<string, global::Microsoft.Xna.Framework.Audio.SoundEffectInstance> soundBank = new Dictionary<string, global::Microsoft.Xna.Framework.Audio.SoundEffectInstance>();

		/// <summary>
		/// Songs keyed by alias, handed to MediaPlayer by PlayMusic and PlayBackgroundMusic.
		/// </summary>
		public static Dictionary<string, global::Microsoft.Xna.Framework.Media.Song> musicBank = new Dictionary<string, global::Microsoft.Xna.Framework.Media.Song>();

		public static AudioManager Instance
		{
			get
			{
				return audioManager;
			}
		}

		private static AudioManager audioManager = new AudioManager();

		public static void LoadSound(string contentName, string alias, global::Microsoft.Xna.Framework.Content.ContentManager contentManager)
		{
			// The asset is loaded and an instance created before the alias check, so a duplicate
			// alias still loads content, but the first instance stored under that alias is the one
			// kept.
			global::Microsoft.Xna.Framework.Audio.SoundEffectInstance soundInstance = contentManager.Load<global::Microsoft.Xna.Framework.Audio.SoundEffect>(soundAssetLocation + contentName).CreateInstance();
			if (!soundBank.ContainsKey(alias))
			{
				soundBank.Add(alias, soundInstance);
			}
		}

		public static void LoadSong(string contentName, string alias, global::Microsoft.Xna.Framework.Content.ContentManager contentManager)
		{
			// Same first-wins rule as LoadSound, but the Song itself is stored because MediaPlayer
			// plays songs directly.
			global::Microsoft.Xna.Framework.Media.Song music = contentManager.Load<global::Microsoft.Xna.Framework.Media.Song>(soundAssetLocation + contentName);

			if (!musicBank.ContainsKey(alias))
			{
				musicBank.Add(alias, music);
			}
		}

		public AudioManager()
		{
		}

		public static void LoadSounds(global::Microsoft.Xna.Framework.Content.ContentManager contentManager)
		{
			AudioManager.LoadSound("click", "click", contentManager);

			// Three aliases for one asset give three independent instances, and
			// PlayEffect("match") picks whichever of match, match1 and match2 is not already
			// playing, so overlapping matches are heard together.
			AudioManager.LoadSound("match", "match", contentManager);
			AudioManager.LoadSound("match", "match1", contentManager);
			AudioManager.LoadSound("match", "match2", contentManager);

			AudioManager.LoadSound("bomb", "bomb", contentManager);

			AudioManager.LoadSound("TNT", "TNT0", contentManager);
			AudioManager.LoadSound("TNT", "TNT1", contentManager);
			AudioManager.LoadSound("TNT", "TNT2", contentManager);
			AudioManager.LoadSound("star_earn", "star_earn", contentManager);
			AudioManager.LoadSound("TNTBig", "TNTBig", contentManager);
			AudioManager.LoadSound("bat", "bat", contentManager);
			AudioManager.LoadSound("pet1", "pet1", contentManager);
			AudioManager.LoadSound("pet2", "pet2", contentManager);
			AudioManager.LoadSound("pet3", "pet3", contentManager);
			AudioManager.LoadSound("pet4", "pet4", contentManager);
			AudioManager.LoadSound("pet5", "pet5", contentManager);
			AudioManager.LoadSound("addmove", "addmove", contentManager);

			AudioManager.LoadSound("rocket", "rocket", contentManager);
			AudioManager.LoadSound("sound_tool_same", "sound_tool_same", contentManager);
			AudioManager.LoadSound("booster_receive", "booster_receive", contentManager);
			AudioManager.LoadSound("MagnetShoot", "MagnetShoot", contentManager);
			AudioManager.LoadSound("Missle", "Missle", contentManager);
			AudioManager.LoadSound("Missle1", "Missle1", contentManager);
			AudioManager.LoadSound("Missle1", "Missle2", contentManager);
			AudioManager.LoadSound("CubeRemove", "CubeRemove", contentManager);
			AudioManager.LoadSound("BubbleCrush", "BubbleCrush", contentManager);
			AudioManager.LoadSound("ring", "ring", contentManager);
			// Alias and asset names differ here: collect0 and collect2 share one asset and
			// collect1 and collect3 the other, so callers must use the alias, not the file name.
			AudioManager.LoadSound("CollectJuice", "collect0", contentManager);
			AudioManager.LoadSound("CollectJuice1", "collect1", contentManager);
			AudioManager.LoadSound("CollectJuice", "collect2", contentManager);
			AudioManager.LoadSound("CollectJuice1", "collect3", contentManager);
			AudioManager.LoadSound("GenBomb", "special0", contentManager);
			AudioManager.LoadSound("GenBomb", "special1", contentManager);
			AudioManager.LoadSound("GenBomb", "special2", contentManager);
			AudioManager.LoadSound("GenBomb", "special3", contentManager);

			AudioManager.LoadSound("win", "win", contentManager);
			AudioManager.LoadSound("failed", "failed", contentManager);

			AudioManager.LoadSound("sound_star1", "achieve_star1", contentManager);
			AudioManager.LoadSound("sound_star2", "achieve_star2", contentManager);
			AudioManager.LoadSound("sound_star3", "achieve_star3", contentManager);
		}

		public static void LoadMusic(global::Microsoft.Xna.Framework.Content.ContentManager contentManager)
		{
			AudioManager.LoadSong("music", "music", contentManager);
			AudioManager.LoadSong("bg", "bg", contentManager);
		}

		/// <summary>
		/// Returns the shared instance for an alias, or null when the alias is unknown, so callers
		/// must null-check. Changes made through it, such as volume or looping, persist for later
		/// PlaySound calls.
		/// </summary>
		public global::Microsoft.Xna.Framework.Audio.SoundEffectInstance this[string soundName]
		{
			get
			{
				if (soundBank.ContainsKey(soundName))
					return soundBank[soundName];
				else
					return null;
			}
		}

		/// <summary>
		/// Plays only while settingArray[0] is 0. Otherwise, or for an unknown alias, nothing
		/// happens.
		/// </summary>
		public static void PlaySound(string soundName)
		{
            if (MainPage.settingArray[0] == 0)
            {
				if (soundBank.ContainsKey(soundName))
				{
					soundBank[soundName].Play();
				}
			}
		}

		/// <summary>
		/// Unlike the one-argument overload, this one does not consult settingArray and plays
		/// whenever the alias exists. The looping flag stays on the shared instance, so later plays
		/// of the same alias keep it until it is changed again.
		/// </summary>
		public static void PlaySound(string soundName, bool isLooped)
		{
			if (soundBank.ContainsKey(soundName))
			{

				if (soundBank[soundName].IsLooped != isLooped)
				{
					soundBank[soundName].IsLooped = isLooped;
				}
				soundBank[soundName].Play();
			}
		}

		/// <summary>
		/// Returns true only when the sound setting is 0, the alias exists and its instance is
		/// playing. With sounds switched off, every alias reads as not playing.
		/// </summary>
		public static bool ReturnSoundState(string soundName)
		{
            if (MainPage.settingArray[0] == 0)
            {
                if (soundBank.ContainsKey(soundName))
                {
                    if (soundBank[soundName].State == Microsoft.Xna.Framework.Audio.SoundState.Playing)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
		}

		/// <summary>
		/// Plays the first of effectName, effectName+"1" and effectName+"2" that is not playing.
		/// Example: if "match" and "match1" are playing but "match2" is not, match2 is played; if
		/// all three are playing, PlaySound is called on the base name again. An alias missing from
		/// the bank counts as not playing, and PlaySound then ignores it.
		/// </summary>
		public static void PlayEffect(string effectName)
		{
			if (AudioManager.ReturnSoundState(effectName))
			{
				if (AudioManager.ReturnSoundState(effectName + "1"))
				{
					if (AudioManager.ReturnSoundState(effectName + "2"))
					{
						AudioManager.PlaySound(effectName);
					}
					else
					{
						AudioManager.PlaySound(effectName + "2");
					}
				}
				else
				{
					AudioManager.PlaySound(effectName + "1");
				}
			}
			else
			{
				AudioManager.PlaySound(effectName);
			}
		}

		/// <summary>
		/// Like the two-argument overload, but it also sets Volume, which stays on the shared
		/// instance for later plays. settingArray is not consulted.
		/// </summary>
		public static void PlaySound(string soundName, bool isLooped, float volume)
		{
			if (soundBank.ContainsKey(soundName))
			{
				if (soundBank[soundName].IsLooped != isLooped)
				{
					soundBank[soundName].IsLooped = isLooped;
				}
				soundBank[soundName].Volume = volume;
				soundBank[soundName].Play();
			}
		}

		/// <summary>
		/// Unknown aliases are ignored.
		/// </summary>
		public static void StopSound(string soundName)
		{
			if (soundBank.ContainsKey(soundName))
			{
				soundBank[soundName].Stop();
			}
		}

		/// <summary>
		/// Stops every instance that is playing or paused. Instances that are already stopped are
		/// skipped.
		/// </summary>
		public static void StopSounds()
		{
			foreach (Microsoft.Xna.Framework.Audio.SoundEffectInstance currentSound in soundBank.Values)
			{
				if (currentSound.State != Microsoft.Xna.Framework.Audio.SoundState.Stopped)
					currentSound.Stop();
			}
		}

		/// <summary>
		/// The state searched for is the opposite of the action. Resuming (true) looks for Paused
		/// instances and resumes them; pausing (false) looks for Playing instances and pauses them.
		/// Stopped sounds are never restarted by this method.
		/// </summary>
		public static void PauseResumeSounds(bool resumeSounds)
		{
			Microsoft.Xna.Framework.Audio.SoundState targetState;

			if (resumeSounds)
				targetState = Microsoft.Xna.Framework.Audio.SoundState.Paused;
			else
				targetState = Microsoft.Xna.Framework.Audio.SoundState.Playing;

			foreach (Microsoft.Xna.Framework.Audio.SoundEffectInstance currentSound in soundBank.Values)
			{
				if (currentSound.State == targetState)
				{
					if (resumeSounds)
						currentSound.Resume();
					else
						currentSound.Pause();
				}
			}
		}

		/// <summary>
		/// Plays only when settingArray[1] is 0 and the game owns the media player. GameHasControl
		/// is false while the user's own music is playing, and then the call returns without
		/// touching it.
		/// </summary>
		public static void PlayMusic(string musicSoundName, bool isRepeat)
		{
			if (MainPage.settingArray[1] == 0)
			{
				if (!Microsoft.Xna.Framework.Media.MediaPlayer.GameHasControl)
				{
					return;
				}
				if (musicBank.ContainsKey(musicSoundName))
				{
					// Any current song is stopped before the new one is started.
					if (Microsoft.Xna.Framework.Media.MediaPlayer.State != Microsoft.Xna.Framework.Media.MediaState.Stopped)
						Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
					// Errors thrown by MediaPlayer here are swallowed. A failure in Play also
					// skips the IsRepeating and Volume assignments that follow it, and nothing
					// reaches the caller.
					try
					{
						Microsoft.Xna.Framework.Media.MediaPlayer.Play(musicBank[musicSoundName]);
						Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating = isRepeat;
						// Volume is forced to full here. PlayBackgroundMusic leaves it at whatever
						// value was set last.
						Microsoft.Xna.Framework.Media.MediaPlayer.Volume = 1f;
					}
					catch (UnauthorizedAccessException)
					{
					}
					catch (InvalidOperationException)
                    {
                    }
				}
			}
		}

		/// <summary>
		/// Same checks and flow as PlayMusic, except that the MediaPlayer volume is left unchanged.
		/// </summary>
		public static void PlayBackgroundMusic(string musicSoundName, bool isRepeat)
		{
            if(MainPage.settingArray[1] == 0)
            {
				if (!Microsoft.Xna.Framework.Media.MediaPlayer.GameHasControl)
				{
					return;
				}
				if (musicBank.ContainsKey(musicSoundName))
				{
					if (Microsoft.Xna.Framework.Media.MediaPlayer.State != Microsoft.Xna.Framework.Media.MediaState.Stopped)
						Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
					try
					{
						Microsoft.Xna.Framework.Media.MediaPlayer.Play(musicBank[musicSoundName]);
						Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating = isRepeat;
					}
					catch (UnauthorizedAccessException)
					{
					}
					catch (InvalidOperationException)
					{
					}
				}
			}
		}

		public static void StopMusic()
		{
			// Ignores the music setting, but still leaves alone any playback the game does not
			// control.
			if (!Microsoft.Xna.Framework.Media.MediaPlayer.GameHasControl)
			{
				return;
			}
			if (Microsoft.Xna.Framework.Media.MediaPlayer.State != Microsoft.Xna.Framework.Media.MediaState.Stopped)
				Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
		}
	}

	/// <summary>
	/// Reward animation in which a burst of coin sprites flies from the screen centre to the
	/// counter at the top-left, and the counter ticks up as each one lands.
	/// </summary>
	public class Coin : StaticThing
	{
		/// <summary>
		/// One tweened sprite per coin. Each is removed as soon as it reaches (40, 34).
		/// </summary>
		private List<TweenAccesors.TweenTexture2D> _coins = new List<TweenAccesors.TweenTexture2D>();
		/// <summary>
		/// Counter shown while the coins fly. It starts below MainPage.TotalCoins and climbs by one
		/// per landed coin.
		/// </summary>
		private int coinCount;
		/// <summary>
		/// Angle in degrees for the spinning backdrop.
		/// </summary>
		private float rotate;

		public Coin()
		{

		}

		public void Initialize(int number_of_coins, ScreenManager screenManager)
		{
			// Example: with TotalCoins at 120 and 5 coins, the counter starts at 115 and reads 120
			// after the fifth arrival.
			coinCount = MainPage.TotalCoins - number_of_coins;
			_coins.Clear();
			for (int a = 0; a < number_of_coins; a++)
			{
				_coins.Add(new TweenAccesors.TweenTexture2D(Toy_Blast.GamePlay.Instance._assets[3], Vector2(screenManager.device_width / 2,screenManager.device_height/2), Vector2(0.45f, 0.45f), 0f, Microsoft.Xna.Framework.Color.White));
			}

			// Each coin runs two tweens in parallel: a scale sequence from 0.45 up to 0.6 in 0.5 s
			// and then down to 0.25 in 1 s, and a 1.5 s easeInBack move to (40, 34). The start
			// delay grows by 0.2 s per coin, so the fifth coin (index 4) starts at 0.8 s and lands
			// at 2.3 s.
			float delay = 0f;
			for(int a = 0; a< _coins.Count; a++)
			{
				TweenEngine.Timeline.createParallel()
					.beginParallel()
					.beginSequence()
					.push(TweenEngine.Tween.to(_coins[a], (int)TweenAccesors.TweenAccesorTexture.SCALE_XY, 0.5f).target(0.6f, 0.6f).ease(TweenEngine.TweenEquations.easeNone))
					.push(TweenEngine.Tween.to(_coins[a], (int)TweenAccesors.TweenAccesorTexture.SCALE_XY, 1f).target(0.25f, 0.25f).ease(TweenEngine.TweenEquations.easeNone))
					.end()
					.push(TweenEngine.Tween.to(_coins[a], (int)TweenAccesors.TweenAccesorTexture.POSITION_XY, 1.5f).target(40, 34).ease(TweenEngine.TweenEquations.easeInBack))
					.end().Delay(delay)
					.start(screenManager.tweenManager);

				delay += 0.2f;
 			}
		}

		public void Update(ScreenManager screenManager)
		{
			if (_coins.Count > 0)
			{
				for (int a = 0; a < _coins.Count; a++)
				{

					// Arrival is an exact comparison with the tween target. Once it matches, the
					// coin's tweens are killed and the coin is removed.
					if (_coins[a].getPosition() == Vector2(40, 34))
					{
						coinCount += 1;
						screenManager.tweenManager.killTarget(_coins[a]);
						_coins.RemoveAt(a);
						// Stepping the index back keeps the loop from skipping the coin that
						// shifted into the removed slot.
						a -= 1;
					}
				}
				// One degree per update while coins remain, wrapped into the range 0 to 359.
				rotate += 1f;
				rotate %= 360;
			}
		}

		public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, Microsoft.Xna.Framework.Graphics.SpriteFont Bitmap_Font, ScreenManager screenManager)
		{

			// Nothing is drawn once the last coin has landed, so the overlay disappears with it.
			if (_coins.Count > 0)
			{
				// Drawing order sets layering: the 70% black overlay first, then the backdrop spun
				// about its centre at three times its size, then the counter icon and text, and
				// the coins last so they sit on top.
				spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, screenManager.device_width, screenManager.device_height), Microsoft.Xna.Framework.Color.Black *0.7f);

				spriteBatch.Draw(screenManager.coin_back, Vector2(screenManager.device_width / 2, screenManager.device_height / 2), null, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.MathHelper.ToRadians(rotate), Vector2(screenManager.coin_back.Width / 2, screenManager.coin_back.Height / 2), 3f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);

				spriteBatch.Draw(Toy_Blast.GamePlay.Instance._assets[10], Vector2(10, 10), Microsoft.Xna.Framework.Color.White);

				spriteBatch.DrawString(GameScreen.gameFont, coinCount + "", Vector2(70, 14), Microsoft.Xna.Framework.Color.Brown, 0f, Vector2(0, 0), 0.6f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);

				for (int a = 0; a < _coins.Count; a++)
				{
					// Coins are drawn about their centre, so the tweened position is the coin's
					// midpoint.
					spriteBatch.Draw(_coins[a]._image, _coins[a].getPosition(), null, _coins[a].getColor(), 0f, Vector2(_coins[a]._image.Width / 2, _coins[a]._image.Height / 2), _coins[a].getScale(), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
				}
			}
		}
	}

	/// <summary>
	/// Wraps one Spine skeleton and its AnimationState. A looping idle on track 0 is interrupted
	/// after a random number of loops by a one-shot reaction on track 1, after which the pet
	/// returns to idle.
	/// </summary>
	class GamePets : StaticThing
	{
		private Spine.Skeleton skeleton;
		private Spine.AnimationState state;
		/// <summary>
		/// Key into GamePlay's skeleton data, and the selector for the per-pet branches below.
		/// </summary>
		private String Toy_Name;

		/// <summary>
		/// True while a one-shot reaction started by SetAnimation(int) is running.
		/// </summary>
		private bool isChangeAnimation;

		private String target_name;
		private float target_scale;
		/// <summary>
		/// Reaction names picked at random in state_Complete. The field stays null for names that
		/// no branch matches.
		/// </summary>
		private String[] _animation;
		/// <summary>
		/// Number of idle loops before the next random reaction, redrawn by UpdateForPets.
		/// </summary>
		private int random_loop_count;

		/// <summary>
		/// Set when a new loop count should be drawn.
		/// </summary>
		public bool is_change_loop_count;

		/// <summary>
		/// The _ani, _ani2 and _ani3 variants of each pet share one set of values. Any other name
		/// leaves the animation list, target name and scale unset, but its skeleton is still
		/// loaded.
		/// </summary>
		public GamePets(String _toy_name)
		{
			Toy_Name = _toy_name;
			if (Toy_Name == "panda_ani" || Toy_Name == "panda_ani2" || Toy_Name == "panda_ani3")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "panda";
				target_scale = 0.7f;
			}
			else if (Toy_Name == "lion_ani" || Toy_Name == "lion_ani2" || Toy_Name == "lion_ani3")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "lion";
				target_scale = 0.8f;
			}
			else if (Toy_Name == "rabbit_ani" || Toy_Name == "rabbit_ani2" || Toy_Name == "rabbit_ani3")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "rabbit";
				target_scale = 0.7f;
			}
			else if (Toy_Name == "fox_ani")
			{
				_animation = new String[] { "idle01", "happy" };
				target_name = "fox";
				target_scale = 0.7f;
			}
			else if (Toy_Name == "deer_ani")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "deer";
				target_scale = 0.7f;
			}
			else if (Toy_Name == "soodal_ani" || Toy_Name == "soodal_ani2" || Toy_Name == "soodal_ani3")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "soodal";
				target_scale = 0.7f;
			}

			LoadSpine();
		}

		/// <summary>
		/// Accepts only the base _ani names and uses larger scales than the constructor for fox,
		/// deer and soodal (0.775, 0.775 and 0.8). It also flags and draws a fresh loop count, then
		/// rebuilds the skeleton.
		/// </summary>
		private void SetNewValues(String _toy_name)
		{
			Toy_Name = _toy_name;
			if (Toy_Name == "panda_ani")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "panda";
				target_scale = 0.7f;
			}
			else if (Toy_Name == "lion_ani")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "lion";
				target_scale = 0.8f;
			}
			else if (Toy_Name == "rabbit_ani")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "rabbit";
				target_scale = 0.7f;
			}
			else if (Toy_Name == "fox_ani")
			{
				_animation = new String[] { "idle01", "happy" };
				target_name = "fox";
				target_scale = 0.775f;
			}
			else if (Toy_Name == "deer_ani")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "deer";
				target_scale = 0.775f;
			}
			else if (Toy_Name == "soodal_ani")
			{
				_animation = new String[] { "idle01", "happy", "tap" };
				target_name = "soodal";
				target_scale = 0.8f;
			}
			is_change_loop_count = true;
			UpdateForPets();
			LoadSpine();
		}

		public String TargetName()
		{
			return target_name;
		}

		public String ToyName()
		{
			return Toy_Name;
		}

		public float TargetScale()
		{
			return target_scale;
		}

		private void LoadSpine()
		{
			// The skeleton data must already be registered under Toy_Name, because the dictionary
			// indexer throws KeyNotFoundException for an unknown key.
			skeleton = new Spine.Skeleton(Toy_Blast.GamePlay.Instance._skeletonData[Toy_Name]);

			var stateData = new Spine.AnimationStateData(skeleton.Data);
			state = new Spine.AnimationState(stateData);

			// These two names get an empty completion handler, so their animations never chain
			// into a reaction.
			if (Toy_Name == "MissionComplete" || Toy_Name == "ui_tuto_hand")
				state.Complete += state_Complete2;
			else
				state.Complete += state_Complete;
		}

		public void Initialize()
		{
			// Starts the looping base animation on track 0, chosen by index into the skeleton's
			// animation list: 4 for tuto_bear, 1 for panda and dog, and 0 otherwise. The indices
			// depend on the order in which the animations are stored in the data.
			if (Toy_Name == "tuto_bear")
			{
				state.ClearTracks();
				state.SetAnimation(0, state.Data.SkeletonData.Animations[4], true);
			}
			else if (Toy_Name == "panda")
			{
				state.ClearTracks();
				state.SetAnimation(0, state.Data.SkeletonData.Animations[1], true);
			}
			else if (Toy_Name == "dog")
			{
				state.ClearTracks();
				state.SetAnimation(0, state.Data.SkeletonData.Animations[1], true);
			}
			else
			{
				state.ClearTracks();
				state.SetAnimation(0, state.Data.SkeletonData.Animations[0], true);
			}
		}

		public void SetAnimation(int animation_index)
		{
			// Ignored while a one-shot reaction is running. state_Complete clears the flag when
			// the reaction on track 1 ends.
			if (!isChangeAnimation)
			{
				// dog always plays animation 2, whatever index is passed.
				if (Toy_Name == "dog")
				{
					isChangeAnimation = true;
					state.ClearTracks();
					state.SetAnimation(1, state.Data.SkeletonData.Animations[2], false);
				}
				else {
					isChangeAnimation = true;
					state.ClearTracks();
					state.SetAnimation(1, state.Data.SkeletonData.Animations[animation_index], false);
				}
			}
		}

		public void SetAnimation(int animation_index, int trackIndex)
		{

			// Plays once with no guard and without setting isChangeAnimation, so what happens on
			// completion depends only on the track chosen.
			state.ClearTracks();
			state.SetAnimation(trackIndex, state.Data.SkeletonData.Animations[animation_index], false);
		}

		public void SetNewSkeletonData(String key)
		{
			// target_name is first derived by stripping "_ani", so "fox_ani" gives "fox", and
			// SetNewValues then overwrites it for the names it knows. The state that LoadSpine
			// builds is then replaced here by a fresh one wired to state_Complete.
			Toy_Name = key;


			target_name = key.Replace("_ani", "");
			SetNewValues(Toy_Name);
			var stateData = new Spine.AnimationStateData(skeleton.Data);
			state = new Spine.AnimationState(stateData);
			state.Complete += state_Complete;
		}

		public void SetAnimation(String animation_name, int trackIndex = 3, bool isLoop = true)
		{
			// Plays by name rather than by index, looping by default on track 3, which
			// state_Complete does not react to.
			state.ClearTracks();
			state.SetAnimation(trackIndex, animation_name, isLoop);
		}

		public void Update(float dt)
		{
			// dt is in milliseconds and Spine expects seconds, so 16.7 becomes 0.0167. The pose is
			// applied before world transforms are computed, so Draw sees this frame's bones.
			state.Update(dt / 1000f);
			state.Apply(skeleton);
			skeleton.UpdateWorldTransform();
		}

		public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, float x, float y)
		{
			// The caller's SpriteBatch must be between Begin and End. It is ended so the skeleton
			// renderer can draw, then begun again, deferred, with the camera view at the origin
			// and default states, which replaces any other settings the caller had used.
			skeleton.X = x;
			skeleton.Y = y;

			spriteBatch.End();

			Toy_Blast.GamePlay.Instance.screenManager.skeletonRenderer.Begin();
			Toy_Blast.GamePlay.Instance.screenManager.skeletonRenderer.Draw(skeleton);
			Toy_Blast.GamePlay.Instance.screenManager.skeletonRenderer.End();

			Microsoft.Xna.Framework.Matrix cameraView = Toy_Blast.GamePlay.Instance.screenManager._camera.GetViewMatrix(new Microsoft.Xna.Framework.Vector2(0, 0));

			spriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, null, null, null, null, null, cameraView);

		}

		public void UpdateForPets()
		{
			// Draws a count from 2 to 9, since the upper bound of Next is exclusive, only when
			// flagged. It then clears the flag so the count stays fixed until the next reaction.
			if (is_change_loop_count)
            {
				random_loop_count = MainPage.ran.Next(2, 10);
				is_change_loop_count = false;
            }			
		}

		void state_Complete(Spine.AnimationState state, int trackIndex, int loopCount)
		{
			// Runs each time a track completes a pass. Completion of track 1 always releases the
			// reaction lock first.
			if (trackIndex == 1)
				isChangeAnimation = false;
			// panda and dog return to looping animation 1 after a reaction and never start random
			// ones.
			if (Toy_Name == "panda" || Toy_Name == "dog")
			{
				if (trackIndex == 1)
				{
					isChangeAnimation = false;
					state.ClearTracks();
					state.SetAnimation(0, state.Data.SkeletonData.Animations[1], true);
				}
			}
			else if (Toy_Name != "rabbit_ani" && Toy_Name != "rabbit_ani2" && Toy_Name != "rabbit_ani3")
			{
				// For every other pet except the rabbit variants, an idle loop count equal to
				// random_loop_count triggers a one-shot reaction on track 1. Example: with
				// random_loop_count at 4, the fourth completed idle pass plays a random entry such
				// as "happy", and the flag makes the next UpdateForPets draw a new count.
				if (trackIndex == 0)
				{
					if (loopCount == random_loop_count)
					{
						is_change_loop_count = true;
						state.ClearTracks();
						state.SetAnimation(1, _animation[MainPage.ran.Next(0, _animation.Length)], false);
					}
				}
				else if (trackIndex == 1)
				{
					// When the reaction ends, the pet goes back to looping "idle00" on track 0.
					state.ClearTracks();
					state.SetAnimation(0, "idle00", true);
				}
			}
		}

		/// <summary>
		/// Empty handler attached for the two names that do not chain animations.
		/// </summary>
		void state_Complete2(Spine.AnimationState state, int trackIndex, int loopCount)
		{
		}
	}

	/// <summary>
	/// Base for screens, holding layout defaults, ad flags and input state. Most values are read
	/// through the ScreenManager assigned to screenManager, so that property must be set before
	/// drawing or loading assets.
	/// </summary>
	public abstract class GameScreen
	{
		private int ButtonWidth = 200;

		private int ButtonHeight = 70;

		private float TextScaling = 1f;

		private System.Collections.Generic.List<string> WordsString = new System.Collections.Generic.List<string>();
		/// <summary>
		/// The top-ad flag is stored in isMicrosoftAd and the bottom-ad flag in isGoogleAd, exposed
		/// through isTopAddAvailable and isBottomAddAvailable.
		/// </summary>
		private bool isMicrosoftAd;
		private bool isServerAdd;
		private bool isGoogleAd;
		private bool isMousePressed;

		private int buttonNumber = -1;

		private static Microsoft.Xna.Framework.Graphics.SpriteFont font;

		private bool isButtonClicked;
		private ScreenManager myScreenManager;
		private Microsoft.Xna.Framework.Input.Touch.GestureType gestureType;

		public int ButtonNumber
		{
			get
			{
				return buttonNumber;
			}
			set
			{
				buttonNumber = value;
			}
		}

		public bool IsButtonClicked
		{
			get
			{
				return isButtonClicked;
			}
			set
			{
				isButtonClicked = value;
			}
		}

		public int Button_Width
		{
			get
			{
				return ButtonWidth;
			}
			set
			{
				ButtonWidth = value;
			}
		}

		public bool isMouse_Pressed
		{
			get
			{
				return isMousePressed;
			}
			set
			{
				isMousePressed = value;
			}
		}
		public Microsoft.Xna.Framework.Graphics.SpriteFont Bitmap_Font
		{
			get
			{
				return screenManager._bitmapFont;
			}
		}
		public int Button_Height
		{
			get
			{
				return ButtonHeight;
			}
			set
			{
				ButtonHeight = value;
			}
		}
		public float Text_Scaling
		{
			get
			{
				return TextScaling;
			}
			set
			{
				TextScaling = value;
			}
		}
		public System.Collections.Generic.List<string> wordsList
		{
			get
			{
				return WordsString;
			}
			set
			{
				WordsString = value;
			}
		}
		public bool isServerAddAvailable
		{
			get
			{
				return isServerAdd;
			}
			set
			{
				isServerAdd = value;
			}
		}

		public bool isTopAddAvailable
		{
			get
			{
				return isMicrosoftAd;
			}
			protected set
			{
				isMicrosoftAd = value;
			}
		}

		public bool isBottomAddAvailable
		{
			get
			{
				return isGoogleAd;
			}
			protected set
			{
				isGoogleAd = value;
			}
		}



		public Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch
		{
			get
			{
				return screenManager.spriteBatch;
			}

		}

		public ScreenManager screenManager
		{
			get
			{
				return myScreenManager;
			}
			set
			{
				myScreenManager = value;
			}
		}

		public static Microsoft.Xna.Framework.Graphics.SpriteFont gameFont
		{
			get
			{
				return ScreenManager.GameFont;
			}
		}

		public static Microsoft.Xna.Framework.Graphics.SpriteFont ArialFont
		{
			get
			{
				return ScreenManager.ArialFont;
			}
		}

		/// <summary>
		/// Setting this also writes TouchPanel.EnabledGestures, so the screen that assigns it
		/// decides which gestures the whole game receives.
		/// </summary>
		public Microsoft.Xna.Framework.Input.Touch.GestureType myGestureType
		{
			get
			{
				return gestureType;
			}
			set
			{
				gestureType = value;
				Microsoft.Xna.Framework.Input.Touch.TouchPanel.EnabledGestures = value;
			}
		}

		/// <summary>
		/// gesture and MouseState read and write static ScreenManager fields, so every screen
		/// shares the same latest input.
		/// </summary>
		public Microsoft.Xna.Framework.Input.Touch.GestureSample gesture
		{
			get
			{
				return ScreenManager.gesture;
			}
			protected set
			{
				ScreenManager.gesture = value;
			}
		}

		public Microsoft.Xna.Framework.Input.MouseState MouseState
		{
			get
			{
				return ScreenManager.mouseState;
			}
			protected set
			{
				ScreenManager.mouseState = value;
			}
		}

		public int Device_Width
		{
			get
			{
				return screenManager.device_width;
			}
		}

		public int Device_Height
		{
			get
			{
				return screenManager.device_height;
			}
		}
		/// <summary>
		/// Scratch values shared by all screens. The helpers below overwrite them and return them
		/// by value.
		/// </summary>
		static Microsoft.Xna.Framework.Rectangle rect = new Microsoft.Xna.Framework.Rectangle(0, 0, 0, 0);
		static Microsoft.Xna.Framework.Vector2 vect = new Microsoft.Xna.Framework.Vector2(0, 0);
		static Microsoft.Xna.Framework.Color _color = Microsoft.Xna.Framework.Color.White;

		public virtual void Initialize()
		{

		}

		public virtual void ReInitialize()
		{

		}

		public virtual void LoadContent()
		{

		}

		public virtual void Draw(Microsoft.Xna.Framework.GameTime gameTime)
		{
			// The banner is drawn only when server ads are flagged and the click URL is non-empty.
			// Derived screens that override Draw must call the base method to keep it.
			if (isServerAddAvailable && screenManager._bannerAd.CLickURL != null && screenManager._bannerAd.CLickURL != "")
			{
				spriteBatch.Draw(screenManager._bannerAd.Adimage, screenManager.adProviderRectangle, null, Microsoft.Xna.Framework.Color.White);
			}
		}

		/// <summary>
		/// Draws a string of decimal digits from the _num_font sheet, using _num_rect[d] as the
		/// source rectangle for digit d. Height is fixed at 43 * scale, and each digit's width is
		/// its source width times scale, which also advances x. Example: at scale 0.5 with source
		/// widths 30 and 40, "12" draws at x and x + 15 and is 35 pixels wide. Any non-digit
		/// character makes Convert.ToInt32 throw.
		/// </summary>
		public void DrawNumber(String number, float scale, int x, int y, Microsoft.Xna.Framework.Color color)
		{
			int chars = number.Length;
			int width = 0;
			int height = (int)(scale * 43);
			int drawnWidth = 0;
			int _index = -1;
			int widthModifier = 0;
			for (int a = 0; a < chars; a++)
			{
				_index = Convert.ToInt32(number.Substring(a, 1));
				width = (int)(screenManager._num_rect[_index].Width * scale);

				spriteBatch.Draw(screenManager._num_font, Rectangle(x + drawnWidth, y, width, height), screenManager._num_rect[_index], color);
				widthModifier = (int)(screenManager._num_rect[_index].Width * scale);
				drawnWidth += widthModifier;
			}
		}

		/// <summary>
		/// Returns the total width DrawNumber covers for the same string and scale, under the same
		/// digits-only rule.
		/// </summary>
		public float GetNumberWidth(String number, float scale)
		{
			int chars = number.Length;
			int width = (int)(scale * 60);
			int drawnWidth = 0;
			int _index = -1;
			for (int a = 0; a < chars; a++)
			{
				_index = Convert.ToInt32(number.Substring(a, 1));
				width = (int)(screenManager._num_rect[_index].Width * scale);
				drawnWidth += width;
			}
			return drawnWidth;
		}

		public virtual void SetAdRectangle()
		{

		}

		public virtual void Update(Microsoft.Xna.Framework.GameTime gameTime)
		{

		}

		public virtual void UpdateConfiguration()
		{

		}

		public virtual void UnloadContent()
		{

		}

		/// <summary>
		/// Loads through screenManager's content manager, which returns the cached asset on
		/// repeated loads of the same name.
		/// </summary>
		public T LoadAsset<T>(string assetsName)
		{
			return screenManager.screenManagerContent.Load<T>(assetsName);
		}

		/// <summary>
		/// Uses the passed manager, not the screenManager property, so it works while that property
		/// is still unset.
		/// </summary>
		public T LoadAsset<T>(string assetsName, ScreenManager screenManager)
		{
			return screenManager.screenManagerContent.Load<T>(assetsName);
		}

		/// <summary>
		/// Rectangle, Vector2 and Color are structs, so this helper and the two below return a copy
		/// of the shared static value. A result the caller holds is not changed by later calls.
		/// </summary>
		public Microsoft.Xna.Framework.Rectangle Rectangle(int x, int y, int width, int height)
		{
			rect.X = x;
			rect.Y = y;
			rect.Width = width;
			rect.Height = height;
			return rect;
		}

		public Microsoft.Xna.Framework.Vector2 Vector2(float x, float y)
		{
			vect.X = x;
			vect.Y = y;
			return vect;
		}

		/// <summary>
		/// Starts from the last color built rather than from white, but all four channels are
		/// overwritten, so the result depends only on the arguments.
		/// </summary>
		public Microsoft.Xna.Framework.Color ColorUpdate(byte R, byte G, byte B, byte A)
		{
			_color.R = R;
			_color.G = G;
			_color.B = B;
			_color.A = A;
			return _color;
		}
	}

}

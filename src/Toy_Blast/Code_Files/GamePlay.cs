using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using TweenEngine;
using Toy_Blast.Code_Files.Fixed_Items;

namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// The art of one item name: the sprite frame, the sheet it is cut from (the same index in
    /// _assets and LevelPage._textures) and its draw scale.
    /// </summary>
    class Image_Mapping
    {
        public string image_name;
        public int texture_index;
        public float scale;

        public Image_Mapping(string _image_name, int _texture_index, float _scale = 1f)
        {
            image_name = _image_name;
            texture_index = _texture_index;
            scale = _scale;
        }
    }

    /// <summary>
    /// The board. It is created as soon as anything reads Instance (the save loads the power
    /// flags into it before any screen exists), so the constructor touches no content.
    /// </summary>
    partial class GamePlay : GameScreen
    {
        private static GamePlay _instance;
        public static GamePlay Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GamePlay();
                }
                return _instance;
            }
        }

        protected GamePlay()
        {
        }

        #region Board
        public static string[,] _matrix;
        public static string[,] _block_type_matrix;
        public static int rows;
        public static int cols;
        public static float leftGap;
        public static float upperGap;
        public static float imageWidth = 50;
        public static float imageHeight = 50;
        public float scale_for_orientation = 1f;
        public bool[,] _is_adjacent_touch;
        public bool[,] _ufo_matrix;
        public bool[,] _Bubble_matrix;
        public int[,] _bombMovesMatrix;
        public int _bombMovesCount;
        public Color[] _timer_bomb_moves_color_actual;
        public SuperNova_Particle_Effect _rope_burn;
        public Xml_Animation _color_effect;
        public List<Block> _listOfMatchedBlock = new List<Block>();
        public List<NewBlock> _list_of_new_created_blocks = new List<NewBlock>();
        public List<string> _random_indexes = new List<string>();
        public List<string> _initial_indexes = new List<string>();
        public List<string> _crystal_indexes = new List<string>();
        public Dictionary<string, int> _remaining_new_resource_count = new Dictionary<string, int>();
        public Dictionary<int, List<string>> specific_colmun_element = new Dictionary<int, List<string>>();
        #endregion

        #region Art
        public static Dictionary<string, SpriteReader.SpriteFrame> _sprites = new Dictionary<string, SpriteReader.SpriteFrame>();
        public Texture2D[] _assets;
        public Texture2D[] SpriteArray;
        public Texture2D[] _particle;
        public Dictionary<string, Image_Mapping> _image_mapping_data = new Dictionary<string, Image_Mapping>();
        public string[] _blocks_color = { "Purple", "Blue", "Green", "Yellow", "Red", "Orange" };
        public Dictionary<string, Spine.SkeletonData> _skeletonData = new Dictionary<string, Spine.SkeletonData>();
        public List<Spine.SkeletonData> _animation_data = new List<Spine.SkeletonData>();
        #endregion

        #region Specials, tools, effects
        public List<SpecialGemCreation> _listOfSpecialCreate = new List<SpecialGemCreation>();
        public bool[] is_power_active = new bool[5];
        public List<Toy_Blast.Code_Files.SuperNova_Particle_Effect> _supernova_particle_effects = new List<Toy_Blast.Code_Files.SuperNova_Particle_Effect>();
        public List<BurstAnimation> _listofBurst = new List<BurstAnimation>();
        public List<ShowPoints> listOfMovingScore = new List<ShowPoints>();
        public List<Toy_Blast.SpineAnimation> _listOfSpineAnimations = new List<Toy_Blast.SpineAnimation>();
        public List<Xml_Animation> _xml_animations = new List<Xml_Animation>();
        public List<Xml_Animation> _xml_animations_to_complete = new List<Xml_Animation>();
        #endregion

        #region Obstacles and fixed items
        public List<FixedGrid> _list_of_fixed_items = new List<FixedGrid>();
        public List<MatrixUpdateObjects> _listOfMatrixUpdation = new List<MatrixUpdateObjects>();
        public bool isCreateIce;
        public bool isCrystalChange;
        public bool isIceDeleted;
        public List<Point> _listOfIce = new List<Point>();
        public List<Bowling_Board> _listOfBowling = new List<Bowling_Board>();
        public List<StackerRing> _listOfStack = new List<StackerRing>();
        public List<Statue> _listOfStatue = new List<Statue>();
        public List<ProjectileMotion> listOfProjectileStone = new List<ProjectileMotion>();
        #endregion

        #region Targets, toys, score
        public List<Target> _list_of_target = new List<Target>();
        public List<Collect> _listOfCollect = new List<Collect>();
        public List<GamePets> _listof_toys = new List<GamePets>();
        public GamePets panda_game;
        public List<PetRun> _pet_rescued = new List<PetRun>();
        public List<string> _pet_generate_indexes = new List<string>();
        public int pet_rescued_count;
        public int counter_for_generate_toys;
        public static bool is_generate_toys;
        public List<int> specific_column_for_toys = new List<int>();
        public static int levelNumber;
        public static int levelScore;
        public static int levelStar;
        public static int starCount;
        public static int moves;
        public static float stepSize;
        public float bar_length;
        public float bar_total_width;
        public int retry_count;
        public static bool is_user_rewarded;
        public Penguin_Rescue.SpineAnimation _video_ad;
        public bool canGoFurther;
        public static bool isGameSummaryPage;
        public bool canDetectTouch;
        #endregion

        /// <summary>Score of each star, from the level data; the third fills the bar.</summary>
        public int[] _star_scores = new int[3];
        /// <summary>A move is being resolved: clears, falls and the after-move phase.</summary>
        bool isMoveRunning;
        bool isAfterMoveDone;
        bool isLevelWon;
        /// <summary>Out of moves: 0 offers the video, 1 the purchase, 2 ends the level.</summary>
        int outOfMovesStep;
        const int points_per_piece = 10;
        const int extra_moves = 5;

        #region Content
        /// <summary>
        /// Loads the board's art once, at the splash preload; the pets and the map need the Spine
        /// data and the mapping right after it.
        /// </summary>
        public override void LoadContent()
        {
            _assets = new Texture2D[34];
            for (int i = 0; i < _assets.Length; i++)
            {
                _assets[i] = LoadAsset<Texture2D>("gamePage\\" + i);
            }
            SpriteArray = new Texture2D[41];
            for (int i = 0; i < SpriteArray.Length; i++)
            {
                SpriteArray[i] = LoadAsset<Texture2D>("SpriteArray\\" + i);
            }
            _particle = new Texture2D[51];
            for (int i = 0; i < _particle.Length; i++)
            {
                _particle[i] = LoadAsset<Texture2D>("particle\\" + i);
            }
            GameSummary.Instance.gameSummaryImage = LoadAsset<Texture2D>("gamePage\\summary");
            GameSummary.Instance.effect = LoadAsset<Texture2D>("gamePage\\effect");

            string[] names;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(TitleContainer.OpenStream("Content/animation/skeletons.txt")))
            {
                names = reader.ReadToEnd().Split('\n');
            }
            foreach (string name in names)
            {
                if (name.Trim() != "")
                {
                    Spine.Atlas atlas = new Spine.Atlas("animation//" + name.Trim() + ".atlas", new Spine.XnaTextureLoader(screenManager.GraphicsDevice));
                    _skeletonData[name.Trim()] = new Spine.SkeletonJson(atlas).ReadSkeletonData("animation//" + name.Trim() + ".json");
                }
            }
            Load_Image_Mapping();
            _timer_bomb_moves_color_actual = new Color[] { Color.MediumPurple, Color.DeepSkyBlue, Color.LimeGreen, Color.Gold, Color.Red, Color.Orange };
            panda_game = new GamePets("panda_ani");
            _listof_toys.Clear();
            foreach (string pet in new string[] { "panda_ani", "lion_ani", "rabbit_ani", "soodal_ani" })
            {
                _listof_toys.Add(new GamePets(pet));
            }
            _rope_burn = new SuperNova_Particle_Effect("bomb_rope", Microsoft.Xna.Framework.Vector2.Zero);
            base.LoadContent();
        }

        /// <summary>
        /// Every item name that can be drawn, spawned or collected, each on the main sheet (13) under
        /// a frame of its own name. Cells of the big obstacles draw themselves and have no entry.
        /// </summary>
        void Load_Image_Mapping()
        {
            _image_mapping_data.Clear();
            List<string> names = new List<string>();
            for (int color = 1; color <= 6; color++)
            {
                foreach (string prefix in new string[] { "Move_Block", "Move_Block_Crystal", "Move_Block_Bmb", "Move_Hat", "Move_Jar", "Fixed_Jar", "Move_Color_Blast_", "Fixed_Color_Blast_", "Fixed_Cage_Block", "Fixed_Brick_Block", "Bowling_Pin" })
                {
                    names.Add(prefix + color);
                }
            }
            names.AddRange(new string[] {
                "Move_Vertical_Blast", "Move_Horizontal_Blast", "Move_Bomb_Blast", "Move_Cross_Blast",
                "Fixed_Vertical_Blast", "Fixed_Horizontal_Blast", "Fixed_Bomb_Blast",
                "Move_Toy_One", "Move_Toy_Two", "Move_Toy_Three", "Move_Toy_Four", "Move_Toy_Five",
                "Fixed_Toy_One", "Fixed_Toy_Two", "Fixed_Toy_Three", "Fixed_Toy_Four", "Fixed_Toy_Five",
                "Fixed_Ice", "Fixed_Cage_Ice", "Fixed_Brick", "Fixed_Brick_Layer_One", "Fixed_Brick_Layer_Two",
                "Fixed_Brick_Layer_Three", "Fixed_Brick_Layer_Four", "Move_Easter_Egg", "Move_Chocolate_Egg",
                "Fixed_Easter_Egg", "Fixed_Pig_Bank", "Move_Pig_Bank", "Fixed_Thief_Pig", "Move_Thief_Pig",
                "Fixed_Beach", "Move_Beach", "Move_Pumpkin_One", "Move_Pumpkin_Two", "Move_Pumpkin_Three",
                "Move_Duck_Yes", "Move_Duck", "Move_Gum", "Fixed_Gum", "Fixed_Coin_One", "Fixed_Coin_Two",
                "Fixed_Coin_Three", "Fixed_Coin_Four", "Move_Soap", "Move_Cat_Close", "Move_Cat_Open", "Move_Cat",
                "Move_Ufo_One", "Move_Ufo_Two", "Move_Fly", "Move_Fly_Lock", "Move_Shell", "Bubble", "Move_Crab",
                "Move_Ginger", "Box_Teddy", "Fixed_Metal", "Toast", "Fixed_Igloo", "Fixed_Rotor_Bubble",
                "Fixed_Ring_One", "Fixed_Ring_Two", "Fixed_Ring_Three", "Hat", "Cage", "Jar", "Colored_Brick",
                "ButterFly", "Pearl", "Chicken", "Tube", "Coin", "Bowling_Pin", "Colored_Bowling_Pin", "Ring",
                "Four_Colored_Rotor", "Five_Colored_Rotor", "Six_Colored_Rotor", "Collect_Color_Blast", "H_V_Blast"
            });
            foreach (string name in names)
            {
                _image_mapping_data[name] = new Image_Mapping(name, 13);
            }
            // Cells whose frames are not 50x50.
            _image_mapping_data["Toast"].scale = 0.25f;
            _image_mapping_data["Chicken"].scale = 0.78f;
        }
        #endregion

        #region Level start
        /// <summary>
        /// Resets the state of one level. It loads nothing and needs no screen, since the level map
        /// calls it before reading a level's targets for its panel.
        /// </summary>
        public override void Initialize()
        {
            _listOfMatchedBlock.Clear();
            _list_of_new_created_blocks.Clear();
            _listOfSpecialCreate.Clear();
            _listOfCollect.Clear();
            _supernova_particle_effects.Clear();
            _listofBurst.Clear();
            listOfMovingScore.Clear();
            _listOfSpineAnimations.Clear();
            _xml_animations.Clear();
            _xml_animations_to_complete.Clear();
            _list_of_fixed_items.Clear();
            _listOfMatrixUpdation.Clear();
            _listOfIce.Clear();
            _listOfBowling.Clear();
            _listOfStack.Clear();
            _listOfStatue.Clear();
            listOfProjectileStone.Clear();
            _pet_rescued.Clear();
            _pet_generate_indexes.Clear();
            specific_column_for_toys.Clear();
            specific_colmun_element.Clear();
            _remaining_new_resource_count.Clear();
            is_generate_toys = false;
            pet_rescued_count = 0;
            counter_for_generate_toys = 0;
            isCreateIce = false;
            isCrystalChange = false;
            isIceDeleted = false;
            isMoveRunning = false;
            isAfterMoveDone = false;
            isLevelWon = false;
            outOfMovesStep = 0;
            canGoFurther = false;
            canDetectTouch = false;
            levelScore = 0;
            levelStar = 0;
            starCount = 0;
            bar_length = 0;
            base.Initialize();
        }

        /// <summary>
        /// Sizes the matrices for rows x cols, empty and with no timers, and centres the board under
        /// the top bar.
        /// </summary>
        public void Create_Matrices()
        {
            _matrix = new string[rows, cols];
            _block_type_matrix = new string[rows, cols];
            _is_adjacent_touch = new bool[rows, cols];
            _ufo_matrix = new bool[rows, cols];
            _Bubble_matrix = new bool[rows, cols];
            _bombMovesMatrix = new int[rows, cols];
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    _matrix[row, col] = "Blank";
                    _block_type_matrix[row, col] = "";
                    _bombMovesMatrix[row, col] = -1;
                }
            }
            leftGap = (480 - cols * imageWidth) / 2;
            upperGap = 190 + (10 - rows) * imageHeight / 2;
        }

        /// <summary>
        /// Starts level levelNumber afresh: from the map's Play button, the pause box's restart and
        /// the summary's retry. The splash preload only shows the screen once, with no level.
        /// </summary>
        public override void ReInitialize()
        {
            myGestureType = GestureType.Tap;
            if (SplashScreen.isSplash)
            {
                return;
            }
            Initialize();
            LevelMatrix.Instance.Level(levelNumber);
            bar_total_width = 200;
            stepSize = bar_total_width / _star_scores[2];
            isGameSummaryPage = false;
            is_user_rewarded = false;
            BuyScreen.isBuyScreen = false;
            Start_Level();
            canDetectTouch = true;
            base.ReInitialize();
        }
        #endregion

        #region Play
        public override void Update(GameTime gameTime)
        {
            Update_Effects(gameTime);
            if (canGoFurther)
            {
                // The purchase of moves was declined.
                canGoFurther = false;
                Level_Failed();
            }
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap && canDetectTouch && !isMoveRunning)
                {
                    Tap(screenManager._camera.ScreenToWorld(gesture.Position));
                }
            }
            Update_Move();
            Update_Specials();
            base.Update(gameTime);
        }

        /// <summary>
        /// Every list of moving things is run from its end, because its items remove themselves.
        /// </summary>
        void Update_Effects(GameTime gameTime)
        {
            for (int i = _listOfMatchedBlock.Count - 1; i >= 0; i--)
            {
                if (i < _listOfMatchedBlock.Count)
                    _listOfMatchedBlock[i].Update(i);
            }
            for (int i = _listOfSpecialCreate.Count - 1; i >= 0; i--)
                _listOfSpecialCreate[i].Update(i);
            for (int i = _list_of_new_created_blocks.Count - 1; i >= 0; i--)
                _list_of_new_created_blocks[i].Update(i);
            for (int i = _listOfCollect.Count - 1; i >= 0; i--)
                _listOfCollect[i].Update(i);
            for (int i = _supernova_particle_effects.Count - 1; i >= 0; i--)
            {
                if (i < _supernova_particle_effects.Count)
                    _supernova_particle_effects[i].Update(gameTime, i);
            }
            for (int i = _listofBurst.Count - 1; i >= 0; i--)
                _listofBurst[i].Update(i);
            for (int i = listOfMovingScore.Count - 1; i >= 0; i--)
                listOfMovingScore[i].Update();
            for (int i = _listOfSpineAnimations.Count - 1; i >= 0; i--)
            {
                if (i < _listOfSpineAnimations.Count)
                    _listOfSpineAnimations[i].Update(gameTime, new Vector2(Device_Width / 2, Device_Height / 2));
            }
            for (int i = _pet_rescued.Count - 1; i >= 0; i--)
                _pet_rescued[i].Update(gameTime.ElapsedGameTime.Milliseconds, i);
            for (int i = 0; i < _list_of_target.Count; i++)
                _list_of_target[i].Update();
            _rope_burn.ContinuousUpdate(gameTime);
            panda_game.Update(gameTime.ElapsedGameTime.Milliseconds);
            if (_video_ad != null)
                _video_ad.UpdatePosition(gameTime, new Vector2(Device_Width - 55, 120));
            Update_Items(gameTime);
            Update_Obstacles(gameTime);
        }

        /// <summary>
        /// A tap on the top bar's video offer plays a video for moves; a tap on a cell plays it.
        /// </summary>
        void Tap(Vector2 position)
        {
            if (screenManager.Is_Any_Vidoe_Ad_Available() && new Rectangle(Device_Width - 100, 60, 90, 100).Contains(position))
            {
                ScreenManager.free_coins = false;
                is_user_rewarded = false;
                screenManager.ShowRewardedVideo();
                return;
            }
            if (Tap_Tool(position))
            {
                return;
            }
            if (position.X < leftGap || position.Y < upperGap)
            {
                return;
            }
            int col = (int)((position.X - leftGap) / imageWidth);
            int row = (int)((position.Y - upperGap) / imageHeight);
            if (row >= rows || col >= cols)
            {
                return;
            }
            if (Tap_Special(row, col))
            {
                Start_Move();
                return;
            }
            int color = Color_Of(_matrix[row, col]);
            if (color < 0)
            {
                return;
            }
            List<Point> group = Find_Group(row, col);
            // A lone piece does nothing and costs no move.
            if (group.Count < 2)
            {
                return;
            }
            Start_Move();
            List<Block> blocks = new List<Block>();
            foreach (Point cell in group)
            {
                blocks.Add(new Block(cell.X, cell.Y));
                listOfMovingScore.Add(new ShowPoints(Cell_Center(cell.X, cell.Y), points_per_piece, _matrix[cell.X, cell.Y]));
            }
            Damage_Neighbours(group, color.ToString());
            string special = Special_For_Group(group.Count, color);
            // Hats, jars and bubbled cubes take their hit through Block, as in a small group; the
            // other cubes fly into the special, which lands on the tapped cell or else on a cube.
            List<Block> cubes = blocks.FindAll(b => _matrix[b.Row, b.Col].StartsWith("Move_Block") && !_Bubble_matrix[b.Row, b.Col]);
            if (special != null && cubes.Count >= 2)
            {
                Block at = cubes.Find(b => b.Row == row && b.Col == col) ?? cubes[0];
                _listOfMatchedBlock.AddRange(blocks.FindAll(b => !cubes.Contains(b)));
                _listOfSpecialCreate.Add(new SpecialGemCreation(cubes, at.Row, at.Col, special));
                AudioManager.PlaySound("special" + MainPage.ran.Next(0, 4));
            }
            else
            {
                _listOfMatchedBlock.AddRange(blocks);
                AudioManager.PlayEffect("match");
            }
        }

        /// <summary>
        /// A move costs one of the moves and opens a new hit pass, in which each cell may be hit
        /// once.
        /// </summary>
        void Start_Move()
        {
            moves--;
            canDetectTouch = false;
            isMoveRunning = true;
            isAfterMoveDone = false;
            isIceDeleted = false;
            New_Pass();
        }

        public void New_Pass()
        {
            Array.Clear(_is_adjacent_touch);
            for (int i = 0; i < _listOfStatue.Count; i++)
                _listOfStatue[i].Reset();
            for (int i = 0; i < _listOfStack.Count; i++)
                _listOfStack[i]._is_adjacent_touch = false;
        }

        /// <summary>
        /// The colour digit (1..6) of a piece that joins a same-colour group, or -1.
        /// </summary>
        public static int Color_Of(string value)
        {
            if (value.StartsWith("Move_Block") || value.StartsWith("Move_Hat") || value.StartsWith("Move_Jar"))
            {
                char last = value[value.Length - 1];
                if (last >= '1' && last <= '6')
                {
                    return last - '0';
                }
            }
            return -1;
        }

        /// <summary>
        /// The touching cells (up, down, left, right) of the tapped piece's colour.
        /// </summary>
        public List<Point> Find_Group(int row, int col)
        {
            int color = Color_Of(_matrix[row, col]);
            List<Point> group = new List<Point>();
            bool[,] seen = new bool[rows, cols];
            Stack<Point> open = new Stack<Point>();
            open.Push(new Point(row, col));
            seen[row, col] = true;
            while (open.Count > 0)
            {
                Point cell = open.Pop();
                group.Add(cell);
                foreach (Point next in Neighbours(cell.X, cell.Y))
                {
                    if (!seen[next.X, next.Y] && Color_Of(_matrix[next.X, next.Y]) == color)
                    {
                        seen[next.X, next.Y] = true;
                        open.Push(next);
                    }
                }
            }
            return group;
        }

        public static IEnumerable<Point> Neighbours(int row, int col)
        {
            if (row > 0) yield return new Point(row - 1, col);
            if (row < rows - 1) yield return new Point(row + 1, col);
            if (col > 0) yield return new Point(row, col - 1);
            if (col < cols - 1) yield return new Point(row, col + 1);
        }

        public static Vector2 Cell_Center(int row, int col)
        {
            return new Vector2(leftGap + col * imageWidth + imageWidth / 2, upperGap + row * imageHeight + imageHeight / 2);
        }

        /// <summary>
        /// Runs a move to its end: once nothing is clearing or flying, pieces fall and new ones drop
        /// in until the board is still; then the after-move phase, then the level's end is checked.
        /// </summary>
        void Update_Move()
        {
            if (!isMoveRunning || Is_Board_Busy())
            {
                return;
            }
            if (Fill_Board())
            {
                return;
            }
            if (!isAfterMoveDone)
            {
                isAfterMoveDone = true;
                After_Move();
                return;
            }
            isMoveRunning = false;
            Check_Level_End();
        }

        bool Is_Board_Busy()
        {
            return _listOfMatchedBlock.Count > 0 || _listOfSpecialCreate.Count > 0 || _xml_animations_to_complete.Count > 0
                || _list_of_new_created_blocks.Count > 0 || Is_Items_Busy() || Is_Obstacles_Busy();
        }

        /// <summary>
        /// Lets Move_ pieces fall into the empty cells below them and drops new pieces into the empty
        /// cells open to the top. Holes (None) are passed over; any other piece holds still and
        /// stops the fall. Returns whether anything started to move.
        /// </summary>
        public bool Fill_Board()
        {
            Array.Clear(NewBlock._gap);
            bool isMoving = false;
            for (int col = 0; col < cols; col++)
            {
                List<int> empty = new List<int>();
                for (int row = rows - 1; row >= 0; row--)
                {
                    string value = _matrix[row, col];
                    if (value == "None")
                    {
                        continue;
                    }
                    if (value == "Blank")
                    {
                        empty.Add(row);
                    }
                    else if (value.StartsWith("Move_"))
                    {
                        if (empty.Count > 0)
                        {
                            int final_row = empty[0];
                            empty.RemoveAt(0);
                            _list_of_new_created_blocks.Add(new NewBlock(row, col, final_row - row, true));
                            _block_type_matrix[row, col] = "";
                            _matrix[row, col] = "Blank";
                            empty.Add(row);
                            isMoving = true;
                        }
                    }
                    else
                    {
                        empty.Clear();
                    }
                }
                foreach (int row in empty)
                {
                    _list_of_new_created_blocks.Add(new NewBlock(row, col, 0, false));
                    isMoving = true;
                }
            }
            if (isMoving)
            {
                counter_for_generate_toys++;
            }
            return isMoving;
        }

        public bool Targets_Done()
        {
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                if (_list_of_target[i].Target_count > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every target reached wins; a timer bomb at zero loses at once, as moves defuse nothing;
        /// otherwise, out of moves, more moves are offered before the level is lost.
        /// </summary>
        void Check_Level_End()
        {
            if (Targets_Done())
            {
                isLevelWon = true;
                canDetectTouch = false;
                Toy_Blast.SpineAnimation missionComplete = new Toy_Blast.SpineAnimation("MissionComplete");
                missionComplete.Initialize();
                _listOfSpineAnimations.Add(missionComplete);
                AudioManager.PlaySound("win");
            }
            else if (Is_Level_Lost())
            {
                canDetectTouch = false;
                Level_Failed();
            }
            else if (moves <= 0)
            {
                canDetectTouch = false;
                outOfMovesStep = 0;
                Out_Of_Moves();
            }
            else
            {
                canDetectTouch = true;
            }
        }

        /// <summary>
        /// Offers a video for moves while one is available, then moves for coins to a player who
        /// has 50, then ends the level.
        /// </summary>
        void Out_Of_Moves()
        {
            if (outOfMovesStep == 0)
            {
                outOfMovesStep = 1;
                if (screenManager.Is_Any_Vidoe_Ad_Available())
                {
                    screenManager.setCurrentScreen(RewardVideoPopUp.Instance, true);
                    return;
                }
            }
            if (outOfMovesStep == 1)
            {
                outOfMovesStep = 2;
                if (MainPage.TotalCoins >= 50)
                {
                    BuyScreen.isBuyScreen = true;
                    canGoFurther = false;
                    canDetectTouch = false;
                    screenManager.setCurrentScreen(BuyScreen.Instance, true);
                    return;
                }
            }
            Level_Failed();
        }

        void Level_Failed()
        {
            GameSummary.isLevelComplete = false;
            isGameSummaryPage = true;
            AudioManager.PlaySound("failed");
            screenManager.setCurrentScreen(GameSummary.Instance, true);
        }

        /// <summary>
        /// The end of the MissionComplete animation: the stars and score are saved, the next level
        /// opens, the coins are given and the summary comes over the board.
        /// </summary>
        public void WinText()
        {
            for (int i = _listOfSpineAnimations.Count - 1; i >= 0; i--)
            {
                _listOfSpineAnimations.RemoveAt(i);
            }
            // Reaching every target is worth at least one star.
            levelStar = Math.Max(levelStar, 1);
            starCount = levelStar;
            MainPage.storeCoinForLevel();
            if (levelNumber == MainPage.LevelNumber)
            {
                MainPage.LevelNumber++;
            }
            GameSummary.coin_given = 5 * levelStar;
            MainPage.TotalCoins += GameSummary.coin_given;
            MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
            // The progress goes to the server too, where the player is signed in.
            screenManager._activiy.myfacebookvar.UpdateUserData();
            GameSummary.isLevelComplete = true;
            isGameSummaryPage = true;
            screenManager.setCurrentScreen(GameSummary.Instance, true);
        }

        /// <summary>
        /// Called as the score bar grows: each star score the level's score reaches earns its star.
        /// </summary>
        public void InterSectWithBar(float barLength)
        {
            while (levelStar < 3 && levelScore >= _star_scores[levelStar])
            {
                _supernova_particle_effects.Add(new SuperNova_Particle_Effect("game_star", Star_Position(levelStar)));
                levelStar++;
                starCount = levelStar;
                AudioManager.PlaySound("star_earn");
            }
        }

        Vector2 Star_Position(int star)
        {
            return new Vector2(bar_left + _star_scores[star] * stepSize, bar_top + 6);
        }

        #endregion
        #region Parts of a level that the specials, the obstacles and the fixed items add
        /// <summary>
        /// Places what the level data and the map add to a fresh board: obstacles and toys, the big
        /// obstacles and fixed items, then the boosters chosen on the level panel.
        /// </summary>
        void Start_Level()
        {
            Start_Obstacles();
            Start_Items();
            Start_Specials();
            // The board's pet idles a drawn number of loops between its reactions.
            panda_game.SetNewSkeletonData(panda_game.ToyName());
            panda_game.Initialize();
        }

        partial void Start_Obstacles();
        partial void Start_Items();
        partial void Start_Specials();
        partial void Update_Items(GameTime gameTime);
        partial void Draw_Items();
        partial void Draw_Tools();
        partial void Update_Specials();
        partial void Draw_Specials();
        partial void Draw_Cell_Extras(int row, int col);
        partial void After_Move();
        partial void Damage_Cells(List<Point> group, string color);
        partial void Damage_Items(List<Point> group, string color);
        partial void Update_Obstacles(GameTime gameTime);
        partial void Draw_Obstacles();

        /// <summary>
        /// The items first: they take the group's colour and mark their cells touched, so the
        /// colourless cell hits pass over them.
        /// </summary>
        void Damage_Neighbours(List<Point> group, string color)
        {
            Damage_Items(group, color);
            Damage_Cells(group, color);
        }

        /// <summary>A tap on an in-game tool; true when the tap was taken.</summary>
        private partial bool Tap_Tool(Vector2 position);
        /// <summary>A tap on a special piece fires it; true when it did.</summary>
        private partial bool Tap_Special(int row, int col);
        /// <summary>The special a group of this size becomes, or null.</summary>
        private partial string Special_For_Group(int size, int color);
        /// <summary>Obstacles or fixed items still at work after a move.</summary>
        private partial bool Is_Items_Busy();
        /// <summary>The after-move phase of the cell obstacles is still at work.</summary>
        private partial bool Is_Obstacles_Busy();
        /// <summary>The level is lost before its moves run out (a timer bomb at zero).</summary>
        private partial bool Is_Level_Lost();
        #endregion

        #region Helpers the board objects call
        /// <summary>
        /// The first target whose item name is exactly index, and its slot; else false and -1.
        /// </summary>
        public bool ResourcesToCollect(string index, out int pos)
        {
            pos = -1;
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                if (index == _list_of_target[i].Index)
                {
                    pos = i;
                    return true;
                }
            }
            return false;
        }

        public void UpdateTween(TweenAccesors.TweenObject _tweenObject, int _accessor, float duration, Vector2 _target)
        {
            screenManager.UpdateTween(_tweenObject, _accessor, duration, _target);
        }

        public void UpdateTween(TweenAccesors.TweenTexture2D _tweenObject, int _accessor, float duration, Vector2 _target, TweenEquation _equation)
        {
            screenManager.UpdateTween(_tweenObject, _accessor, duration, _target, _equation);
        }

        /// <summary>
        /// Flies a collected item from current to its target's counter, delay tenths of a second
        /// after the others. Mode 0 flies at its own scale and ends at the final scale; mode 3
        /// (pins, toys and unseen items) grows on the way and shrinks into the counter; mode 4 (rotor
        /// goals) spins as it flies.
        /// </summary>
        public void UpdateTween(TweenAccesors.TweenTexture2D _tweenObject, Vector2 final, Vector2 current, float delay, int mode)
        {
            _tweenObject.setPosition(current);
            float scale = _tweenObject.getScale().X;
            Timeline timeline = Timeline.createParallel();
            timeline.push(Tween.to(_tweenObject, TweenEngine.TweenAccesors.POSITION, 0.8f).target(final.X, final.Y).ease(TweenEquations.easeInBack));
            if (mode == 3)
            {
                timeline.push(Tween.to(_tweenObject, TweenEngine.TweenAccesors.SCALE, 0.4f).target(0.6f, 0.6f).ease(TweenEquations.easeOutBack));
                timeline.push(Tween.to(_tweenObject, TweenEngine.TweenAccesors.SCALE, 0.4f).target(_tweenObject._final_scale, _tweenObject._final_scale).ease(TweenEquations.easeNone).Delay(0.4f));
            }
            else
            {
                timeline.push(Tween.to(_tweenObject, TweenEngine.TweenAccesors.SCALE, 0.8f).target(Math.Max(scale, _tweenObject._final_scale), Math.Max(scale, _tweenObject._final_scale)).ease(TweenEquations.easeNone));
                if (mode == 4)
                {
                    timeline.push(Tween.to(_tweenObject, 2, 0.8f).target(MathHelper.TwoPi).ease(TweenEquations.easeNone));
                }
            }
            timeline.Delay(delay / 10f).start(screenManager.tweenManager);
        }

        /// <summary>
        /// A video watched for moves: the moves are added and play goes on. It may come from the ad
        /// network's callback, over the popup that offered it.
        /// </summary>
        public void RewardUserMoves()
        {
            is_user_rewarded = true;
            moves += extra_moves;
            AudioManager.PlaySound("addmove");
            if (ScreenManager.updateableGameScreen == RewardVideoPopUp.Instance)
            {
                screenManager.swapScreen();
            }
            outOfMovesStep = 0;
            if (!isMoveRunning && !isLevelWon)
            {
                canDetectTouch = true;
            }
        }

        /// <summary>
        /// The video offer was declined (its close button, back, or a video closed unwatched): the
        /// popup closes and the next offer follows.
        /// </summary>
        public void UserClosedVideoWithoutReward()
        {
            if (ScreenManager.updateableGameScreen == RewardVideoPopUp.Instance)
            {
                screenManager.swapScreen();
            }
            if (moves <= 0 && !isLevelWon)
            {
                Out_Of_Moves();
            }
        }
        #endregion

        #region Draw
        const float bar_left = 170;
        const float bar_top = 112;

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), new Color(40, 60, 90));
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (_matrix[row, col] != "None")
                    {
                        spriteBatch.Draw(screenManager.blank, new Rectangle((int)(leftGap + col * imageWidth) + 1, (int)(upperGap + row * imageHeight) + 1, (int)imageWidth - 2, (int)imageHeight - 2), new Color(60, 85, 120));
                    }
                }
            }
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    Draw_Cell(row, col);
                }
            }
            Draw_Items();
            Draw_Obstacles();
            for (int i = 0; i < _list_of_new_created_blocks.Count; i++)
                _list_of_new_created_blocks[i].Draw(spriteBatch, scale_for_orientation);
            for (int i = 0; i < _listOfSpecialCreate.Count; i++)
                _listOfSpecialCreate[i].Draw(spriteBatch);
            Draw_Specials();
            for (int i = 0; i < _supernova_particle_effects.Count; i++)
                _supernova_particle_effects[i].Draw(spriteBatch);
            for (int i = 0; i < _listofBurst.Count; i++)
                _listofBurst[i].Draw(spriteBatch);
            Draw_Top_Bar(gameTime);
            for (int i = 0; i < _listOfCollect.Count; i++)
                _listOfCollect[i].Draw(spriteBatch);
            for (int i = 0; i < listOfMovingScore.Count; i++)
                listOfMovingScore[i].Draw(spriteBatch);
            for (int i = 0; i < _pet_rescued.Count; i++)
                _pet_rescued[i].Draw(spriteBatch, screenManager);
            for (int i = 0; i < _listOfSpineAnimations.Count; i++)
                _listOfSpineAnimations[i].Draw(spriteBatch, screenManager);
            base.Draw(gameTime);
        }

        /// <summary>
        /// A cell's piece, under its hint prefix; names with no art of their own (the big obstacles,
        /// which draw themselves) are skipped.
        /// </summary>
        void Draw_Cell(int row, int col)
        {
            Image_Mapping mapping;
            if (!_image_mapping_data.TryGetValue(_matrix[row, col], out mapping))
            {
                return;
            }
            string name = _block_type_matrix[row, col] + mapping.image_name;
            if (_bombMovesMatrix[row, col] != -1)
            {
                name = "Timer_" + mapping.image_name;
            }
            SpriteReader.SpriteFrame frame = _sprites[name];
            spriteBatch.Draw(LevelPage.Instance._textures[mapping.texture_index], Cell_Center(row, col), frame._source, Color.White, frame.angle, frame.center, mapping.scale * scale_for_orientation, SpriteEffects.None, 0);
            Draw_Cell_Extras(row, col);
        }

        /// <summary>
        /// Drawn over the board's pieces, so new pieces drop in from behind it.
        /// </summary>
        void Draw_Top_Bar(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, 165), new Color(25, 35, 60));
            for (int i = 0; i < _list_of_target.Count; i++)
            {
                _list_of_target[i].Draw(spriteBatch);
                spriteBatch.DrawString(gameFont, _list_of_target[i].Level_display_count + "", _list_of_target[i].position + new Vector2(12, 4), Color.White, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.45f, SpriteEffects.None, 0);
            }
            string movesText = moves + "";
            spriteBatch.DrawString(gameFont, "Moves", new Vector2(bar_left + 70, 12), Color.White, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, movesText, new Vector2(bar_left + 100 - gameFont.MeasureString(movesText).X * 0.45f, 40), Color.Yellow, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.9f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, "Level " + levelNumber, new Vector2(bar_left, 88), Color.White, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, levelScore + "", new Vector2(bar_left + 130, 88), Color.White, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            spriteBatch.Draw(screenManager.blank, new Rectangle((int)bar_left, (int)bar_top, (int)bar_total_width, 12), Color.Black * 0.6f);
            spriteBatch.Draw(screenManager.blank, new Rectangle((int)bar_left, (int)bar_top, (int)bar_length, 12), Color.Gold);
            for (int star = 0; star < 3 && _star_scores[2] > 0; star++)
            {
                spriteBatch.Draw(LevelPage.star[star < levelStar ? 0 : 1], Star_Position(star), null, Color.White, 0, new Vector2(LevelPage.star[0].Width / 2, LevelPage.star[0].Height / 2), 0.25f, SpriteEffects.None, 0);
            }
            if (screenManager.Is_Any_Vidoe_Ad_Available() && _video_ad != null)
            {
                _video_ad.Draw(gameTime, spriteBatch, screenManager);
                spriteBatch.DrawString(gameFont, "+" + extra_moves + " moves", new Vector2(Device_Width - 100, 130), Color.White, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.4f, SpriteEffects.None, 0);
            }
            panda_game.Draw(spriteBatch, 60, 150);
            Draw_Tools();
        }
        #endregion
    }
}

namespace Toy_Blast
{
    /// <summary>
    /// Most files name the board Toy_Blast.GamePlay, while NewBlock and Statue import the statics
    /// of Toy_Blast.Code_Files.GamePlay; this empty subclass makes both names reach the one board.
    /// </summary>
    class GamePlay : Toy_Blast.Code_Files.GamePlay
    {
    }
}
